// A small working replacement of the iTween plug-in, with only what the game calls: each tween is a component on its
// target that moves it frame by frame over its time, and at the end sends oncomplete to oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInOutSine
	}

	private Vector3 from;
	private Vector3 to;
	private bool add;
	private bool eased;
	private float time;
	private float elapsed;
	private string oncomplete;
	private GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// Moves the target to "position" (world) over "time", eased where "easetype" is given.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = (Vector3)args["position"];
		tween.time = Convert.ToSingle(args["time"]);
		tween.eased = args.ContainsKey("easetype");
		tween.oncomplete = (string)args["oncomplete"];
		tween.oncompletetarget = (GameObject)args["oncompletetarget"] ?? target;
	}

	// Moves the target by amount along its own axes over time, evenly; MoveAdds on one object add up.
	public static void MoveAdd(GameObject target, Vector3 amount, float time)
	{
		var tween = target.AddComponent<iTween>();
		tween.add = true;
		tween.to = amount;
		tween.time = time;
	}

	private float Progress()
	{
		// Any easetype gives sine easing and a missing one none, while iTween eases with
		// easeOutExpo by default, MoveAdd too.
		return eased ? (float)(1 - Math.Cos(Math.PI * elapsed / time)) / 2 : elapsed / time;
	}

	private void Update()
	{
		float before = Progress();
		elapsed = Math.Min(elapsed + Time.deltaTime, time);
		if (add)
			transform.Translate(to * (Progress() - before));
		else
			transform.position = from + (to - from) * Progress();
		if (elapsed >= time)
		{
			Destroy(this);
			if (oncomplete != null)
				oncompletetarget.SendMessage(oncomplete);
		}
	}
}

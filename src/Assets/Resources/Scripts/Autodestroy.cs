using UnityEngine;

public class Autodestroy : MonoBehaviour {

	public float time;
	private float creationTime;
	
	// Use this for initialization
	private void Start () {
		// timeSinceLevelLoad restarts at each scene load, so the countdown is measured within this
		// scene.
		creationTime = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
	private void Update () {
		// With time at 0 the object goes on its first Update.
		if ((Time.timeSinceLevelLoad - creationTime) >= time)
		{
			Destroy(gameObject);
		}
	}
}

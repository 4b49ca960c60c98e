using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lives for the whole run once created, so scenes loaded later find the clips through the static
/// current.
/// </summary>
public class AudioManager : MonoBehaviour {


	//this line and the 'created' code below stops more than one copy of the AudioManager from being created when you move between scenes.
	public static bool created = false;

	public static AudioManager current;
	public Dictionary<string, AudioClip> audioBase;
	
	void Start () {

		if (created) {
			Destroy (this.gameObject);
		}
		created = true;

		audioBase=new Dictionary<string, AudioClip>();
		current=this;
		foreach(AudioClip clip in audioClips){

			// Clips are keyed by asset name; two clips with the same name make Add throw.
			audioBase.Add(clip.name, clip);

		}
		DontDestroyOnLoad (this.gameObject); //stops the audiomanager being destroyed when you change level
		
	}
	
	public static void Play(string clipName){

		AudioClip clip;
		// Needs some AudioManager to have run Start first. An unknown name is logged, never
		// thrown.
		if (current.audioBase.TryGetValue(clipName, out clip)) {
			AudioSource.PlayClipAtPoint (clip, Vector3.zero);
		}
		else{
			Debug.LogError ("No Audio file with name:" + clipName);
		}
	}
	public AudioClip[] audioClips;

}

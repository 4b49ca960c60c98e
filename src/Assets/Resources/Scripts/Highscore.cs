using UnityEngine;

public class Highscore : MonoBehaviour {

	public float score ;
	public static Highscore instance;

	// Use this for initialization
	void Start () {
		// Kept across scene loads so the Win scene can read the distance.
		DontDestroyOnLoad (transform.gameObject);
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class Click1 : MonoBehaviour {
	public GUIText gui;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		gui.text = "Distance: " + Highscore.instance.score.ToString() ;
	// Highscore survives scene loads, so it is destroyed here; otherwise a second copy would pile
	// up each round.
	if (Input.anyKey) {
						    Destroy(Highscore.instance.gameObject);
				Application.LoadLevel ("Cast");
		}
	}
}

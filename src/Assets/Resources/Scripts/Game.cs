/*
 * Advances the run each frame: it raises the llama's speed, adds the distance covered to the
 * on-screen meter, and turns any key press into a jump.
 */
using UnityEngine;

public class Game : MonoBehaviour {
	float _gameTime=0;
	public static Game instance;
	public GUIText guiText;
	public AudioClip audioClip;
	public World world;
	public float speedUpRate;
	public float distance;

	void Start () {
		instance = this;
		guiText.material.color = Color.black;
	}

	void Update () {
		// Growth compounds each frame: with speedUpRate 0.1 and a 0.02 s frame, pace is 1.002, so
		// speed rises by about a tenth per second.
		float pace = 1f + speedUpRate * Time.deltaTime;
		Llama.Instance.speed *= pace;
		float metersThisFrame = Llama.Instance.speed * Time.deltaTime;
		distance += metersThisFrame;
		guiText.text = (int) distance + " meters";
		if (Input.anyKeyDown) 
		InputProcessing();
	}
	void InputProcessing()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			guiText.text = "THERE IS NO ESCAPE";
				}
		Llama.Instance.Jump();

	}
}

/*
 * Drives the llama: a jump is two chained tweens, hits are found by short raycasts, and LlamaGodFB
 * drifts right when a flower is eaten and left after a wall. Once it drifts back to x = -2.5, the
 * distance is stored in Highscore and the Win scene loads.
 */
using UnityEngine;

public class Llama : MonoBehaviour
{
	public static Llama Instance;
	public float energy = 10000;
	public GameObject LlamaGodFB;

	public GameObject LlamaGodUD;
	
	private RaycastHit raycastInfo;
	
	private float jumpHeight = 1.75f;
	
	private bool lamaIsJumping = false;
	
	public PackedSprite sprite;

	public bool llamaCollided;
	
	private bool LlamaIsChangingSpeed;
	
	public float speed;

	public float colisionPenalty;

	private float maxForwardLeanDistance;

	private float maxBackwardLeanDistance;

	private void Start()
	{
		Instance = this;
	}
	
	public void Jump()
	{
		// lamaIsJumping stays set through the up tween, Fall and the down tween, so a press during
		// that 0.6 s cycle is ignored.
		if (!lamaIsJumping)
		{
			AudioManager.Play("Jump");
			sprite.PlayAnim(1);
			iTween.MoveTo(
				LlamaGodUD, 
				iTween.Hash(
					"position", new Vector3(0, jumpHeight, 0), 
					"time", 0.3f, 
					"oncomplete", "Fall", 
					"oncompletetarget", gameObject, 
					"easetype",iTween.EaseType.easeInOutSine));

			
			lamaIsJumping = true;
		}
	}
	
	public void Fall()
	{
		if (lamaIsJumping)
		{
			iTween.MoveTo(
				LlamaGodUD, 
				iTween.Hash(
					"position", new Vector3(0, -0.2f, 0), 
					"time", 0.3f, 
					"oncomplete", "StopJumping", 
					"oncompletetarget", gameObject, 
					"easetype",iTween.EaseType.easeInOutSine));
		}
	}
	
	public void StopJumping()
	{
		if (lamaIsJumping)
		{	
			lamaIsJumping = false;
		}
	}
	
	public void SpeedUp()
	{
		iTween.MoveAdd(LlamaGodFB, Vector3.right, 2);
	}
	
	public void SlowDown()
	{
		// With colisionPenalty 0.2, a speed of 5 drops to 4; Game keeps raising it afterward.
		speed = speed * (1 - colisionPenalty);
		iTween.MoveAdd(LlamaGodFB, Vector3.left, 2);
	}

	void Update()
	{
		if (LlamaGodFB.transform.position.x <= -2.5f)
		{
			Highscore.instance.score = Game.instance.distance;
			Application.LoadLevel("Win");
		}
		
		// Rays go right, down and along both lower diagonals, each up to 0.35 units. The || stops
		// at the first hit, so raycastInfo holds that hit.
		bool collideThisFrame =  Physics.Raycast (transform.position, Vector3.right * 0.35f, out raycastInfo, 0.35f)
										|| Physics.Raycast (transform.position, Vector3.down * 0.35f, out raycastInfo, 0.35f)
										|| Physics.Raycast (transform.position, new Vector3(0.35f, -0.35f, 0), out raycastInfo, 0.35f)
		                                || Physics.Raycast (transform.position, new Vector3(-0.35f, -0.35f, 0), out raycastInfo, 0.35f);
		
		if (collideThisFrame)
		{
			// Reacts once per contact: llamaCollided stays true until a frame with no hit. The hit
			// collider must carry an Obstacle.
			if (!llamaCollided)
			{
				llamaCollided = true;
				if (raycastInfo.transform.gameObject.GetComponent<Obstacle>().isFlower)
				{
					SpeedUp();
					AudioManager.Play ("Chewing");
				}
				else
				{
					AudioManager.Play("Brickwall");
					SlowDown();
				}

				GameLayer.Instance.RemoveObstacle(raycastInfo.transform.gameObject.GetComponent<Obstacle>());
			}
		}
		else if (llamaCollided)    
		{
			llamaCollided = false;
		}
	}
}

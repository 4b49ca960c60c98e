/*
 * Keeps the scrolling obstacles and other objects and slides each one left at twice the llama's
 * speed. Removing an obstacle destroys it and, if it is still near the llama, spawns a hit effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLayer : MonoBehaviour
{
	public static GameLayer Instance;
	
	public	List<Obstacle> obstacles { get; private set; }
	public GameObject fx;
	public GameObject fx2;

	private float _scrollSpeed;
	private List<GameObject> _screenObjects = new List<GameObject>();

	// Use this for initialization
	private  void Start ()
	{
		Instance = this;
		obstacles = new List<Obstacle>();
	}
	
	public void AddObstacle(Obstacle obj)
	{
		AddObject(obj.gameObject);
		obstacles.Add(obj);
	}
	
	public void RemoveObstacle(Obstacle obj)
	{
		// Obstacles culled off-screen are already left of -4, so only those removed near the llama
		// get an effect; fx2 is used for flowers.
		if (obj.transform.position.x >= -3.5)
		{
			if (!obj.isFlower){
			Instantiate(fx, obj.gameObject.transform.position, Quaternion.identity);
			}
			else
			{
				Instantiate(fx2, obj.gameObject.transform.position, Quaternion.identity);
			}
		}
		RemoveObject(obj.gameObject);
		obstacles.Remove(obj);
	}
	
	// Update is called once per frame
	public  void Update ()
	{
		// With llama speed 1 and a 0.02 s frame, objects move 0.04 units left, the same pace as
		// Playground tiles.
		_scrollSpeed = (Llama.Instance.speed) * Layer.PlaygroundSpeed;
		var offset = _scrollSpeed * Time.deltaTime;

		foreach(var o in _screenObjects)
		{
			if (o != null)
			{
				o.transform.Translate(new Vector3(-offset, 0, 0));
			}
		}
	}
	
	public void AddObject(GameObject obj)
	{
		_screenObjects.Add(obj);
	}

	public void RemoveObject(GameObject obj)
	{
		_screenObjects.Remove(obj);
		Destroy(obj);
	}
}

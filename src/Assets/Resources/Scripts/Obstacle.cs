/*
 * Data on a scrolled object; isFlower makes a hit speed the llama up.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {
	public double damage;
	public bool isFlower;
	
}

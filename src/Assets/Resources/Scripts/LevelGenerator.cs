/*
 * Spawns background tiles: Start lays four tiles per layer at x = -4, 0, 4 and 8, and each Layer
 * that scrolls off calls Generate for its replacement.
 */
using UnityEngine;
using System;

public class LevelGenerator : MonoBehaviour
{
	public static LevelGenerator Instance;

	public Layer[] Foregrounds;
	public Layer[] Playgrounds;
	public Layer[] Backgrounds;
	public Layer[] Fargrounds;

	public void Generate(LayerEnum layerType, float pos)
	{
		Layer newLayer;
		float z;
		
		// The int overload excludes 3, so the index is 0–2 and each layer array needs at least
		// three tiles.
		int type = UnityEngine.Random.Range(0, 3);
		switch (layerType)
		{
			case LayerEnum.Foreground:
			    newLayer = Foregrounds[type];
				z = -0.2f;
			    break;
    		case LayerEnum.Playground:
		        newLayer = Playgrounds[type];
			    z = 0.05f;
			    break;
    		case LayerEnum.Background:
	    		newLayer = Backgrounds[type];
		    	z = 0.075f;
			    break;
    		case LayerEnum.Farground:
		    	newLayer = Fargrounds[type];
			    z = 0.1f;
			    break;
		    default:
			    throw new Exception("Unknown layer type");
		}
	
		// The z value sets each layer's depth, and the 180° Y rotation makes Layer's positive
		// local move run leftward.
		Instantiate(newLayer, new Vector3(pos, 0, z), Quaternion.Euler(new Vector3(0, 180, 0)));
	}

	private void Start()
	{
		Instance = this;

		for (int i = 0; i < 4; i++)
		{
			Generate(LayerEnum.Background, -4 + i * 4);
			
			Generate(LayerEnum.Farground, -4 + i * 4);
			
			Generate(LayerEnum.Foreground, -4 + i * 4);
			
			Generate(LayerEnum.Playground, -4 + i * 4);
		}
	}	
}

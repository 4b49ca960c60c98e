/*
 * Scrolls one background tile at a speed scaled from the llama's. Once the tile passes x = -8, it
 * asks LevelGenerator for a fresh tile 16 units ahead and destroys itself.
 */
using UnityEngine;

public enum LayerEnum
{
	Foreground,
	Playground,
	Background,
	Farground
};

public class Layer : MonoBehaviour
{
	/// <summary>
	/// Farther layers use smaller factors, so they drift more slowly than the foreground.
	/// </summary>
	public const float ForegroundSpeed = 4f;
	public const float PlaygroundSpeed = 2f;
	public const float BackgroundSpeed = 1f;
	public const float FargroundSpeed  = 0.5f;

	public LayerEnum layerType;
	public float speed;

	private void Start()
	{
		speed = SpeedForType() * Llama.Instance.speed;
	}

	private float SpeedForType()
	{
		switch (layerType)
		{
		    case LayerEnum.Foreground:
			    return ForegroundSpeed;
		    case LayerEnum.Playground:
    			return PlaygroundSpeed;
    		case LayerEnum.Background:
    			return BackgroundSpeed;
    		case LayerEnum.Farground:
    			return FargroundSpeed;
    		default:
    			throw new System.Exception("Unknown layer type");
		}
	}
	
	// Update is called once per frame
	private void Update ()
	{
		speed = SpeedForType() * Llama.Instance.speed;
		
		float offset = speed * Time.deltaTime;

		var x = transform.localPosition.x;
		if (x <= -8)
		{
			// Four tiles 4 apart span 16 units. Subtracting this frame's offset keeps the new tile
			// in step with neighbours that still move this frame.
			LevelGenerator.Instance.Generate(layerType, transform.localPosition.x + 16 - offset);
			Destroy(gameObject);
		}
		else
		{
			// Tiles are spawned turned 180° about Y, so a positive local move carries them toward
			// negative world x.
			transform.Translate(new Vector3(offset, 0, 0));
		}
	}
}

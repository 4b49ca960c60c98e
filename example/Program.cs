// The example: it does the Unity player's part. It lays out the scenes Cast, Game and Win as the editor would (art and
// sounds are blank placeholders), loads Cast, then runs one frame of 1/30 s for each line of standard input, pressing
// the key that the line names (space, escape; an empty line presses nothing), until the input ends.
using System;
using System.Linq;
using UnityEngine;

public static class Player
{
	public static void Main()
	{
		// Scenes must be registered first: loading looks a scene up by name, and one not
		// registered throws.
		RegisterScenes();
		Engine.Load("Cast");
		string line;
		// A key is pressed for that one frame only. A line that names no KeyCode makes Enum.Parse
		// throw and ends the run; case and surrounding spaces are ignored.
		while ((line = Console.ReadLine()) != null)
			Engine.Frame(1 / 30f, line.Trim() == "" ? new KeyCode[0] : new[] { Enum.Parse<KeyCode>(line.Trim(), true) });
	}

	public static void RegisterScenes()
	{
		Engine.scenes["Cast"] = LayOutCast;
		Engine.scenes["Game"] = LayOutGame;
		Engine.scenes["Win"] = LayOutWin;
	}

	private static void LayOutCast()
	{
		var audioManager = Add<AudioManager>("AudioManager");
		audioManager.audioClips = new[] { "Jump", "Chewing", "Brickwall" }.Select(clip => new AudioClip { name = clip }).ToArray();
		Add<Click>("Title").gameObject.AddComponent<GUIText>().text = "Press any key to run";
	}

	private static void LayOutGame()
	{
		var llamaGodUD = new GameObject("LlamaGodUD");
		llamaGodUD.transform.localPosition = new Vector3(0, -0.2f, 0);
		var llamaGodFB = new GameObject("LlamaGodFB");
		// The tests read jumps off LlamaGodUD and pushes off LlamaGodFB; nesting adds both into
		// the llama's world position.
		llamaGodFB.transform.parent = llamaGodUD.transform;
		var llama = Add<Llama>("Llama");
		llama.transform.parent = llamaGodFB.transform;
		llama.LlamaGodUD = llamaGodUD;
		llama.LlamaGodFB = llamaGodFB;
		llama.sprite = llama.gameObject.AddComponent<PackedSprite>();
		llama.speed = 2;
		// A rock takes this share off the speed: 2 becomes 1.6.
		llama.colisionPenalty = 0.2f;

		var levelGenerator = Add<LevelGenerator>("LevelGenerator");
		levelGenerator.Foregrounds = Tiles(LayerEnum.Foreground);
		levelGenerator.Playgrounds = Tiles(LayerEnum.Playground);
		levelGenerator.Backgrounds = Tiles(LayerEnum.Background);
		levelGenerator.Fargrounds = Tiles(LayerEnum.Farground);

		var gameLayer = Add<GameLayer>("GameLayer");
		gameLayer.fx = Effect("Dust");
		gameLayer.fx2 = Effect("Petals");

		var world = Add<World>("World");
		world.gameLayer = gameLayer;
		world.obstacles = new[] { Obstacle("Rock", false), Obstacle("Boulder", false) };
		world.bonus = Obstacle("Flower", true);
		world.timeBetweenObstacles = 3;
		world.timeBetweenBonuses = 5;

		var game = Add<Game>("Game");
		game.guiText = game.gameObject.AddComponent<GUIText>();
		game.world = world;
		// Each frame the speed grows by speedUpRate × frame time: at 1/30 s, about ×1.000333.
		game.speedUpRate = 0.01f;

		Add<Highscore>("Highscore");
	}

	private static void LayOutWin()
	{
		var win = Add<Click1>("Win");
		win.gui = win.gameObject.AddComponent<GUIText>();
	}

	private static T Add<T>(string name, bool inScene = true) where T : Component, new()
	{
		return new GameObject(name, inScene).AddComponent<T>();
	}

	// Three prefab tiles of one kind of scenery.
	private static Layer[] Tiles(LayerEnum layerType)
	{
		return Enumerable.Range(1, 3).Select(i =>
		{
			var tile = Add<Layer>(layerType + " " + i, false);
			tile.layerType = layerType;
			return tile;
		}).ToArray();
	}

	private static GameObject Effect(string name)
	{
		var effect = Add<Autodestroy>(name, false);
		effect.time = 0.5f;
		return effect.gameObject;
	}

	private static Obstacle Obstacle(string name, bool isFlower)
	{
		var obstacle = Add<Obstacle>(name, false);
		obstacle.gameObject.AddComponent<BoxCollider>();
		// With this scale the hit box spans position ± 0.25 on each axis.
		obstacle.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		obstacle.isFlower = isFlower;
		return obstacle;
	}
}

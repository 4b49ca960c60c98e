using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the example's scenes from the title with the keys it presses, and reads what the game shows.
public class GameTests
{
	private const float Frame = 1 / 30f;
	private readonly StringWriter screen = new StringWriter();

	public GameTests()
	{
		// GUIText changes and sounds print through Console, so screen collects everything shown
		// and played.
		Console.SetOut(screen);
		AudioManager.created = false;
		Player.RegisterScenes();
		Engine.Load("Cast");
	}

	/// <summary>
	/// Every frame lasts 1/30 s with the same keys; Input reports them as newly down in each frame,
	/// so Run(3, KeyCode.Space) counts as three presses.
	/// </summary>
	private static void Run(int frames, params KeyCode[] keys)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame(Frame, keys);
	}

	/// <summary>
	/// Only the first T on each scene object is taken; prefabs kept out of the scene are never
	/// found.
	/// </summary>
	private static T[] All<T>()
	{
		return Engine.scene.Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	// Plays until the World puts in an obstacle of the kind asked, moving every other one far off, out of the llama's
	// way; then takes the World out, so that only that obstacle can meet the llama.
	private static Obstacle Next(bool isFlower)
	{
		Obstacle next = null;
		while (next == null)
		{
			Run(1);
			foreach (var obstacle in GameLayer.Instance.obstacles)
			{
				if (obstacle.isFlower == isFlower)
					next = obstacle;
				else
					obstacle.transform.position = new Vector3(50, 0, 0);
			}
		}
		// Out of the scene list, World no longer gets Update calls; its obstacles stay.
		Engine.scene.RemoveAll(g => g.name == "World");
		return next;
	}

	[Fact]
	public void AKeyOnTheTitleStartsTheRunAndTheMetersCountFasterAndFaster()
	{
		Run(10);
		Assert.Empty(All<Game>());
		Run(1, KeyCode.Space);
		Run(30);
		// Rebuilds the expected values frame by frame: speed grows by 1 + 0.01/30 before the
		// distance adds speed/30, so after 30 frames speed is about 2.0201 and distance about
		// 2.0103, shown as "2 meters".
		float speed = 2, distance = 0;
		for (int i = 0; i < 30; i++)
		{
			speed *= 1 + 0.01f * Frame;
			distance += speed * Frame;
		}
		Assert.Equal(speed, Llama.Instance.speed, 4);
		Assert.Equal(distance, Game.instance.distance, 4);
		Assert.Equal((int)distance + " meters", Game.instance.guiText.text);
	}

	[Fact]
	public void AKeyMakesTheLlamaJumpAndLandBeforeItCanJumpAgain()
	{
		Run(1, KeyCode.Space);
		var llama = Engine.scene.Single(g => g.name == "LlamaGodUD").transform;
		float top = 0;
		for (int frame = 0; frame < 25; frame++)
		{
			// Space is pressed on frames 0, 8 and 16, and once more after the loop; only two Jump
			// sounds are expected in all.
			Run(1, frame % 8 == 0 && frame < 20 ? new[] { KeyCode.Space } : new KeyCode[0]);
			top = Math.Max(top, llama.position.y);
		}
		Assert.Equal(1.75f, top, 3);
		Assert.Equal(-0.2f, llama.position.y, 3);
		Assert.Equal(1, Llama.Instance.sprite.playingAnim);
		Run(1, KeyCode.Space);
		Assert.Equal(2, screen.ToString().Split('\n').Count(line => line.Trim() == "sound: Jump"));
	}

	[Fact]
	public void EscapeShowsThereIsNoEscape()
	{
		Run(1, KeyCode.Space);
		Run(1, KeyCode.Escape);
		Assert.Contains("THERE IS NO ESCAPE", screen.ToString());
	}

	[Fact]
	public void ObstaclesComeInFromTheRightScrollLeftAndAreRemovedOffScreen()
	{
		Run(1, KeyCode.Space);
		do
			Run(1);
		while (GameLayer.Instance.obstacles.Count == 0);
		var obstacle = GameLayer.Instance.obstacles[0];
		// At speed 2 one frame moves the obstacle from x 4 to about 3.867.
		Assert.Equal(4, obstacle.transform.position.x);
		float speed = Llama.Instance.speed;
		Run(1);
		Assert.Equal(4 - 2 * speed * Frame, obstacle.transform.position.x, 4);
		// Past the left edge, the obstacle should be gone after one frame.
		obstacle.transform.position = new Vector3(-4.2f, -0.2f, 0);
		Run(1);
		Assert.DoesNotContain(obstacle, GameLayer.Instance.obstacles);
		Assert.DoesNotContain(obstacle.gameObject, Engine.scene);
	}

	[Fact]
	public void ARockSlowsTheLlamaPushesItBackAndLeavesDustForAWhile()
	{
		Run(1, KeyCode.Space);
		var rock = Next(false);
		float speed = Llama.Instance.speed;
		rock.transform.position = new Vector3(0.5f, -0.2f, 0);
		Run(1);
		// The speed drops by the 0.2 penalty, then grows in the same frame: 2 becomes 1.6 ×
		// 1.000333.
		Assert.Equal(speed * (1 - 0.2f) * (1 + 0.01f * Frame), Llama.Instance.speed, 4);
		Assert.DoesNotContain(rock.gameObject, Engine.scene);
		var dust = Engine.scene.Single(g => g.name == "Dust");
		Assert.Equal(0.5f, dust.transform.position.x);
		// 61 frames are about 2.03 s, well past the dust's 0.5 s lifetime.
		Run(61);
		Assert.Equal(-1, Llama.Instance.LlamaGodFB.transform.position.x, 3);
		Assert.DoesNotContain(dust, Engine.scene);
	}

	[Fact]
	public void AFlowerMovesTheLlamaForwardAndLeavesPetals()
	{
		Run(1, KeyCode.Space);
		var flower = Next(true);
		flower.transform.position = new Vector3(0.5f, -0.2f, 0);
		Run(1);
		Assert.DoesNotContain(flower.gameObject, Engine.scene);
		Assert.Contains(Engine.scene, g => g.name == "Petals");
		Run(61);
		Assert.Equal(1, Llama.Instance.LlamaGodFB.transform.position.x, 3);
	}

	[Fact]
	public void TheSceneryScrollsAtEachLayersPaceAndNeverRunsOut()
	{
		Run(1, KeyCode.Space);
		Run(1);
		var tiles = All<Layer>();
		var before = tiles.Select(tile => tile.transform.position.x).ToArray();
		Run(1);
		for (int i = 0; i < tiles.Length; i++)
		{
			// The pace is picked by the enum's numeric value: 4, 2, 1 or 0.5 times the llama's
			// speed.
			float pace = new[] { 4, 2, 1, 0.5f }[(int)tiles[i].layerType];
			Assert.Equal(before[i] - pace * Llama.Instance.speed * Frame, tiles[i].transform.position.x, 4);
		}
		var first = tiles.First(tile => tile.layerType == LayerEnum.Foreground);
		Run(20);
		Assert.DoesNotContain(first.gameObject, Engine.scene);
		var foreground = All<Layer>().Where(tile => tile.layerType == LayerEnum.Foreground).Select(tile => tile.transform.position.x).OrderBy(x => x).ToArray();
		Assert.Equal(4, foreground.Length);
		for (int i = 1; i < foreground.Length; i++)
			Assert.Equal(4, foreground[i] - foreground[i - 1], 3);
	}

	[Fact]
	public void PushedBackTheRunEndsWithItsDistanceAndAKeyStartsANewOne()
	{
		Run(1, KeyCode.Space);
		Run(20);
		// Moving LlamaGodFB to x -2.5 should end the run within two frames.
		Llama.Instance.LlamaGodFB.transform.position = new Vector3(-2.5f, -0.2f, 0);
		float distance = Game.instance.distance;
		Run(2);
		Assert.Equal("Distance: " + distance, All<Click1>().Single().gui.text);
		Run(1, KeyCode.Space);
		Run(1);
		// Going back to the title must leave exactly one AudioManager.
		Assert.Single(All<AudioManager>());
		Run(1, KeyCode.Space);
		Run(1);
		Assert.Equal("0 meters", Game.instance.guiText.text);
	}

	[Fact]
	public void ASoundWithNoClipIsLoggedAndTheGameGoesOn()
	{
		var log = new StringWriter();
		Console.SetError(log);
		Run(1);
		AudioManager.Play("Moo");
		Run(1, KeyCode.Space);
		Run(1);
		Assert.Equal("No Audio file with name:Moo", log.ToString().Trim());
		Assert.Single(All<Game>());
	}
}

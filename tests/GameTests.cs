using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the example's scenes from the title, with the keys it presses, and reads what the screen prints.
public class GameTests
{
	private const float Frame = 1 / 30f;
	private readonly StringWriter screen = new StringWriter();

	public GameTests()
	{
		System.Console.SetOut(screen);
		AudioManager.created = false;
		Player.RegisterScenes();
		Engine.Load("Cast");
	}

	private static void Run(int frames, params KeyCode[] keys)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame(Frame, keys);
	}

	[Fact]
	public void AKeyOnTheTitleStartsTheRunAndTheMetersCountFasterAndFaster()
	{
		Run(10);
		Assert.DoesNotContain(Engine.scene, g => g.name == "Game");
		Run(1, KeyCode.Space);
		Run(30);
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
}

/*
 * Base for the game's tests. Before each test it resets saved prefs, recorded audio and the time
 * scale. Tests then drive the engine by loading scenes, running command lines and stepping frames.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh on the start's scenes, with no saved settings.</summary>
public abstract class GameTest
{
	static GameTest() => Scenes.Register();

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		AudioController.Playing.Clear();
		AudioController.CategoryVolumes.Clear();
		Time.timeScale = 1;
	}

	protected static void Run(params string[] lines)
	{
		foreach (var line in lines)
			Assert.DoesNotContain("unknown", Program.Run(line));
	}

	protected static void Load(string scene, int level = 0)
	{
		if (level > 0)
			PlayerPrefs.SetInt("LvlIndex", level);
		Engine.Load(scene);
	}

	protected static T Find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

	protected static GameObject Panel(string name) => Scenes.Panels.Single(p => p.name == name);

	protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	protected static void FramesUntil(Func<bool> condition, int most = 1000)
	{
		// Checks the condition before each frame and stops after at most the given number of
		// frames, then asserts the condition once more.
		for (var i = 0; i < most && !condition(); i++)
			Engine.Frame();
		Assert.True(condition());
	}
}

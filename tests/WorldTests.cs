/*
 * Loads the Level scene, or Menu, and steps frames, clicks and focus events through Run to check
 * several behaviours: enemy tank chasing, airplane patrolling, minimap drawing, render culling,
 * boundary and crash destruction, explosion muting, tree falling and navigation bar hiding.
 * Results are read from scene objects and from the recorded GUI draw calls. The shared helpers
 * locate the player and move the first enemy tank.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	/// <summary>
	/// A property, so each read finds the player again and returns its current position after the
	/// test moves it.
	/// </summary>
	static Transform Player => GameObject.FindGameObjectWithTag("Player").transform;

	/// <summary>An enemy tank of the level, standing still at an offset from the player.</summary>
	static GameObject TankAt(Vector3 offset)
	{
		// Waits up to 300 frames because an EnemyLand object may not exist yet when the scene has
		// just loaded.
		FramesUntil(() => Tagged("EnemyLand").Any(), 300);
		var tank = Tagged("EnemyLand")[0];
		// Clears the agent's old route so the tank starts fresh from the position set next.
		tank.GetComponent<NavMeshAgent>().ResetPath();
		tank.transform.position = Player.position + offset;
		return tank;
	}

	[Fact]
	public void EnemyTankChasesThePlayerAndStopsCloseOrFar()
	{
		Load(Scenes.Level);
		var tank = TankAt(new Vector3(0, 0, 300));
		var agent = tank.GetComponent<NavMeshAgent>();
		Run("frames 10");
		// Compared as strings so both vectors match at the rounding of Vector3's text form.
		Assert.Equal(Player.position.ToString(), agent.destination.ToString());
		// From 300 units away, ten frames of chasing bring the tank only 1 to 3 units closer.
		Assert.InRange(Vector3.Distance(tank.transform.position, Player.position), 297, 299);
		Assert.Equal(0f, tank.GetComponent<Rigidbody>().drag);
		// At 100 units the tank is expected to stop, with remaining distance 0 and drag raised
		// from 0 to 1000.
		tank.transform.position = Player.position + new Vector3(0, 0, 100);
		Run("frames 1");
		Assert.Equal(0f, agent.remainingDistance);
		Assert.Equal(1000f, tank.GetComponent<Rigidbody>().drag);
		// At 500 units the distance must stay 500 to three decimals over 20 frames, so the tank
		// does not chase from that far.
		tank.transform.position = Player.position + new Vector3(0, 0, 500);
		Run("frames 20");
		Assert.Equal(500f, Vector3.Distance(tank.transform.position, Player.position), 3);
	}

	[Fact]
	public void AirplanePatrolsTheDestinationsInTurn()
	{
		Load(Scenes.Level);
		FramesUntil(() => Tagged("EnemyFly").Any(), 300);
		var plane = Tagged("EnemyFly")[0];
		var agent = plane.GetComponent<NavMeshAgent>();
		Run("frames 2");
		var before = agent.remainingDistance;
		Run("frames 10");
		// Ten frames cut the remaining distance by 6, about 0.6 per frame, checked to one decimal.
		Assert.Equal(before - 6, agent.remainingDistance, 1);
		var visited = new[] { agent.destination }.ToList();
		// Each teleport onto the current destination makes the plane pick the next one. The first
		// three visited match all Destination points in any order, and the fourth repeats the
		// first, so the patrol cycles.
		for (var i = 0; i < 3; i++)
		{
			plane.transform.position = agent.destination;
			Run("frames 2");
			visited.Add(agent.destination);
		}
		var points = Tagged("Destination").Select(d => d.transform.position.ToString()).OrderBy(p => p);
		Assert.Equal(points, visited.Take(3).Select(p => p.ToString()).OrderBy(p => p));
		Assert.Equal(visited[0], visited[3]);
	}

	[Fact]
	public void MiniMapShowsEnemyIconsAndTogglesTheBigMapOnClick()
	{
		Load(Scenes.Level);
		// A fixed world position keeps the enemy icon at predictable minimap coordinates.
		TankAt(Vector3.zero).transform.position = new Vector3(483, 0, 514);
		Run("frames 1");
		Assert.Contains("Button (1380, 20, 200, 200)", GUI.Drawn);
		Assert.Contains("Texture EnemyIcon (1470, 110, 20, 20)", GUI.Drawn);
		// Point (1400, 50) lies inside the button rectangle spanning x 1380 to 1580 and y 20 to
		// 220, so the click opens the full map with 40 by 40 icons.
		Run("click 1400 50", "frames 2");
		Assert.True(Find<MiniMap>().toogleMap);
		Assert.Contains("Box (0, 0, 1600, 1000)", GUI.Drawn);
		Assert.Contains("Texture EnemyIcon (790, 490, 40, 40)", GUI.Drawn);
		Run("click 800 500", "frames 1");
		Assert.False(Find<MiniMap>().toogleMap);
	}

	[Fact]
	public void EnemiesOutOfViewOrTooFarAreNotRendered()
	{
		Load(Scenes.Level);
		var tank = TankAt(new Vector3(0, 0, 100));
		var renderer = tank.GetComponent<Renderer>();
		Run("frames 1");
		Assert.True(renderer.enabled);
		// Behind by 100, 300 to the side, and 600 ahead each hide the renderer that was shown at
		// 100 ahead.
		foreach (var offset in new[] { new Vector3(0, 0, -100), new Vector3(300, 0, 50), new Vector3(0, 0, 600) })
		{
			tank.transform.position = Player.position + offset;
			Run("frames 1");
			Assert.False(renderer.enabled);
		}
	}

	[Fact]
	public void BoundaryTimerAndCrashDestroyTheirObjects()
	{
		Load(Scenes.Level);
		var tank = TankAt(Vector3.zero);
		var wreck = (GameObject)Object.Instantiate(tank.GetComponent<Rewards>().TankDead[0], Player.position, Quaternion.identity);
		tank.transform.position = new Vector3(1050, 0, 0);
		// Standing 4 units short of the tree makes the test expect the tree replaced by a
		// FallingTree at the player's z plus 4, lying at 90 degrees.
		Player.position = GameObject.Find("Tree").transform.position + new Vector3(0, 0, -4);
		Run("frames 140");
		Assert.False(tank);
		Assert.Null(GameObject.Find("Tree"));
		Assert.Equal(Player.position.z + 4, Find<FallingTree>().transform.position.z, 1);
		Assert.Equal(90, Find<FallingTree>().transform.rotation.eulerAngles.x, 3);
		// The wreck's explosion child still exists after 140 frames and is gone 20 frames later,
		// while the wreck itself remains.
		Assert.Single(wreck.GetComponentsInChildren<ExplosionController>());
		Run("frames 20");
		Assert.Empty(wreck.GetComponentsInChildren<ExplosionController>());
		Assert.True(wreck);
	}

	[Fact]
	public void ExplosionSoundFollowsTheSoundSetting()
	{
		Load(Scenes.Level);
		var wreck = (GameObject)Object.Instantiate(TankAt(Vector3.zero).GetComponent<Rewards>().TankDead[0], Vector3.zero, Quaternion.identity);
		var sound = wreck.GetComponentsInChildren<AudioSource>()[0];
		// Settings 0 and 2 both mute the sound; only 1 unmutes it, applied within a frame.
		PlayerPrefs.SetInt("SoundSettings", 0);
		Run("frames 1");
		Assert.True(sound.mute);
		PlayerPrefs.SetInt("SoundSettings", 2);
		Run("frames 1");
		Assert.True(sound.mute);
		PlayerPrefs.SetInt("SoundSettings", 1);
		Run("frames 1");
		Assert.False(sound.mute);
	}

	[Fact]
	public void CrashedTreeFallsFasterAndFasterUntilItLies()
	{
		Load(Scenes.Level);
		var tree = (GameObject)Object.Instantiate(GameObject.Find("Tree").GetComponent<DestroyOnCrash>().Effect, Vector3.zero, Quaternion.identity);
		Run("frames 1");
		Assert.Equal(1.02f, tree.transform.rotation.eulerAngles.x, 3);
		Run("frames 1");
		// The second frame adds 1.0404, which is 1.02 squared, so each step is 1.02 times the last
		// until the tree settles between 90 and 95 degrees and stops.
		Assert.Equal(1.02f + 1.0404f, tree.transform.rotation.eulerAngles.x, 3);
		Run("frames 200");
		var fallen = tree.transform.rotation.eulerAngles.x;
		Assert.InRange(fallen, 90, 95);
		Run("frames 10");
		Assert.Equal(fallen, tree.transform.rotation.eulerAngles.x);
	}

	[Fact]
	public void NavigationBarIsHiddenOnStartAndWhenFocusReturns()
	{
		// The static flag is cleared first so each assertion proves that start, and later the
		// focus event, set it again.
		DisableSystemUI.NavigationBarHidden = false;
		Load("Menu");
		Run("frames 1");
		Assert.True(DisableSystemUI.NavigationBarHidden);
		DisableSystemUI.NavigationBarHidden = false;
		Run("focus");
		Assert.True(DisableSystemUI.NavigationBarHidden);
	}
}

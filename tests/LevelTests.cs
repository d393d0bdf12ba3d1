/*
 * Plays the level scene through the engine's command lines and checks its rules: spawner setup and
 * enemy limits per level index, the countdown timer, winning and losing, weapon switching, audio
 * toggles, and the pause and navigation buttons. A frame is 0.02 s of game time, so 50 frames take
 * one second off the timer.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void LevelSetsUpSpawnersQuestAndTimeLimitFromTheLevelIndex()
	{
		Load(Scenes.Level, 3);
		Run("frames 1");
		var spawners = Find<SpawnerSystem>();
		Assert.Equal(new[] { 5 }, spawners.LandMax);
		Assert.Equal(new[] { 6 }, spawners.FlyMax);
		Assert.Equal((6, 3), (spawners.LandMaxCount, spawners.FlyMaxCount));
		var copies = spawners.GetComponentsInChildren<Spawner>();
		Assert.Equal(new[] { "EnemyLand", "EnemyFly" }, copies.Select(s => s.ObjectSpawn.tag));
		Assert.Equal((5, 6), (copies[0].ThisLandMax, copies[1].ThisFlyMax));
		var game = Find<GameSceneControl>();
		Assert.Equal((1, 1), (game.TankNumbers, game.AirplaneNumbers));
		Assert.Equal(230, game.MaxTimerCondition);
		// The 230 s limit reads 229 after one 0.02 s frame, so the shown timer drops the fraction.
		Assert.Equal(new[] { "3", "3", "1", "1", "0", "229", "Ammo 20", "Rocket", "100" }, new[] { game.LevelIndexText, game.MissionText,
			game.TankQuestText, game.AirplaneQuestText, game.AnotherQuestText, game.TimerText, game.AmmoType, game.WeaponType, game.Health }.Select(t => t.text));
	}

	[Fact]
	public void EnemiesSpawnAfterTheCooldownUpToTheirMaxima()
	{
		Load(Scenes.Level, 3);
		// Waits for the first tank, then brackets the spawn cooldown. There is no second tank 245
		// frames later but there is one by 255, so the cooldown lies between 4.9 and 5.1 s.
		FramesUntil(() => Tagged("EnemyLand").Length == 1, 300);
		Run("frames 245");
		Assert.Single(Tagged("EnemyLand"));
		Run("frames 10");
		Assert.Equal(2, Tagged("EnemyLand").Length);
		Run("frames 1500");
		// The land count stops at LandMax (5, not LandMaxCount 6), and the flying count stops at
		// FlyMaxCount (3, not FlyMax 6).
		Assert.Equal(5, Tagged("EnemyLand").Length);
		Assert.Equal(3, Tagged("EnemyFly").Length);
		var spawners = Find<SpawnerSystem>();
		Assert.Equal((5, 3), (spawners.LandCurrent[0], spawners.FlyCurrent[0]));
	}

	[Fact]
	public void AirplanesSpawnWithMoreFlyingThanLandSpawnerTypes()
	{
		// Builds a scene with one flying spawner prefab, four flying start positions and no land
		// spawners, so only planes can appear.
		Engine.AddScene("FlyOnly", () =>
		{
			var plane = Engine.Prefab("Airplane");
			plane.tag = "EnemyFly";
			var spawner = Engine.Prefab("FlySpawner").AddComponent<Spawner>();
			(spawner.ObjectSpawn, spawner.SpawnCooldown) = (plane, 0);
			var spawners = new GameObject("SpawnerSystem").AddComponent<SpawnerSystem>();
			(spawners.LandSpawners, spawners.LandStartPositions) = (new GameObject[0], new Transform[0]);
			(spawners.FlySpawners, spawners.FlyStartPositions) = (new[] { spawner.gameObject }, Enumerable.Repeat(spawners.transform, 4).ToArray());
		});
		Load("FlyOnly");
		Run("frames 2");
		Assert.Single(Tagged("EnemyFly"));
		// One Spawner copy is expected for each of the four start positions.
		Assert.Equal(4, Find<SpawnerSystem>().GetComponentsInChildren<Spawner>().Length);
	}

	[Fact]
	public void TimerCountsDownAndTheLevelIsLostAtZero()
	{
		Load(Scenes.Level, 2);
		Run("frames 50");
		var game = Find<GameSceneControl>();
		Assert.Equal(game.MaxTimerCondition - 1, game.TimerCondition, 2);
		// Half a second runs out in 25 frames, so 30 frames pass zero. The game-over panel appears
		// later, within the next 150 frames.
		game.TimerCondition = 0.5f;
		Run("frames 30");
		Assert.Equal("0", game.TimerText.text);
		Assert.False(Find<PlayerController>().enabled);
		Assert.False(Find<WeaponController>().CurrentCrossHair.activeSelf);
		Assert.False(Panel("GameOverPanel").activeSelf);
		Run("frames 150");
		Assert.True(Panel("GameOverPanel").activeSelf);
		Assert.Contains("LoseMusic", AudioController.Playing);
		Assert.DoesNotContain("PlayMusicBg", AudioController.Playing);
		// Losing leaves the saved level index at 2.
		Assert.Equal(2, PlayerPrefs.GetInt("LvlIndex"));
	}

	[Fact]
	public void DestroyingTheQuestsEnemiesWinsTheLevelAndHidesTheShield()
	{
		Load(Scenes.Level, 3);
		FramesUntil(() => Tagged("EnemyLand").Any() && Tagged("EnemyFly").Any(), 300);
		// A hit of 1000 destroys the tank at once, while 60 leaves the plane alive. So far only
		// Score1 counts, and the level index stays 3.
		Run("hit EnemyLand 1000", "hit EnemyFly 60", "frames 1");
		var score = Find<EleckTek.BuyMenu>();
		Assert.Equal((1, 0), (score.Score1, score.Score2));
		Assert.Equal(3, PlayerPrefs.GetInt("LvlIndex"));
		Run("hit EnemyFly 40", "frames 1");
		Assert.Equal(1, score.Score2);
		// The extra 40 finishes the plane, completing level 3's quest of one tank and one plane,
		// which raises LvlIndex from 3 to 4.
		Assert.Equal(4, PlayerPrefs.GetInt("LvlIndex"));
		Assert.False(Find<PlayerController>().enabled);
		Assert.True(Find<DamageManager>().Invulnerable);
		// The win panel appears between 140 and 160 frames after the win, and by then the shield
		// button's image alpha has dropped to 0.
		Run("frames 140");
		Assert.False(Panel("GameWinPanel").activeSelf);
		Assert.Equal(1f, Find<GameSceneControl>().ShieldButton.GetComponent<Image>().color.a);
		Run("frames 20");
		Assert.True(Panel("GameWinPanel").activeSelf);
		Assert.Contains("WinMusic", AudioController.Playing);
		Assert.DoesNotContain("PlayMusicBg", AudioController.Playing);
		Assert.Equal(0f, Find<GameSceneControl>().ShieldButton.GetComponent<Image>().color.a);
	}

	[Fact]
	public void WeaponsSwitchByKeyAndTouchWithTheirAmmoShown()
	{
		Load(Scenes.Level);
		var game = Find<GameSceneControl>();
		Run("key E", "frames 1");
		Assert.Equal(("Gatling-gun", "Infinity Ammo"), (game.WeaponType.text, game.AmmoType.text));
		Run("touch NextWeapon", "frames 1");
		Assert.Equal(("Rocket", "Ammo 20"), (game.WeaponType.text, game.AmmoType.text));
		Run("key Q", "frames 1");
		Assert.Equal("Gatling-gun", game.WeaponType.text);
		Run("touch PreviousWeapon", "frames 1");
		Assert.Equal(0, Find<WeaponController>().CurrentWeapon);
	}

	[Fact]
	public void InGameSoundAndMusicTogglesAndOptionPanel()
	{
		Load(Scenes.Level);
		Assert.Equal(new[] { "PlayMusicBg" }, AudioController.Playing);
		Run("tap ToogleSound", "tap ToogleMusic", "tap OpenOptionGP");
		var sounds = Find<GamePlaySceneController>();
		Assert.Equal((0f, 0f), (AudioController.CategoryVolumes["Sound"], AudioController.CategoryVolumes["Music"]));
		Assert.True(sounds.GetComponent<AudioSource>().mute && sounds.TankEngineSound.GetComponent<AudioSource>().mute);
		Assert.Equal(("SoundOff", "MusicOff"), (sounds.SoundImg.sprite.name, sounds.MusicImg.sprite.name));
		Assert.True(Panel("OptionGP").activeSelf);
		// Reloading keeps both toggles off, so they are read back from saved settings.
		Load(Scenes.Level);
		sounds = Find<GamePlaySceneController>();
		Assert.Equal(("SoundOff", "MusicOff"), (sounds.SoundImg.sprite.name, sounds.MusicImg.sprite.name));
		Run("tap ToogleSound", "tap ToogleMusic");
		Assert.Equal((100f, 100f), (AudioController.CategoryVolumes["Sound"], AudioController.CategoryVolumes["Music"]));
		Assert.False(sounds.TankEngineSound.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void PauseUnpauseRestartNextLevelMenuAndResetData()
	{
		Load(Scenes.Level, 2);
		Run("frames 10", "tap PauseGame", "frames 50");
		var game = Find<GameSceneControl>();
		// Ten frames (0.2 s) run before the pause, and the 50 paused frames take nothing. The 50
		// frames after unpausing take one more second, giving 1.2 s.
		Assert.Equal(game.MaxTimerCondition - 0.2f, game.TimerCondition, 3);
		Run("tap UnpauseGame", "frames 50");
		Assert.Equal(game.MaxTimerCondition - 1.2f, game.TimerCondition, 3);
		Run("tap RestartLevel", "frames 2");
		Assert.NotSame(game, Find<GameSceneControl>());
		Assert.Equal(Scenes.Level, Engine.SceneName);
		// NextLevel loads the saved LvlIndex, so setting 3 here yields LevelIndex 3.
		PlayerPrefs.SetInt("LvlIndex", 3);
		Run("tap NextLevel", "frames 2");
		Assert.Equal(3, Find<GameSceneControl>().LevelIndex);
		Run("tap ToMenuScene", "frames 1");
		Assert.Equal("Menu", Engine.SceneName);
		Load(Scenes.Level);
		Run("tap ResetData");
		Assert.False(PlayerPrefs.HasKey("LvlIndex") || PlayerPrefs.HasKey("SoundSettings"));
	}
}

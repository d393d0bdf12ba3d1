/*
 * Drives the splash and menu scenes with taps and frames. Checks what they save to PlayerPrefs
 * (sound and music flags, sensitivity, level progress), which panels open and which scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashLoadsTheMenuAfterItsDelay()
	{
		Load("Splash");
		// The splash switches to the menu between 90 and 110 frames, that is 1.8 to 2.2 s.
		Run("frames 90");
		Assert.Equal("Splash", Engine.SceneName);
		Run("frames 20");
		Assert.Equal("Menu", Engine.SceneName);
	}

	[Fact]
	public void MenuTogglesSoundAndMusicSavesSensitivityShowsBestLevelAndOpensPanels()
	{
		PlayerPrefs.SetInt("MaxLevel", 3);
		// Load with level 5 saves LvlIndex 5 over a MaxLevel of 3. The menu shows 5 as the best
		// level and raises MaxLevel to it.
		Load("Menu", 5);
		Run("frames 1", "tap ToogleSound", "tap ToogleMusic", "tap OpenAboutUs", "tap OpenHelper", "tap OpenOption");
		var menu = Find<MenuSceneController>();
		Assert.Equal(0, PlayerPrefs.GetInt("SoundSettings"));
		Assert.True(menu.GetComponent<AudioSource>().mute);
		Assert.Equal("SoundOff", menu.SoundImg.sprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicSettings"));
		Assert.True(menu.Music.GetComponent<AudioSource>().mute);
		Assert.Equal("MusicOff", menu.MusicImg.sprite.name);
		Assert.True(Panel("AboutUs").activeSelf && Panel("Helper").activeSelf && Panel("Option").activeSelf);
		Assert.Equal("5", menu.HighestScore.text);
		Assert.Equal(5, PlayerPrefs.GetInt("MaxLevel"));

		// Setting the slider's value fires onValueChanged, and the value comes back after
		// reloading the menu, so it is saved.
		menu.SensitivitySlider.value = 0.3f;
		Load("Menu");
		Run("frames 1");
		menu = Find<MenuSceneController>();
		Assert.Equal(0.3f, menu.SensitivitySlider.value);
		Assert.Equal("SoundOff", menu.SoundImg.sprite.name);
		Run("tap ToogleSound", "tap ToogleMusic");
		Assert.False(menu.Music.GetComponent<AudioSource>().mute);
		Assert.Equal("SoundOn", menu.SoundImg.sprite.name);
	}

	[Fact]
	public void SoundAndMusicValuesOtherThanZeroAndOneLeaveThingsAsTheyWere()
	{
		// Saved values of 2 are neither on nor off. The toggles leave the sprites unset, the prefs
		// at 2 and the category volumes empty.
		PlayerPrefs.SetInt("SoundSettings", 2);
		PlayerPrefs.SetInt("MusicSettings", 2);
		Load("Menu");
		Run("tap ToogleSound", "tap ToogleMusic");
		var menu = Find<MenuSceneController>();
		Assert.Null(menu.SoundImg.sprite);
		Assert.Null(menu.MusicImg.sprite);
		Assert.Equal(2, PlayerPrefs.GetInt("SoundSettings"));
		Assert.False(menu.GetComponent<AudioSource>().mute);

		Load(Scenes.Level);
		Run("tap ToogleSound", "tap ToogleMusic");
		Assert.Null(Find<GamePlaySceneController>().SoundImg.sprite);
		Assert.Equal(2, PlayerPrefs.GetInt("MusicSettings"));
		Assert.Empty(AudioController.CategoryVolumes);
	}

	[Fact]
	public void NewGameStartsAtOnceWithoutProgressAndAsksWithIt()
	{
		Load("Menu");
		Run("tap LoadNewLevel");
		Assert.True(Panel("LoadingBackground").activeSelf);
		Assert.False(Panel("PopupNewGame").activeSelf);
		Run("frames 1");
		Assert.Equal(Scenes.Level, Engine.SceneName);

		// With saved progress, a new game first asks through PopupNewGame and loads the level only
		// after LoadScene.
		Load("Menu", 3);
		Run("tap LoadNewLevel", "frames 1");
		Assert.True(Panel("PopupNewGame").activeSelf);
		Assert.Equal("Menu", Engine.SceneName);
		Run("tap LoadScene", "frames 1");
		Assert.Equal(Scenes.Level, Engine.SceneName);
	}

	[Fact]
	public void ContinueNeedsProgressAndResetDeletesIt()
	{
		Load("Menu");
		Run("tap LoadOldLevel", "tap ResetLvlData", "frames 1");
		Assert.True(Panel("PopupOldGame").activeSelf);
		Assert.Equal("Menu", Engine.SceneName);

		Load("Menu", 4);
		Run("tap LoadOldLevel", "frames 2");
		Assert.Equal(4, Find<GameSceneControl>().LevelIndex);

		// LvlIndex 4 from the previous Load is still saved, so ResetLvlData has a key to delete
		// here.
		Load("Menu");
		Run("tap ResetLvlData");
		Assert.False(PlayerPrefs.HasKey("LvlIndex"));
		Run("frames 1");
		Assert.Equal(Scenes.Level, Engine.SceneName);
	}
}

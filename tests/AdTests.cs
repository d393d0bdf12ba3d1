/*
 * Checks the ad manager's start-up, pacing and retry rules by counting the loads and shows that
 * UM_AdManager records. Each test first clears the cached manager and sets the network back
 * online. Most tests set FirstTimeRunApp in the past, since the second test shows that a first-run
 * time in the future keeps ads from showing.
 */
using System.Reflection;
using Solvirel;
using Solvirel.AU;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
	/// <summary>Each test starts the app afresh: a new ad manager on a reachable network.</summary>
	public AdTests() => NewApp();

	static void NewApp()
	{
		// _Manager is private and static, so it is cleared through reflection.
		typeof(AUManager).GetField("_Manager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		UM_AdManager.ResetActions();
		UM_AdManager.Offline = false;
	}

	/// <summary>
	/// Saves the first-run time as milliseconds, that many seconds before now. A negative count
	/// moves it into the future, so -60 gives now + 60000.
	/// </summary>
	static void FirstRunSecondsAgo(int seconds) =>
		PlayerPrefs.SetString("FirstTimeRunApp", (Utility.NowMilliseconds - seconds * 1000L).ToString());

	[Fact]
	public void MenuInitialisesAdsShowsOneAtStartAndOneWhenLeftAndReloadsAfterEach()
	{
		FirstRunSecondsAgo(3600);
		var (loads, shows) = (UM_AdManager.LoadCount, UM_AdManager.ShowCount);
		Load("Menu");
		Assert.Equal(loads + 1, UM_AdManager.LoadCount);
		Run("frames 1");
		Assert.Equal((loads + 2, shows + 1), (UM_AdManager.LoadCount, UM_AdManager.ShowCount));
		Run("tap LoadNewLevel", "frames 2");
		Assert.Equal((loads + 3, shows + 2), (UM_AdManager.LoadCount, UM_AdManager.ShowCount));
	}

	[Fact]
	public void AdsWaitForAFirstRunInThePast()
	{
		var shows = UM_AdManager.ShowCount;
		AUManager.Manager.Show();
		AUManager.Manager.Initialize();
		// With no first-run time saved, Initialize writes the current time, so the value must fall
		// within the last second.
		Assert.InRange(long.Parse(PlayerPrefs.GetString("FirstTimeRunApp")), Utility.NowMilliseconds - 1000, Utility.NowMilliseconds);

		FirstRunSecondsAgo(-60);
		NewApp();
		AUManager.Manager.Initialize();
		AUManager.Manager.Show();
		Assert.Equal(shows, UM_AdManager.ShowCount);

		FirstRunSecondsAgo(1);
		NewApp();
		AUManager.Manager.Initialize();
		AUManager.Manager.Show();
		Assert.Equal(shows + 1, UM_AdManager.ShowCount);
	}

	[Fact]
	public void ToggleShowsEveryOtherCallMinimumTimeSpacesThemAndDelayedShowWaits()
	{
		FirstRunSecondsAgo(3600);
		AUManager.Manager.Initialize();
		var shows = UM_AdManager.ShowCount;
		AUManager.Manager.ShowToggle();
		AUManager.Manager.ShowToggle();
		AUManager.Manager.ShowToggle();
		Assert.Equal(shows + 2, UM_AdManager.ShowCount);
		AUManager.Manager.ShowMinXSeconds();
		Assert.Equal(shows + 2, UM_AdManager.ShowCount);
		AUManager.Manager.ShowMinTime(0);
		Assert.Equal(shows + 3, UM_AdManager.ShowCount);
		AUManager.Manager.ShowDelay(2);
		// ShowDelay(2) shows only on the 100th frame, so a frame is 0.02 s of game time; the
		// 500-frame ten-second retry below agrees.
		Run("frames 99");
		Assert.Equal(shows + 3, UM_AdManager.ShowCount);
		Run("frames 1");
		Assert.Equal(shows + 4, UM_AdManager.ShowCount);
	}

	[Fact]
	public void FailedLoadIsRetriedTenSecondsLater()
	{
		FirstRunSecondsAgo(3600);
		UM_AdManager.Offline = true;
		var (loads, shows) = (UM_AdManager.LoadCount, UM_AdManager.ShowCount);
		AUManager.Manager.Initialize();
		Run("frames 499");
		Assert.Equal(loads + 1, UM_AdManager.LoadCount);
		UM_AdManager.Offline = false;
		Run("frames 1");
		Assert.Equal(loads + 2, UM_AdManager.LoadCount);
		AUManager.Manager.Show();
		Assert.Equal(shows + 1, UM_AdManager.ShowCount);
	}
}

/*
 * Wraps UM_AdManager interstitial ads in a lazily created singleton, and shows ads only after a
 * delay from the app's first run. Initialize runs once: it stores the first-run time in
 * PlayerPrefs and starts loading an ad. A failed load detaches the handlers and retries after ten
 * seconds. Closing an ad starts the next load. The Show variants add a delay, alternation or
 * minimum gap before calling Show.
 */
using UnityEngine;
using System;
using UniRx;


namespace Solvirel.AU
{
	public class AUManager
	{
		#region static
		private static AUManager _Manager;

		public static AUManager Manager {
			get
			{
				if (_Manager == null)
				{
					_Manager = new AUManager();
				}

				return _Manager;
			}
		}
		#endregion

		bool ToggleFlag = true;

		bool IsInitialized;
		long _FirstTimeRunApp;
		public long FirstTimeRunApp
		{
			get 
			{
				// Zero means the time is not read yet or was never stored. A fresh install reads
				// the default "0", so PlayerPrefs is read again on each get until Initialize
				// stores a time.
				if (_FirstTimeRunApp == 0)
				{
					_FirstTimeRunApp = Int64.Parse(PlayerPrefs.GetString("FirstTimeRunApp","0"));
				}
				return _FirstTimeRunApp;
			}

			private set 
			{
				if (_FirstTimeRunApp != value)
				{
					_FirstTimeRunApp = value;
					PlayerPrefs.SetString("FirstTimeRunApp", value.ToString());
					PlayerPrefs.Save();
				}
			}
		}

		bool _EnableAds;
		bool EnableAds 
		{
			get
			{
				// Once true it stays true. For example, with a 60 second delay, ads turn on once
				// more than 60000 ms have passed since the first run.
				if (!_EnableAds && FirstTimeRunApp != 0 && Utility.NowMilliseconds - FirstTimeRunApp > DelayEnableSeconds * 1000)
				{
					_EnableAds = true;
				}

				return _EnableAds;
			}
		}

		int DelayEnableSeconds;
		long LastTimeShowAds = 0;
		IDisposable LoadInterstitialTask;

		private AUManager()
		{
		}
		
		public void Initialize ()
		{
			if (!IsInitialized)
			{
				OnInitialize();
				IsInitialized = true;

				// This is set only on the first run, so the ad delay counts from install, not from
				// each launch.
				if(FirstTimeRunApp == 0)
				{
					FirstTimeRunApp = Utility.NowMilliseconds;	
				}
			}
		}

		void OnInitialize ()
		{
			SetupInterstitial();
			UM_AdManager.Init();
			LoadInterstitial();
		}

		void SetupInterstitial ()
		{			
			UM_AdManager.ResetActions();
			UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
			UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;	
			UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;	
		}

		public void LoadInterstitial ()
		{
			// Handlers are attached again on every load, because the fail and loaded handlers
			// detach them.
			SetupInterstitial();
			UM_AdManager.LoadInterstitialAd();
		}

		public void Show()
		{
			if(EnableAds)
			{
				UM_AdManager.ShowInterstitialAd();
				// ShowMinTime measures its gap from this time, which changes only when an ad was
				// allowed.
				LastTimeShowAds = Utility.NowMilliseconds;
			}
		}

		void HandleOnInterstitialClosed ()
		{
			UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
			LoadInterstitial();
		}
		
		void HandleOnInterstitialLoadFail ()
		{
			UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
			UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;	
			UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;	

			// Any pending retry is disposed first, so only one retry timer is pending.
			if (LoadInterstitialTask != null)
				LoadInterstitialTask.Dispose();
			
			LoadInterstitialTask = Observable.Timer(TimeSpan.FromSeconds(10)).Subscribe(time =>{
				
				LoadInterstitialTask = null;
				LoadInterstitial();
			});
		}
		
		void HandleOnInterstitialLoaded ()
		{
			UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
			UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
		}

		public void ShowDelay(double seconds)
		{
			Observable.Timer(TimeSpan.FromSeconds(seconds)).Subscribe(time => {
				Show();	
			});
		}

		public void ShowToggle()
		{
			// Shows on the first call, then on every other call after that.
			if (ToggleFlag)
				Show();

			ToggleFlag = !ToggleFlag;
		}

		public void ShowMinTime(double seconds)
		{
			// For example, 30 seconds needs at least 30000 ms since LastTimeShowAds.
			if (Utility.NowMilliseconds - LastTimeShowAds >= seconds * 1000)
				Show();
		}

		public void ShowMinXSeconds()
		{
			ShowMinTime(30);
		}


	}
}

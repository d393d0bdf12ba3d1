/*
 * Applies and toggles the in-game sound and music preferences, stored in PlayerPrefs as 1 (on) or
 * 0 (off). Awake sets any missing key to 1 and starts the background music. It then mutes or
 * unmutes this object's and the engine's AudioSources, sets the AudioController category volumes
 * to 100 or 0, and swaps the button sprites. The toggle methods flip the stored value and apply
 * the same changes.
 */
using UnityEngine;
using UnityEngine.UI;
using EleckTek;
using OneSignalPush.MiniJSON;
using Solvirel.AU;

public class GamePlaySceneController : MonoBehaviour {

	public GameObject OptionGP;

	public GameObject Music;

	public GameObject MusicPanelWin;

	public GameObject MusicPanelLose;

	public GameObject TankEngineSound;

	private AudioSource audioSound;

	private AudioSource audioEngine;

	public Image SoundImg;
	public Image MusicImg;
	public Sprite SoundOn;
	public Sprite SoundOff;
	public Sprite MusisOn;
	public Sprite MusicOff;

	void Awake()
	{
		
		// Defaults are written first, so the later HasKey checks always pass and a first run reads
		// 1.
		if (!PlayerPrefs.HasKey ("SoundSettings")) {
			PlayerPrefs.SetInt ("SoundSettings", 1);
		}
		if (!PlayerPrefs.HasKey ("MusicSettings")) {
			PlayerPrefs.SetInt ("MusicSettings", 1);
		}

		audioSound = GetComponent<AudioSource> ();
		// TankEngineSound must carry an AudioSource; the engine is muted along with the sound
		// category.
		audioEngine = TankEngineSound.GetComponent<AudioSource> (); 

		AudioController.Play ("PlayMusicBg");

		if (PlayerPrefs.HasKey ("SoundSettings")) {
			if (PlayerPrefs.GetInt ("SoundSettings") == 1) {
				audioSound.mute = false;
				audioEngine.mute = false;
				AudioController.SetCategoryVolume ("Sound", 100);
				SoundImg.sprite = SoundOn;
			} else if (PlayerPrefs.GetInt ("SoundSettings") == 0) {
				audioSound.mute = true;
				audioEngine.mute = true;
				AudioController.SetCategoryVolume ("Sound", 0);
				SoundImg.sprite = SoundOff;
			}
		}
		if (PlayerPrefs.HasKey ("MusicSettings")) {
			if (PlayerPrefs.GetInt ("MusicSettings") == 1) {
				AudioController.SetCategoryVolume ("Music", 100);
				MusicImg.sprite = MusisOn;
			} else if (PlayerPrefs.GetInt ("MusicSettings") == 0) {
				AudioController.SetCategoryVolume ("Music", 0);
				MusicImg.sprite = MusicOff;
			}
		}

	}

	//Call when Tap On Sound Button
	public void ToogleSound()
	{
		// Values other than 0 or 1 match neither branch, so the toggle does nothing.
		int CurrentSetiingValue = PlayerPrefs.GetInt ("SoundSettings");
		if (CurrentSetiingValue == 1) { 
			PlayerPrefs.SetInt ("SoundSettings", 0);
			audioSound.mute = true;
			audioEngine.mute = true;
			AudioController.SetCategoryVolume ("Sound", 0);
			SoundImg.sprite = SoundOff;
		} else if (CurrentSetiingValue == 0) {
			PlayerPrefs.SetInt ("SoundSettings", 1);
			audioSound.mute = false;
			audioEngine.mute = false;
			AudioController.SetCategoryVolume ("Sound", 100);
			SoundImg.sprite = SoundOn;
		}
	}
	//Call when Tap on Music Button
	public void ToogleMusic()
	{
		// Music toggling only changes the category volume; no AudioSource is muted here.
		int CurrentSetiingValue = PlayerPrefs.GetInt ("MusicSettings");
		if (CurrentSetiingValue == 1) { 
			PlayerPrefs.SetInt ("MusicSettings", 0);
			AudioController.SetCategoryVolume ("Music", 0);
			MusicImg.sprite = MusicOff;
		} else if (CurrentSetiingValue == 0) {
			PlayerPrefs.SetInt ("MusicSettings", 1);
			AudioController.SetCategoryVolume ("Music", 100);
			MusicImg.sprite = MusisOn;
		}


	}


	// Open OptionGP Panel
	public void OpenOptionGP()
	{
		OptionGP.SetActive(true);
	}
		

}

/*
 * Runs the menu screen's settings and progress display. Awake sets sound and music preferences to
 * on where missing, applies them to this object's AudioSource and the Music object's AudioSource,
 * then loads the stored MaxLevel or 1. Start restores the sensitivity slider, raises MaxLevel to
 * the saved LvlIndex when that is higher, stores it, and shows it as the highest level. The toggle
 * methods flip the stored 0/1 settings, and AdjustSensitivity saves the slider value.
 */
using UnityEngine;
using UnityEngine.UI;
using OneSignalPush.MiniJSON;
using Solvirel.AU;

public class MenuSceneController : MonoBehaviour {

	public GameObject AboutUs;
	public GameObject Option;
	public GameObject Helper;
    public GameObject Music;
    private AudioSource audioSound;
    private AudioSource audioMusic;

    public Image SoundImg;
	public Image MusicImg;
	public Sprite SoundOn;
	public Sprite SoundOff;
	public Sprite MusisOn;
	public Sprite MusicOff;

    //Slider to adjust the sensitivity
    public Slider SensitivitySlider;

    //CURRENT LEVEL
    private int CurrentLevel;
    private int MaxLevel;
    public Text HighestScore;

    // Use this for initialization

    void Awake()
    {
        
        if (!PlayerPrefs.HasKey ("SoundSettings")) {
			PlayerPrefs.SetInt ("SoundSettings", 1);
		}
		if (!PlayerPrefs.HasKey ("MusicSettings")) {
			PlayerPrefs.SetInt ("MusicSettings", 1);
		}

        audioSound = GetComponent<AudioSource>();
        audioMusic = Music.GetComponent<AudioSource>();
        

        if (PlayerPrefs.HasKey ("SoundSettings")) {
			if (PlayerPrefs.GetInt ("SoundSettings") == 1) {
				audioSound.mute = false;
				SoundImg.sprite = SoundOn;
			} else if (PlayerPrefs.GetInt ("SoundSettings") == 0) {
				audioSound.mute = true;
				SoundImg.sprite = SoundOff;
			}
		}
		if (PlayerPrefs.HasKey ("MusicSettings")) {
			if (PlayerPrefs.GetInt ("MusicSettings") == 1) {
                audioMusic.mute = false;
                audioMusic.playOnAwake = true;
                audioMusic.loop = true;
				MusicImg.sprite = MusisOn;
			} else if (PlayerPrefs.GetInt ("MusicSettings") == 0) {
                audioMusic.mute = true;
                audioMusic.playOnAwake = false;
                audioMusic.loop = false;
                MusicImg.sprite = MusicOff;
			}
		}

        // MaxLevel must be ready in Awake because Start compares it with LvlIndex.
        if(!PlayerPrefs.HasKey("MaxLevel"))
        {
            MaxLevel = 1;

        }
        else
        {
            MaxLevel = PlayerPrefs.GetInt("MaxLevel");
        }

    }

    void Start () {
        //Show Start Up Ads
        
        AUManager.Manager.ShowMinXSeconds();


        // A first run shows a sensitivity of 1.0 without saving it; the value is stored only when
        // AdjustSensitivity runs.
        if (!PlayerPrefs.HasKey("SensitiveValue"))
        {
            SensitivitySlider.value = 1.0f;
        }
        else {
            SensitivitySlider.value = PlayerPrefs.GetFloat("SensitiveValue");
        }

        //Get CurrentLevel
        CurrentLevel = PlayerPrefs.GetInt("LvlIndex");
        if (CurrentLevel > MaxLevel)
        {
            MaxLevel = CurrentLevel;
            PlayerPrefs.SetInt("MaxLevel", MaxLevel);
        }
        HighestScore.text = MaxLevel.ToString();
        // Time.timeScale carries across scene loads, so this undoes a pause left by the game
        // scene.
        Time.timeScale = 1;

	}

	//Call when Tap On Sound Button
	public void ToogleSound()
	{
		// As in the game scene, values other than 0 or 1 leave the setting unchanged.
		int CurrentSetiingValue = PlayerPrefs.GetInt ("SoundSettings");
		if (CurrentSetiingValue == 1) { 
			PlayerPrefs.SetInt ("SoundSettings", 0);
            audioSound.mute = true;
			SoundImg.sprite = SoundOff;
		} else if (CurrentSetiingValue == 0) {
			PlayerPrefs.SetInt ("SoundSettings", 1);
            audioSound.mute = false;
			SoundImg.sprite = SoundOn;
		}
	}

	//Call when Tap on Music  Button
	public void ToogleMusic()
	{
		int CurrentSetiingValue = PlayerPrefs.GetInt ("MusicSettings");
		if (CurrentSetiingValue == 1) { 
			PlayerPrefs.SetInt ("MusicSettings", 0);
            audioMusic.mute = true;
            audioMusic.playOnAwake = false;
            audioMusic.loop = false;
            MusicImg.sprite = MusicOff;
		} else if (CurrentSetiingValue == 0) {
			PlayerPrefs.SetInt ("MusicSettings", 1);
            audioMusic.mute = false;
            audioMusic.playOnAwake = true;
            audioMusic.loop = true;
			MusicImg.sprite = MusisOn;
		}
			
		
	}

	// Open AboutUs Panel
	public void OpenAboutUs()
	{
		AboutUs.SetActive(true);
	}

	//Open Helper Panel
	public void OpenHelper()
	{
		Helper.SetActive(true);
	}

	// Open Setting Panel
	public void OpenOption()
	{
		Option.SetActive(true);
	}


    public void AdjustSensitivity()
    {
        // Stored under SensitiveValue, which Start reads back on the next menu load.
        PlayerPrefs.SetFloat("SensitiveValue", SensitivitySlider.value);
    }

}

/*
 * Runs one level. Start derives the quest and the time limit from the saved LvlIndex and the
 * spawner's enemy counts. Update handles weapon cycling, the ammo and timer displays, and the win
 * and lose checks, while FixedUpdate counts the timer down and shows player health. GameWin and
 * GameOver share the IsGameOver flag, so only the first to run takes effect; both hide crosshairs,
 * make the player invulnerable, activate the pause protocol and open their panel three seconds
 * later. Winning stores LvlIndex + 1 for the next load.
 */
using UnityEngine;
using EleckTek;
using UnityEngine.UI;
using Solvirel.AU;


public class GameSceneControl : MonoBehaviour {
    
	public GameObject Player;
	public GameObject UIGameOverPanel;
	public GameObject GameWiner;
	public GameObject GameStart;
	public GameObject ShieldButton;
    Image ShieldTransparent;

    private int currentWeapon;
    private WeaponController weaponManager;
    private DamageManager damageManager;
    /// <summary>
    /// Fraction of the spawner's total land enemies that must be destroyed; Start multiplies and
    /// rounds it up.
    /// </summary>
    [Range(0.2f, 0.7f)]
    public float LandDifficulty = 0.2f;
    [Range(0.15f, 0.45f)]
    public float FlyDifficulty = 0.15f;
    
    //LEVEL DATA
    private int CurrentLevel;

    //TIMESET DATA
    private PauseController pause;
    public SpawnerSystem enemySpawn;
    private int[] LandCount;
    private int[] FlyCount;
    private int LandSum;
    private int FlySum;
    public PauseController PauseWorld;
    /// <summary>
    /// Seconds left; starts at MaxTimerCondition, and reaching 0 loses the level.
    /// </summary>
    public float TimerCondition;                    //TimerCondition to win the game
    public float MaxTimerCondition = 60;      // Max Timer for each Level      
    public Text TimerText;                          //UI Text to display the timer

    public Text LevelIndexText;
    public Text AmmoType;
    public Text WeaponType;
    public Text Health;                          //UI Text to display the Health  

    public Transform ForegroundSprite;
    public Transform ForegroundTime;

    public int LevelIndex = 1;

    /// <summary>
    /// Set by the first of GameWin or GameOver; it stops the countdown and blocks the other
    /// outcome.
    /// </summary>
    private bool IsGameOver;

    //QUEST SETTING
    public int TankNumbers = 0;
    public int AirplaneNumbers = 0;
    public int AnotherNumbers = 0;
    public Text MissionText;
    public Text TankQuestText;
    public Text AirplaneQuestText;
    public Text AnotherQuestText;

    private BuyMenu buymenu;


    void Awake()
    {
        
        //If Player (after update game first time) without any setting return
        if (!PlayerPrefs.HasKey ("LvlIndex"))
        {
            // Seeding level 1 here guarantees that the HasKey branch in Start runs.
            PlayerPrefs.SetInt("LvlIndex", 1);
        }

        

    }


    // Use this for initialization
    void Start () {
        
        AUManager.Manager.ShowMinXSeconds();

        Player.GetComponent<WeaponController>().CurrentCrossHairHide();
		if (PlayerPrefs.HasKey ("LvlIndex")) {
			
			LevelIndex = PlayerPrefs.GetInt ("LvlIndex");
            LandCount = enemySpawn.LandMax;
            FlyCount = enemySpawn.FlyMax;
            foreach (var i in LandCount)
            {
                LandSum += i;
            }
            foreach (var j in FlyCount)
            {
                FlySum += j;
            }
            // E.g. land maxima summing to 12 at difficulty 0.2 give ceil(2.4) = 3 tanks; fly
            // maxima summing to 5 at 0.15 give ceil(0.75) = 1 airplane.
            TankNumbers = Mathf.CeilToInt(LandSum * LandDifficulty);
            AirplaneNumbers = Mathf.CeilToInt(FlySum * FlyDifficulty);
            // An empty or all-zero spawner list still yields a quest of one.
            if (TankNumbers <= 0)
                TankNumbers = 1;
            if (AirplaneNumbers <= 0)
                AirplaneNumbers = 1;
            
			// Time limit in seconds: level 3 with 3 tanks and 1 airplane gives 30 + 60 + 30 + 150
			// = 270.
			MaxTimerCondition = LevelIndex*10 + TankNumbers*20+AirplaneNumbers*30+150;
            AnotherNumbers = 0;
		}


        
        // May be null; Update then skips the quest check.
        buymenu = (BuyMenu)FindObjectOfType(typeof(BuyMenu));

        //LEVEL INDEX
        LevelIndexText.text = LevelIndex.ToString();
        MissionText.text = LevelIndex.ToString();
        //QUEST SETTING
        TankQuestText.text = TankNumbers.ToString();
        AirplaneQuestText.text = AirplaneNumbers.ToString();
        AnotherQuestText.text = AnotherNumbers.ToString();
        //PAUSE CONTROLLER
        pause = GetComponent<PauseController>();
        if (PauseWorld)
            PauseWorld.ActivatePauseProtocol();

        //WEAPON CONTROLLER
        weaponManager = Player.GetComponent<WeaponController>();
        damageManager = Player.GetComponent<DamageManager>();

        //ASSIGN TIMER CONDITION AS MAX TIMER
        TimerCondition = MaxTimerCondition;
        ShieldTransparent = ShieldButton.GetComponent<Image>();

        // Time.timeScale carries across scene loads, so this undoes a pause left from an earlier
        // scene.
        Time.timeScale = 1;
    }


    //Pauses the game
    public void PauseGame() {

        Time.timeScale = 0;
    }

    
    //Resumes the game if paused
    public void UnpauseGame() {

        Time.timeScale = 1;
    }

    public void RestartLevel()
    {
        // After a loss LvlIndex is unchanged, so the same level restarts.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void NextLevel()
    {
        // Reloads the same scene; Start then reads the LvlIndex that GameWin raised, so the next
        // level's quest and timer apply.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ToMenuScene()
    {
        Application.LoadLevel("Menu");
    }

    public void NextWeapon()
    {
        // Wraps past the last weapon back to index 0; PreviousWeapon wraps the other way.
        weaponManager.CurrentWeapon ++;
        if (weaponManager.CurrentWeapon >= weaponManager.WeaponLists.Length)
        {
            weaponManager.CurrentWeapon = 0;
        }
    }

    public void PreviousWeapon()
    {
        weaponManager.CurrentWeapon --;
        if (weaponManager.CurrentWeapon < 0)
        {
            weaponManager.CurrentWeapon = weaponManager.WeaponLists.Length -1;
        }
    }



    void Update()
    {
        // CHECK
        if (!weaponManager)
            return;

        //CHANGE WEAPON
        if (CFInput.GetButtonDown("PreviousWeapon") || Input.GetKeyDown (KeyCode.Q))
        {
            PreviousWeapon();
        }
        if (CFInput.GetButtonDown("NextWeapon") || Input.GetKeyDown (KeyCode.E))
        {
            NextWeapon();
        }


        currentWeapon = weaponManager.CurrentWeapon;


        //IF TIMER REACHES ZERO, YOU HAVE LOST THE GAME
        if (TimerCondition <= 0){
			// GameOver ignores repeat calls, so calling it every frame after time runs out has no
			// further effect.
			GameOver ();
			
		}

        //ROCKET & GATLING DISPLAY
        if (weaponManager.WeaponLists[currentWeapon].name == "Gatling-gun")
        {
            AmmoType.text = "Infinity Ammo";
        }
        else
        {
            AmmoType.text = "Ammo " + weaponManager.WeaponLists[currentWeapon].Ammo.ToString();
        }

        WeaponType.text = weaponManager.WeaponLists[currentWeapon].name.ToString();

        

        // Fraction for the time bar, e.g. 135 of 270 seconds left gives 0.5.
        var percentages = TimerCondition / MaxTimerCondition;        
        ForegroundTime.localScale = new Vector3(percentages, 1f, 1f);

        //QUEST FINISH
        if (buymenu && buymenu.Score1 >= TankNumbers && buymenu.Score2 >= AirplaneNumbers)
            //If the quest is finished
            GameWin();



        //SheildIconCheck
        if (UIGameOverPanel.activeInHierarchy || GameWiner.activeInHierarchy)
        {
            // Once either end panel is showing, the shield button's image is made fully
            // transparent rather than deactivated.
            if (ShieldButton.activeSelf)
            {
                var color = ShieldTransparent.color;
                color.a = 0;
                ShieldTransparent.color = color;
            }
        }
    }



    void FixedUpdate()
    {
        // After the game ends the timer freezes but keeps showing its remaining whole seconds; at
        // or below zero it shows 0.
        if (TimerCondition > 0 && !IsGameOver)
        {
            // Time.deltaTime inside FixedUpdate returns the fixed step, so the countdown runs in
            // game seconds and stops while timeScale is 0.
            TimerCondition -= Time.deltaTime;
            TimerText.text = Mathf.Floor(TimerCondition).ToString();
        }
        else if (TimerCondition > 0)
        {
            TimerText.text = Mathf.Floor(TimerCondition).ToString();
        }
        else
        {
            TimerText.text = "0";
        }

        //DISPLAY HEALTH
        var percent = (float)damageManager.HP / (float)damageManager.MaxHP;

        // Non-positive HP shows 0 and an empty bar instead of a negative value.
        if (damageManager.HP > 0)
        {
            Health.text = damageManager.HP.ToString();
            ForegroundSprite.localScale = new Vector3(percent, 1f, 1f);
        }
        else
        {
            Health.text = "0";
            ForegroundSprite.localScale = new Vector3(0f, 1f, 1f);
        }

    }

    
    //Call when Win
    public void GameWin()
    {
        if (!IsGameOver)
        {
            Player.GetComponent<WeaponController>().CurrentCrossHairHide();
            Player.GetComponent<WeaponController>().HideTargetLockedCrosshair();
            // Set before the delayed popup, so a timeout during the three seconds cannot also
            // trigger GameOver.
            IsGameOver = true;
            weaponManager.CurrentCrossHairHide();
            damageManager.Invulnerable = true;
            pause.ActivatePauseProtocol();
			Invoke("PopUpWin",3f);

            // Progress is saved at once, so leaving before the popup still keeps the next level.
            PlayerPrefs.SetInt("LvlIndex", LevelIndex + 1);
        }
    }

    void PopUpWin()
    {
       
		GameWiner.SetActive(true);
		AudioController.Stop ("PlayMusicBg");
		AudioController.Play ("WinMusic");
    }


    //Call when Lose
    public void GameOver()
    {
        if (!IsGameOver)
        {

            Player.GetComponent<WeaponController>().CurrentCrossHairHide();
            Player.GetComponent<WeaponController>().HideTargetLockedCrosshair();
            IsGameOver = true;
            weaponManager.CurrentCrossHairHide();
            damageManager.Invulnerable = true;
            pause.ActivatePauseProtocol();
			Invoke("PopUpLose",3f);
        }
    }
		
	void PopUpLose()
	{
		UIGameOverPanel.SetActive(true);
		AudioController.Stop ("PlayMusicBg");
		AudioController.Play ("LoseMusic");
	}

    public void ResetData()
    {

        // Deletes every PlayerPrefs key, including sound, music, sensitivity and MaxLevel, so all
        // screens fall back to their defaults.
        PlayerPrefs.DeleteAll();
    }
    //END DATA
}

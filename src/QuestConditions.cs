/*
 * Shows the three target counts at start, then each frame checks the scene's BuyMenu scores
 * against the tank and airplane targets only; once both are met it calls the PauseController on
 * this GameObject and shows GameWiner.
 */
using UnityEngine;
using EleckTek;
using UnityEngine.UI;

public class QuestConditions : MonoBehaviour {

    public int TankNumbers;
    public int AirplaneNumbers;
    public int AnotherNumbers;

    public Text TankQuestText;
    public Text AirplaneQuestText;
    public Text AnotherQuestText;

    public GameObject GameWiner;

    private PauseController pause;

    private void Start()
    {
        pause = GetComponent<PauseController>();
        TankQuestText.text = TankNumbers.ToString();
        AirplaneQuestText.text = AirplaneNumbers.ToString();
        AnotherQuestText.text = AnotherNumbers.ToString();
    }

    private void Update()
    {
        BuyMenu FindBuyMenu = (BuyMenu)FindObjectOfType(typeof(BuyMenu));
        if (FindBuyMenu && FindBuyMenu.Score1>=TankNumbers && FindBuyMenu.Score2 >= AirplaneNumbers)
        {
            // This repeats on every later frame while both scores stay at or above their targets.
            pause.ActivatePauseProtocol();
            GameWiner.SetActive(true);
        }
    }
}

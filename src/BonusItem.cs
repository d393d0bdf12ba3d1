/*
 * Applies a pickup's bonus when the player touches it, choosing the kind by this pickup's own tag.
 * HP and timer rise up to their maximums, ammo goes to each active WeaponLauncher in the player's
 * hierarchy, and the shield kind re-enables the shield button. Each kind may show floating text
 * and plays a sound before the pickup is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusItem : MonoBehaviour {
	public GameObject Effect; 					// Effect
	public int Bonus; 							// Bonus amount ( HP , Time )
	private GameObject GameControl ;			// Import GameSceneControl
	private Button ShieldBtn ;
	private Image ShieldImg ;

	// Use this for initialization
	void Start () {
		// Looked up by name once at start; without an object named ShieldButton, Find returns null
		// and this line throws.
		ShieldBtn = GameObject.Find("ShieldButton").GetComponent<Button>();
		ShieldImg = GameObject.Find("ShieldButton").GetComponent<Image>();
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Player"){
			if( tag == "BonusHP"){		// HP
				DamageManager DM = col.gameObject.GetComponent<DamageManager>();
				// Capped at MaxHP, so HP 90 with Bonus 25 and MaxHP 100 gives 100.
				DM.HP = Mathf.Min(DM.HP+Bonus , DM.MaxHP);
				if(Effect){
					// Spawned at the camera pose and parented to the player so the text follows
					// it; Effect must carry a TextMesh.
					GameObject Shot = Instantiate(Effect , Camera.main.transform.position , Camera.main.transform.rotation) as GameObject;
					Shot.transform.SetParent(col.gameObject.transform);
					TextMesh Text = Shot.GetComponent<TextMesh>();
					Text.text = "+ "+Bonus+" HP";
				}
				AudioController.Play("PickItem");
			}

			if( tag == "BonusTime"){	// Time
				GameSceneControl GSC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameSceneControl>();
				GSC.TimerCondition = Mathf.Min(GSC.TimerCondition+Bonus,GSC.MaxTimerCondition);
				if(Effect){
					GameObject Shot = Instantiate(Effect , Camera.main.transform.position , Camera.main.transform.rotation) as GameObject;
					Shot.transform.SetParent(col.gameObject.transform);
					TextMesh Text = Shot.GetComponent<TextMesh>();
					Text.text = "+ "+Bonus+" s";
				}
				AudioController.Play("PickItem");
			}

			if(tag == "BonusAmmo"){		// Ammo
				WeaponLauncher[] WL ;
				WL = col.gameObject.GetComponentsInChildren<WeaponLauncher>();
				foreach(WeaponLauncher target in WL){
					target.Ammo += Bonus;
				}
				if(Effect){
					GameObject Shot = Instantiate(Effect , Camera.main.transform.position , Camera.main.transform.rotation) as GameObject;
					Shot.transform.SetParent(col.gameObject.transform);
					TextMesh Text = Shot.GetComponent<TextMesh>();
					Text.text = "+ "+Bonus+" Ammo";
				}
				AudioController.Play("PickItem");
			}
			if(tag == "BonusShield"){	// Shield
				if(!ShieldBtn.enabled || !ShieldImg.enabled){
					ShieldBtn.enabled = true ;
					ShieldImg.enabled = true ;
				}
				if(Effect){
					GameObject Shot = Instantiate(Effect , Camera.main.transform.position , Camera.main.transform.rotation) as GameObject;
					Shot.transform.SetParent(col.gameObject.transform);
					TextMesh Text = Shot.GetComponent<TextMesh>();
					Text.text = "Energy Shield";
				}
				AudioController.Play("PickItem");
			}

			// Destroyed on any player contact, even when the tag matches none of the four kinds.
			Destroy(gameObject);
		}
	}
}

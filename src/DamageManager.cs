using UnityEngine;
using EleckTek;

/// <summary>
/// Takes the ApplyDamage message. An enemy at zero HP is counted on the level's BuyMenu, drops its
/// wreckage and is destroyed; the player stays.
/// </summary>
public class DamageManager : MonoBehaviour {

	public int MaxHP = 100;
	public int HP = 100;
	[HideInInspector] public bool Invulnerable;

	public void ApplyDamage(int damage){
		// A dead enemy waits for the end of the frame to go, so further hits are ignored.
		if(Invulnerable || HP <= 0){
			return;
		}
		HP -= damage;
		if(HP > 0 || (tag != "EnemyLand" && tag != "EnemyFly")){
			return;
		}
		BuyMenu score = (BuyMenu)FindObjectOfType(typeof(BuyMenu));
		if(score && tag == "EnemyLand"){
			score.Score1++;
		}
		if(score && tag == "EnemyFly"){
			score.Score2++;
		}
		Rewards rewards = GetComponent<Rewards>();
		if(rewards){
			rewards.Spawn();
		}
		Destroy(gameObject);
	}
}

/*
 * Swaps this object for its Effect on player or land-enemy collision.
 */
using UnityEngine;

public class DestroyOnCrash : MonoBehaviour {
	public GameObject Effect;

	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "Player" || col.gameObject.tag == "EnemyLand") {
						GotCrashed();
		}
	}

	public void GotCrashed(){
		// Destroy is deferred to frame end, so transform stays readable below.
		Destroy(this.gameObject);
		Instantiate(Effect , transform.position , transform.rotation);
	}
}

/*
 * Destroys whatever collides with this object, regardless of its tag.
 */
using UnityEngine;

public class DestroyAll : MonoBehaviour {

	void OnCollisionEnter(Collision col){
			Destroy(col.gameObject);
	}
}

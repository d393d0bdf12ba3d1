using UnityEngine;
using System.Collections;

public class FallingTree : MonoBehaviour {

	public float FallingSpeed = 1.0f;

	// Use this for initialization
	void Start () {
		StartCoroutine(TreeFall());
	}


	IEnumerator TreeFall(){
		while(transform.rotation.eulerAngles.x < 90){
			// Speed grows by its own fraction each frame, so the fall speeds up. It is applied as
			// degrees per frame. The last step stops the tree lying flat at ninety.
			FallingSpeed += FallingSpeed*Time.deltaTime;
			float step = Mathf.Min(FallingSpeed, 90 - transform.rotation.eulerAngles.x);
			transform.Rotate(step,0,0);
			if(step < FallingSpeed) yield break;
			yield return null;
		}
	}
}

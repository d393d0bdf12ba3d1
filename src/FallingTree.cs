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
			// degrees per frame.
			FallingSpeed += FallingSpeed*Time.deltaTime;
			transform.Rotate(FallingSpeed,0,0);
			yield return null;
		}
	}
}

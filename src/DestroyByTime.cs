using UnityEngine;

public class DestroyByTime : MonoBehaviour {
	public float DelayTime  = 1.0f;

	// Use this for initialization
	void Start () {
		// Starts the countdown when the object spawns.
		Destroy(gameObject , DelayTime);
	}
}

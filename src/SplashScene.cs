/*
 * Waits DelaySeconds after the scene starts, then loads the scene named SceneName.
 */
using UnityEngine;
using System.Collections;

public class SplashScene : MonoBehaviour {

	public float DelaySeconds;

	public string SceneName;

	// Use this for initialization
	void Start () {
		StartCoroutine(DelayTask());
	}

	IEnumerator DelayTask ()
	{
		yield return new WaitForSeconds(DelaySeconds);
		Application.LoadLevel(SceneName);
	}

}

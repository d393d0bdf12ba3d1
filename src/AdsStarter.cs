/*
 * Starts the ad manager on awake; shows an ad when destroyed.
 */
using UnityEngine;

public class AdsStarter : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
	{
		Solvirel.AU.AUManager.Manager.Initialize();
	}

	void OnDestroy()
	{
		Solvirel.AU.AUManager.Manager.Show();
	}
}

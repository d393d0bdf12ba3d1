using UnityEngine;

public class ExplosionController : MonoBehaviour {
	private AudioSource explosionSource ;

	// Use this for initialization
	void Start () {
		explosionSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		//When Turn Off Sound Options
		if(PlayerPrefs.HasKey("SoundSettings")){
				// 1 unmutes and 0 mutes. A missing key or any other value leaves mute unchanged.
				// The check runs every frame, so a change in settings applies at once.
				if(PlayerPrefs.GetInt("SoundSettings") == 1){
					explosionSource.mute = false;
				}else if(PlayerPrefs.GetInt("SoundSettings") == 0){
					explosionSource.mute = true;
				}
			}
	}
}

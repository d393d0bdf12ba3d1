using UnityEngine;

public class ResetLevelData : MonoBehaviour {

    public LoadingSceneController LoadingScene;
    

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ResetLvlData()
    {
        // Without a saved level index nothing is deleted and no scene is loaded.
        if (PlayerPrefs.HasKey("LvlIndex"))
        {
            PlayerPrefs.DeleteKey("LvlIndex");
            LoadingScene.LoadScene();
        }
    }

}

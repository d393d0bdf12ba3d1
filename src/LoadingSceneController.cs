/*
 * Gates scene loading on the saved LvlIndex. Starting new shows a confirmation popup when progress
 * exists (LvlIndex 2 or more), and continuing shows a popup when there is none. Otherwise the
 * LevelLoader scene loads asynchronously while a background is shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Solvirel.AU;

public class LoadingSceneController : MonoBehaviour {

	public string LevelLoader;
	public GameObject BackgroundLoader;
    public GameObject PopupNewGame;
    public GameObject PopupOldGame;

    public void LoadNewLevel()
    {
        // A missing key reads as 0, so a first run also loads directly.
        if (PlayerPrefs.GetInt("LvlIndex") < 2)
        {
            LoadScene();
            
        }
        else
        {           
            PopupNewGame.SetActive(true);
        }
        
    }

    public void LoadOldLevel()
    {
        if (PlayerPrefs.GetInt("LvlIndex") < 2)
        {
            PopupOldGame.SetActive(true);
        }
        else
        {
            LoadScene();
        }
    }


	// Load new scene
	public void LoadScene() 	
	{

		StartCoroutine(DisplayLoadingScene (LevelLoader));

	}

	//Call the level needed to load
	IEnumerator DisplayLoadingScene(string level)
	{
		AsyncOperation async = Application.LoadLevelAsync (level);
		while(!async.isDone){
			BackgroundLoader.SetActive(true);
			yield return async;
		}
	}

}

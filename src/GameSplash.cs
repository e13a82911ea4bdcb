/*
 * Loads sceneName in the background with activation held back, optionally plays a full-screen
 * movie, and checks progress once a second. When progress reaches 0.9, where Unity pauses a held
 * load, it lets the scene activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameSplash : MonoBehaviour
{
	public string videoName;
	public string sceneName;
    public GameObject _loading;

	void Start ()
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync (sceneName);
		operation.allowSceneActivation = false;
		if (videoName != null) {
			Handheld.PlayFullScreenMovie (videoName, Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		StartCoroutine (showSplash (operation));
	}

	IEnumerator showSplash (AsyncOperation operation)
	{
		while (operation.progress < 0.9f) 
		{
            
            yield return new WaitForSeconds (1f);
		}
        operation.allowSceneActivation = true;
	}
	
}

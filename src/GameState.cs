/*
 * Awake optionally wipes PlayerPrefs, then loads the current mode's saved level into Constant. A
 * stored 0 means nothing was saved yet, so level 1 is written. Start keeps this object across
 * scene loads and opens MainMenu after 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class GameState : MonoBehaviour {

	public bool Cleardata = false;
	void Awake () {


		if (Cleardata)        
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}
		if(Constant.currentPlayerMode == 0)
		Constant.currentLevel = PlayerPrefs.GetInt (Constant.level);
		else
			Constant.currentLevelGangster = PlayerPrefs.GetInt (Constant.levelGangster);
		if(Constant.currentPlayerMode == 0)
		{
			if (Constant.currentLevel == 0) {
				PlayerPrefs.SetInt (Constant.level, 1);
				Constant.currentLevel = PlayerPrefs.GetInt (Constant.level);
				// A first police run also grants 1000 starting coins, unless coins are already
				// saved. A first gangster run grants none.
				PlayerPrefs.SetInt (Constant.PlayerCoins, PlayerPrefs.GetInt (Constant.PlayerCoins, 1000));
			}
		}
		else
		{
			if (Constant.currentLevelGangster == 0) {
				
				Debug.LogError ("sajfdhsaldkajs.basldbsaj,fdgasv,");
				PlayerPrefs.SetInt (Constant.levelGangster, 1);
				Constant.currentLevelGangster = PlayerPrefs.GetInt (Constant.levelGangster);
            
			}
		}
	}

	void Start ()
	{
        StartCoroutine(LoadMenuScene());
        DontDestroyOnLoad(gameObject);
    }

	IEnumerator LoadMenuScene()
	{
		yield return new WaitForSeconds (0.1f);
		Application.LoadLevel ("MainMenu");
	}

}

/*
 * Sets up the scene's environment on Awake from Constant.Selected_Level. Levels 2, 7, 8 and 10 use
 * child 1 of _enviormentOn and darken the ambient light after two seconds. Every other level uses
 * child 0. Within the chosen child, its first child is shown only on level 2 or on level 1
 * respectively.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnviormentHandler : MonoBehaviour {

	public GameObject _enviorment;
	public Transform _tempCamera;
	public GameObject _enviormentOn;

	void Awake()
	{
		_enviorment.SetActive(true);
		_tempCamera.gameObject.SetActive(false);
		if (Constant.Selected_Level == 2 || Constant.Selected_Level == 7 || Constant.Selected_Level == 8 || Constant.Selected_Level == 10)
		{
			_enviormentOn.transform.GetChild(0).gameObject.SetActive(false);
            StartCoroutine(Skyboxchange());
			Debug.Log("Offroad ENv");
			_enviormentOn.transform.GetChild(1).gameObject.SetActive(true);
			if(Constant.Selected_Level == 2)
				_enviormentOn.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
			else
				_enviormentOn.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			_enviormentOn.transform.GetChild(1).gameObject.SetActive(false);
			_enviormentOn.transform.GetChild(0).gameObject.SetActive(true);
			Debug.Log("city ENv");
			if (Constant.Selected_Level == 1)
				_enviormentOn.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
			else
				_enviormentOn.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		}
		
		
	}
    /// <summary>
    /// Runs two seconds after Awake and sets the ambient light to 49/255, about 0.19 in each
    /// channel, which is a dark grey.
    /// </summary>
    IEnumerator Skyboxchange()
    {
        yield return new WaitForSeconds(2f);
        RenderSettings.ambientLight = new Color(49 / 255f, 49 / 255f, 49 / 255f);
    }
}

/*
 * Shows the rate-us dialog on every second enable. The counter is static, so it carries across
 * instances and scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RateUsHandler : MonoBehaviour {

	static int rateCounter = 0;
	public GameObject rateUs;

	void OnEnable () {
		rateCounter++;
		if(rateCounter % 2 == 0)
			StartCoroutine (ShowRateDialog ());
	}

	IEnumerator ShowRateDialog()
	{
		
		yield return new WaitForSeconds (0);
		rateUs.SetActive (true);
	}
}

/*
 * Spawns a "+N" score popup under this transform at the anchor origin, starts its text's animator,
 * and destroys the popup 1.3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoringTextAnimationHandler : MonoBehaviour {

	public GameObject _scoringText;

	IEnumerator DestroyText(float time, GameObject textObj)
	{
		yield return new WaitForSeconds(time);
		Destroy(textObj);
	}

	public void CreateText(int scorePoints)
	{
		GameObject textObj = Instantiate(_scoringText);
		textObj.transform.SetParent(transform);
		// Set after parenting, so the anchored position is relative to this object's rect.
		textObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
		textObj.GetComponentInChildren<Text>().text = "+" + scorePoints.ToString();
		textObj.GetComponentInChildren<Text>().GetComponent<Animator>().enabled = true;
		StartCoroutine(DestroyText(1.3f, textObj));
	}
}

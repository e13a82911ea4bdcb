/*
 * A checkpoint that counts the player's car passing through it. On entry it raises the shared
 * GamePlayHud counter, plays its sound and hides its mesh. It then shows a random score of 50 to
 * 90 for 1.3 seconds, hides its minimap marker and deactivates itself. If the count reaches 11,
 * the car UI is hidden, the player's first child is shown and the level complete dialog opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class barrier_collider : MonoBehaviour {

	public Text _scorePointsText;
	public GameObject CarUi;
	public GameObject points_text;
	public GameObject player_car;
	public bool shoulShowLvlComDialog = true;

	void OnTriggerEnter(Collider other)
	{
		// Only the player's car counts as one checkpoint; the collider is disabled afterwards so a
		// checkpoint only counts once.
		if (other.gameObject.tag != "Player")
			return;
		GamePlayHud.GPH.player_count++;
		StartCoroutine(PlayCheckPointSound());
		
	}
	

	IEnumerator PlayCheckPointSound()
	{

		gameObject.GetComponent<UnityEngine.AudioSource>().Play();
		gameObject.GetComponent<MeshRenderer>().enabled = false;
		gameObject.GetComponent<BoxCollider>().enabled = false;
		points_text.gameObject.SetActive (true);
		int ranNo = Random.Range (5,10);
		ranNo = ranNo * 10;
		print (ranNo);
		points_text.gameObject.transform.GetChild (0).GetComponent<Text> ().text = ranNo.ToString ();
		yield return new WaitForSeconds (1.3f);
		points_text.gameObject.SetActive (false);
		yield return new WaitForSeconds(0);
		gameObject.GetComponent<bl_MiniMapItem>().HideItem();
		// Checked after the wait, against the shared count at that moment. A checkpoint with
		// shoulShowLvlComDialog set to false never opens the dialog.
		if (GamePlayHud.GPH.player_count == 11 && shoulShowLvlComDialog == true) {
			CarUi.SetActive (false);
			player_car = GameObject.FindGameObjectWithTag ("Player");
			player_car.transform.GetChild(0).gameObject.SetActive(true);
			Debug.Log ("LVL 1");
			GamePlayHud.GPH.ShowLevelCompleteDialog (); 
			Debug.Log ("LVL 2");
		}

		gameObject.SetActive (false);
	}
}

using UnityEngine;

/// <summary>
/// Only finds the HUD in Start; neither count nor obj is used elsewhere here.
/// </summary>
public class final_barrier : MonoBehaviour {

	public static int count;
	GamePlayHud obj;

	// Use this for initialization
	void Start () {
		obj = FindObjectOfType<GamePlayHud> ();
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

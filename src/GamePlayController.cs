/*
 * Hitting an object tagged DeathCollider slows all scaled game time to one hundredth speed.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour {



	public void OnCollisionEnter(Collision colinfo)
	{
		if (colinfo.gameObject.CompareTag("DeathCollider"))
		{
			Debug.Log ("1");
			Time.timeScale = 0.01f; 
		}
	}
}

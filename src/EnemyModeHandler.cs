/*
 * Uses the enemy set opposite the player's mode: mode 0 activates entry 1, and mode 1 activates
 * entry 0.
 */
using UnityEngine;

public class EnemyModeHandler : MonoBehaviour {

	public GameObject[] _EnemyMode;

	void Awake()
	{
		_EnemyMode[1-Constant.currentPlayerMode].SetActive(true);

	}
	public void CreateEnemies()
	{
		_EnemyMode[1-Constant.currentPlayerMode].GetComponent<EnemyHandler>().CreateEnemies();
	}
}

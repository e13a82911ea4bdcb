/*
 * Activates the player object that matches the current player mode on Awake.
 */
using UnityEngine;

public class PlayerModeHandler : MonoBehaviour {

	public GameObject[] _PlayerMode;

	void Awake()
	{
		_PlayerMode[Constant.currentPlayerMode].SetActive(true);
	}
}

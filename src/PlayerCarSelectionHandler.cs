/*
 * Shows the car selection screen for the current player mode while this object is enabled, and
 * hides it when disabled.
 */
using UnityEngine;

public class PlayerCarSelectionHandler : MonoBehaviour {

	public Transform[] CarSelectionScreens;


	public void OnEnable()
	{
		EnableCarSelectionScreen(true);
	}
	public void OnDisable()
	{
		EnableCarSelectionScreen(false);
	}

	void EnableCarSelectionScreen(bool status)
	{
		CarSelectionScreens[Constant.currentPlayerMode].gameObject.SetActive(status);
	}
}

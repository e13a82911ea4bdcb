/*
 * Toggles the siren sound and the player's animated lights together on each button press. In
 * player mode 1 the button hides itself on Awake.
 */
using UnityEngine;

public class SirenButtonHandler : MonoBehaviour {

	private SoundManager _SoundManager;
	public GameObject _sirenSound;
	public bool _currentStatus;
	public PlayerHandler _PlayerHandler;

	void Awake()
	{
		if(Constant.currentPlayerMode == 1)
		{
			gameObject.SetActive(false);
		}
		else
		{
			_SoundManager = FindObjectOfType<SoundManager>();
		}
	}
	public void EnableSirenSound()
	{
		_currentStatus = !_currentStatus;
		_sirenSound.SetActive(_currentStatus);
		_PlayerHandler.EnableAnimatedLights(_currentStatus);
	}
}

/*
 * Spawns the saved car at the level's start point, gives it control and points the RCC camera at
 * it. It also toggles the animated light objects on request. Level 1 uses spawn point 0, level 2
 * uses point 10, and any other level uses point level - 3, so level 3 also spawns at point 0.
 */
using UnityEngine;

public class PlayerHandler : MonoBehaviour {

	public GameObject[] _myPlayer;
	public RCC_Camera _RCC_Camera;
	public Transform[] _spawnPosition;
	public GameObject[] _lights;
	public int player_level; 

	void Awake () {
		// Read from the saved "level" key, defaulting to 0. The spawn choice below does not use
		// it.
		player_level = PlayerPrefs.GetInt ("level");
		int VehicleSelected = PlayerPrefs.GetInt("VehicleSelected", 0);


		if (Constant.Selected_Level == 1) {

			_myPlayer [VehicleSelected].transform.position = _spawnPosition [Constant.Selected_Level - 1].position;
			_myPlayer [VehicleSelected].transform.rotation = _spawnPosition [Constant.Selected_Level - 1].rotation;

			_myPlayer [VehicleSelected].SetActive (true);
			_myPlayer [VehicleSelected].GetComponent<RCC_CarControllerV3> ().canControl = true;

			_RCC_Camera.SetPlayerCar (_myPlayer [VehicleSelected]);

		} else if (Constant.Selected_Level == 2) {

			_myPlayer [VehicleSelected].transform.position = _spawnPosition [10].position;
			_myPlayer [VehicleSelected].transform.rotation = _spawnPosition [10].rotation;

			_myPlayer [VehicleSelected].SetActive (true);
			_myPlayer [VehicleSelected].GetComponent<RCC_CarControllerV3> ().canControl = true;

			_RCC_Camera.SetPlayerCar (_myPlayer [VehicleSelected]);

		} else {
			print ("con--3");
			_myPlayer [VehicleSelected].transform.position = _spawnPosition [Constant.Selected_Level - 3].position;
			_myPlayer [VehicleSelected].transform.rotation = _spawnPosition [Constant.Selected_Level - 3].rotation;

			_myPlayer [VehicleSelected].SetActive (true);
			_myPlayer [VehicleSelected].GetComponent<RCC_CarControllerV3> ().canControl = true;

			_RCC_Camera.SetPlayerCar (_myPlayer [VehicleSelected]);
		}
	}
	/// <summary>
	/// Shows or hides every light object together. The siren button calls this with its toggled
	/// state.
	/// </summary>
	public void EnableAnimatedLights(bool status)
	{
		foreach (GameObject obj in _lights)
		{
			obj.SetActive(status);
		}
	}
}

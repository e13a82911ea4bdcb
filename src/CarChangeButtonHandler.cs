/*
 * Cycles the player through the unlocked cars in _playerCars, which needs at least
 * Constant.unlockedCars entries. Awake activates the car saved under "VehicleSelected", and Start
 * hands that car to the mobile controls. Each ChangeCar call moves the next car onto the current
 * car's position and rotation and swaps which car is active and controllable. It then rebinds the
 * mobile buttons, the HUD player and the camera, and sends the new car's health fraction to the
 * HUD. The index wraps from the last unlocked car back to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarChangeButtonHandler : MonoBehaviour
{

	public GameObject[] _playerCars;
	public Transform _rccTransform;
	public GameObject _canvasFadeIn;
	public GamePlayHud _GamePlayHud;
	private int carSelected;
	private int unlockCars;
	public Button _carchangebtn;
	public bool canChangeCar = true;

	void Awake()
	{
		carSelected = PlayerPrefs.GetInt("VehicleSelected", 0);
		unlockCars = Constant.unlockedCars;
		Debug.Log("VehicleSelected......" + carSelected);
		_playerCars[carSelected].SetActive(true);
		_playerCars[carSelected].GetComponent<RCC_CarControllerV3>().canControl = true;
	}
	void Start()
	{
		RCC_MobileButtons.RCC_MobileButtonsInstance.AssignRcc(_playerCars[carSelected].GetComponent<RCC_CarControllerV3>());
	}

	public void ChangeCar()
	{
		// Does nothing while canChangeCar is false or when at most one car is unlocked.
		if (canChangeCar && unlockCars > 1)
		{
			_canvasFadeIn.SetActive(true);
			// On the last unlocked car this wraps to car 0, and carSelected is set to -1 so the
			// shared increment below lands on 0. Example: with 3 unlocked cars, index 2 becomes -1
			// and then 0.
			if (carSelected == unlockCars - 1)
			{

				_playerCars[0].transform.position = _playerCars[carSelected].transform.position;
				_playerCars[0].transform.rotation = _playerCars[carSelected].transform.rotation;
				_playerCars[carSelected].SetActive(false);
				_playerCars[carSelected].GetComponent<RCC_CarControllerV3>().canControl = false;
				_playerCars[0].SetActive(true);
				_playerCars[0].GetComponent<RCC_CarControllerV3>().canControl = true;
				RCC_MobileButtons.RCC_MobileButtonsInstance.AssignRcc(_playerCars[0].GetComponent<RCC_CarControllerV3>());
				carSelected = -1;
				float healthPercent = _playerCars[0].GetComponent<HealthScript>().currentHealth / _playerCars[0].GetComponent<HealthScript>().startingHealth;
				_GamePlayHud.UpdateHeealth(healthPercent);
			}
			else
			{
				ActiveCar(carSelected);
			}
			carSelected++;
			_GamePlayHud.Player = _playerCars[carSelected];

			Debug.Log("CarSelecvted....." + carSelected);
			// FindGameObjectWithTag only finds active objects, so after the swap the camera
			// follows the newly active car if that car is tagged Player.
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().SetPlayerCar(GameObject.FindGameObjectWithTag("Player"));
		}
	}

	/// <summary>
	/// Switches from car crntCar to car crntCar + 1. The caller has already handled the last
	/// unlocked index, so crntCar + 1 stays below Constant.unlockedCars.
	/// </summary>
	private void ActiveCar(int crntCar)
	{
		float healthPercent = _playerCars[crntCar + 1].GetComponent<HealthScript>().currentHealth / _playerCars[crntCar + 1].GetComponent<HealthScript>().startingHealth;
		Debug.Log("health..." + _playerCars[crntCar + 1].GetComponent<HealthScript>().currentHealth);
		_GamePlayHud.UpdateHeealth(healthPercent);
		_playerCars[crntCar + 1].transform.position = _playerCars[crntCar].transform.position;
		_playerCars[crntCar + 1].transform.rotation = _playerCars[crntCar].transform.rotation;
		_playerCars[crntCar].SetActive(false);
		_playerCars[crntCar].GetComponent<RCC_CarControllerV3>().canControl = false;
		_playerCars[crntCar + 1].SetActive(true);
		_playerCars[crntCar + 1].GetComponent<RCC_CarControllerV3>().canControl = true;
		
		RCC_MobileButtons.RCC_MobileButtonsInstance.AssignRcc(_playerCars[crntCar + 1].GetComponent<RCC_CarControllerV3>());
	}
}

/*
 * Awake activates the car stored under "VehicleSelected" (default 0) and gives it that vehicle's
 * health. This needs VehicleManager.vehicleArray to be built already.
 */
using UnityEngine;

public class WirlPoolLevelController : MonoBehaviour {
	
	public GameObject[] PlayerCars;
	public GameObject GarageDoor;
	void Awake()
	{
		int currentIndex =PlayerPrefs.GetInt("VehicleSelected",0);
		
		Debug.Log("VehicleSelected......"+currentIndex);
		PlayerCars[currentIndex ].SetActive(true);
		PlayerCars[currentIndex ].GetComponent<HealthScript>().startingHealth = VehicleManager.vehicleArray[currentIndex].Health;
	}
}

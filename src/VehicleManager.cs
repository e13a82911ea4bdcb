/*
 * Holds the static table of ten vehicles. Awake builds it with default values and then overlays
 * any values saved in PlayerPrefs.
 */
using UnityEngine;

public class VehicleManager : MonoBehaviour
{
	public static VehicleClass.Vehicle[] vehicleArray;
	
	void Awake()
	{
 		vehicleArray = new VehicleClass.Vehicle[10];
		
		// Entries 0 to 4 and 5 to 9 form two groups of five; the first car in each group is
		// unlocked and free.
		vehicleArray[0] = new VehicleClass.Vehicle(0, 000, 080);
		vehicleArray[1] = new VehicleClass.Vehicle(1, 1000, 150);
		vehicleArray[2] = new VehicleClass.Vehicle(1, 4000, 200);
		vehicleArray[3] = new VehicleClass.Vehicle(1, 6000, 300);
		vehicleArray[4] = new VehicleClass.Vehicle(1, 8000, 400);
		
		vehicleArray[5] = new VehicleClass.Vehicle(0, 0, 080);
		vehicleArray[6] = new VehicleClass.Vehicle(1, 1000, 300);
		vehicleArray[7] = new VehicleClass.Vehicle(1, 4000, 430);
		vehicleArray[8] = new VehicleClass.Vehicle(1, 6000, 500);
		vehicleArray[9] = new VehicleClass.Vehicle(1, 8000, 600);
 		
		UpdateVehicleArray();
    }
	public void UpdateVehicleArray()
	{
		for(int i=0; i<vehicleArray.Length;i++)
		{
			// Keys are the field name plus the index, such as "price3"; each built-in value is
			// used when nothing is stored for its key.
			vehicleArray[i].isLoacked =  PlayerPrefs.GetInt("isLoacked"+ i , vehicleArray[i].isLoacked);
			vehicleArray[i].Price =  PlayerPrefs.GetInt("price"+ i , vehicleArray[i].Price);	
			vehicleArray[i].Health =  PlayerPrefs.GetInt("Health"+ i , vehicleArray[i].Health);	
 		}
	}
	
	/// <summary>
	/// Player mode 0 uses entries 0 to 4, and any other mode is offset by five. For example,
	/// pVehicleID 2 in mode 1 updates entry 7 and key "isLoacked7".
	/// </summary>
	public static void Unlockcar(int IsUnlocked, int pVehicleID)   //updating the car Status
	{
		if(Constant.currentPlayerMode == 0 )
		{
		 	vehicleArray[pVehicleID].isLoacked = IsUnlocked;
			PlayerPrefs.SetInt("isLoacked" + pVehicleID, 0);
		
        }
		else
		{	
		 	vehicleArray[pVehicleID+5].isLoacked = IsUnlocked;
 			PlayerPrefs.SetInt("isLoacked" + (pVehicleID+5), 0);
		
		 
		}
	}

	
	public void UnlockAllCars()
	{
		for(int i = 0; i < vehicleArray.Length; i++)
		{	
		 
			// Writing 0 to every lock key and then reloading keeps the in-memory table in step
			// with the stored values.
			PlayerPrefs.SetInt("isLoacked" + i, 0 );
		}
		UpdateVehicleArray();
	}
	

 }

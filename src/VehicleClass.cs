/*
 * Vehicle is a plain record of a car's lock flag, price and health, with values filled in by
 * VehicleManager.
 */
using UnityEngine;

public class VehicleClass : MonoBehaviour
{
 	public class Vehicle
	{
 		public int isLoacked;
		public int Price;
		public int Health;
		
        public Vehicle(int isLoacked,int Price,int Health)
        {
			this.isLoacked =  isLoacked;
   			this.Price =  Price;
			this.Health =  Health;
        }
	}
}

/*
 * Holds game-wide state in static fields, so every scene and script reads the same values. None of
 * them are saved to disk here. Sound, music and first visit start true.
 */
using UnityEngine;

public class UserPrefs : MonoBehaviour 
{
	public static string InAppID;

 	public static bool isHandBreakPressed;
	public static bool isFreeMode; // false = career mode
	public static bool isFirstTimeVisit=true;
 	
	public static bool isSoundON=true;
 	public static bool isMusicON=true;
	public static int cashInHand;

	public static int levelBonusFactor;
	public static int extraCollection;
	public static float rpmValue;
	public static float steerValue;

	public static int currentVehicle;
	public static int currentLevel;
	
	public static int currentMenu; //current Selected Menu
	public static int currentSteeringControl; //current Selected Steering Control
}

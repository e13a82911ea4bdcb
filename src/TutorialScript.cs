/*
 * Drives the in-game tutorial: it shows objective messages in the HUD's tutorial dialog, moves the
 * player car to preset spots, and turns on a bullet box. OnEnable gathers the dialog, its text and
 * button, bullet box 8 from GamePlayHud, and the object tagged "Player". Each dialog method opens
 * the dialog, types a message into it letter by letter, and hides Map. HideObjectiveDialog closes
 * the dialog and sets the static LevelBaseTask.rollBack flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialScript : MonoBehaviour
{
	[HideInInspector]
	public Transform PlayerCar;
	[HideInInspector]
	public GameObject Map;
	
	[HideInInspector]
	public GameObject ObjectiveDialog;
	[HideInInspector]
	public GameObject BulletSpawnPos;
	[HideInInspector]
	public GameObject OkButton;
	[HideInInspector]
	public Text ObjectiveText;
	[HideInInspector]
	public int taskNum;

	/// <summary>
	/// Start points for the car, used in order: each SetCarPosition call takes the entry at taskNum
	/// and then advances taskNum.
	/// </summary>
	public Transform[] CarPos;
	[HideInInspector]
	public bool firstBulletCatch = true;
	/// <summary>
	/// Praise prefixes; Random.Range with int bounds excludes the upper bound, so any of the five
	/// can be picked.
	/// </summary>
	string[] nicewords = {"Well Done!","Nice Job!","Excellent!","Way To Go!","Nicely Done!"};

	void OnEnable()
	{
		
		
		ObjectiveDialog = FindObjectOfType<GamePlayHud>().TutorialObjectiveDialog;
		ObjectiveText = ObjectiveDialog.GetComponentInChildren<Text>();
		BulletSpawnPos = FindObjectOfType<GamePlayHud>().BulletBoxes[8].gameObject;
		OkButton = ObjectiveDialog.GetComponentInChildren<Button>().gameObject;
		PlayerCar = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	public void SetCarPosition()
	{
		// The Rigidbody is kinematic only while the car is moved, so physics does not fight the
		// teleport; it is switched back right after.
		PlayerCar.GetComponent<Rigidbody>().isKinematic = true;
		PlayerCar.position = CarPos[taskNum].position;
		PlayerCar.rotation = CarPos[taskNum].rotation;
		PlayerCar.GetComponent<Rigidbody>().isKinematic = false;
		taskNum++;
	}
	
	public void HideObjectiveDialog()
	{
		ObjectiveDialog.SetActive(false);
	
		LevelBaseTask.rollBack = true;
		
	}
	
	/// <summary>
	/// Shows textTo one character every 0.04 s. The OK button stays hidden until more than a third
	/// of the text is visible. For a 30-character message, it appears at the 11th character, about
	/// 0.44 s in.
	/// </summary>
	IEnumerator WriteText (string textTo)
	{
		int i = 0;
		OkButton.SetActive(false);
		ObjectiveText.text = string.Empty;
		char[] textCharArray = textTo.ToCharArray () ;
		bool once=false;
		while (i < textTo.Length)
		{
			yield return new WaitForSeconds(0.04f);
			ObjectiveText.text += textCharArray[i].ToString ();
			i++;
			if(i > textTo.Length/3 && once == false) 
			{
				once = true;
				OkButton.SetActive(true);
			}
		}
	}
	
	public void SpawnBullet()
	{
		// Unhiding the HUD's ninth bullet box spawns the pickup, and clearing firstBulletCatch
		// marks that this has happened.
		BulletSpawnPos.SetActive(true);
		firstBulletCatch = false;
	}
	
	public void InitialObjective()
	{
		// The coroutine belongs to the LevelBaseTask found in the scene, but it runs on this
		// component, so it stops if this object is disabled.
		StartCoroutine(FindObjectOfType<LevelBaseTask>().RigidBodyBusiness());
		ObjectiveDialog.SetActive(true);
		StartCoroutine(WriteText("\n\nHit the car in front of you to destroy it."));
		Map.SetActive(false);
	}
	
	public void CatchBulletsDialog()
	{
		ObjectiveDialog.SetActive(true);
		StartCoroutine(WriteText( nicewords[Random.Range(0,nicewords.Length)]+"\nNow, Collect bullets by following\nthe bullet icon in the map."));
		Map.SetActive(false);
	}
	
	public void FireBulletsOnCarDialog()
	{
		ObjectiveDialog.SetActive(true);
		StartCoroutine(WriteText( nicewords[Random.Range(0,nicewords.Length)]+"\nYou got bullets.\nNow you can shoot opponents with them.\nTarget the enemy shown in the map."));
		Map.SetActive(false);
	}
}

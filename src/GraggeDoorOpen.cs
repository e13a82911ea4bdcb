/*
 * Raises the door tagged "Door" along its local y axis at IncreaseTime units per second, starting
 * from y = 0, and stops once the height passes 5.
 */
using UnityEngine;

public class GraggeDoorOpen : MonoBehaviour
{
	public GameObject GraggeDoor;
	float IncreaseTime = 1f;
	Vector3 doorpos = new Vector3(0f,0f,0f);
	
	void Start ()
	{
		GraggeDoor = GameObject.FindGameObjectWithTag ("Door");
	}

	void Update ()
	{
        if (doorpos.y <= 5f)
        {
            doorpos.y += Time.deltaTime * IncreaseTime;
            GraggeDoor.transform.localPosition = new Vector3(GraggeDoor.transform.localPosition.x,
		                                              doorpos.y,GraggeDoor.transform.localPosition.z);
        }
	}
}

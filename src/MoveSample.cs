/*
 * Endlessly slides this object 2 units along x and back, starting after 0.1 s.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour {

	void Start () {
	    iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}

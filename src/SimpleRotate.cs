/*
 * Spins its object about its local y axis at 20 degrees per second, scaled by frame time.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour {

    public SimpleRotate()
    {
    }

	void Start () {
	
	}
	

	void Update () {
        transform.Rotate(0, Time.deltaTime * 20, 0);
	}
}

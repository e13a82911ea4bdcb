/*
 * Holds a list of gameplay music objects, but enabling the component does nothing.
 */
using UnityEngine;

public class GPMusicHandler : MonoBehaviour {

	public GameObject[] _gpMusic;

	void OnEnable () {
    }
}

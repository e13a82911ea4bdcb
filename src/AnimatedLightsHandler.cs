using UnityEngine;

/// <summary>
/// Placeholder component; both lifecycle methods are empty, so attaching it has no effect.
/// </summary>
public class AnimatedLightsHandler : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}


	void Update () {
	
	}
}

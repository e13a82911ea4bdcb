using UnityEngine;

/// <summary>
/// Resets the local scale to one every frame, overriding any other scale change.
/// </summary>
public class TorvonoBodyScaleHandler : MonoBehaviour {
	// Update is called once per frame
	void Update () 
    {
        transform .localScale = new Vector3(1,1,1);
	}
}

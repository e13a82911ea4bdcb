/*
 * Destroys its own object one second after Start, so it exists only briefly.
 */
using System.Collections;
using UnityEngine;

public class RCCCameraHandler : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(DestroyCamera(1f));
    }

    IEnumerator DestroyCamera(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }
}

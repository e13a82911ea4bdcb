/*
 * Each time the object is enabled, it waits one second and then deactivates itself, so the canvas
 * shows only briefly on every activation.
 */
using System.Collections;
using UnityEngine;

public class CanvasFadeInHandler : MonoBehaviour {
    void OnEnable()
    {
        StartCoroutine(HideCanvas(1f));
    }

    void Start()
    {
        Debug.Log("Start Called");
    }

    IEnumerator HideCanvas(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
}

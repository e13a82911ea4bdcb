using UnityEngine;

/// <summary>
/// Menu camera that follows one target at a time and cycles through the targets every
/// targetSwitchTime seconds.
/// </summary>
public class SmoothFollowMainMenu : MonoBehaviour
{
    public Transform[] target;
    public float distance = 20f;
    public float height = 12f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    int lerpSpeed = 8;
    public int minFactor = 10;
    public float Speed = 5f;
    int targetIndex;
    public float localHeight;

    public float targetSwitchTime = 5f;
    float switchTime;

    public Transform extraTarget;

    void Start()
    {
        localHeight = height;
      
    }

    void Update()
    {
        switchTime += Time.deltaTime;
        if (switchTime >= targetSwitchTime)
        {
			switchTime = 0;
			// Wraps to zero after the last target. For example, with 3 targets the index goes 0,
			// 1, 2, 0. An empty array would cause a division by zero here.
			targetIndex = ++targetIndex % target.Length;
        }

    }

    void LateUpdate()
    {
        // Skips the frame when the current target has been destroyed or is unassigned.
        if (!target[targetIndex])
            return;

        float wantedRotationAngle = target[targetIndex].transform.eulerAngles.y;
        float wantedHeight = target[targetIndex].transform.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target[targetIndex].transform.position;
        // After wrapping, the camera snaps to the new target's position, while rotation and height
        // stay smoothed.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target[targetIndex]);
		
    }
    public void switchTarget()
    {
        // Replaces only the first slot, so the cycle continues through the other targets.
        target[0] = extraTarget;
    }
}

// Stand-in for the car controller asset (RCC_CarControllerV3, RCC_AICarController, RCC_Camera,
// RCC_MobileButtons): no driving physics; the host's `move` command stands in for steering.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
    // In km/h, worked out each frame from the car's own movement.
    public float speed;
    Vector3 lastPosition;

    void OnEnable() => lastPosition = transform.position;

    void Update()
    {
        if (Time.deltaTime > 0)
            speed = (transform.position - lastPosition).magnitude / Time.deltaTime * 3.6f;
        lastPosition = transform.position;
    }
}

public class RCC_AICarController : MonoBehaviour { }

public class RCC_Camera : MonoBehaviour
{
    GameObject playerCar;

    public void SetPlayerCar(GameObject car) => playerCar = car;

    // Follows behind and above the car, looking at it.
    void LateUpdate()
    {
        if (!playerCar)
            return;
        transform.position = playerCar.transform.position + playerCar.transform.rotation * new Vector3(0, 3, -8);
        transform.LookAt(playerCar.transform);
    }
}

public class RCC_MobileButtons : MonoBehaviour
{
    public static RCC_MobileButtons RCC_MobileButtonsInstance;
    // The car that the on-screen pedals drive.
    public RCC_CarControllerV3 carController;

    void Awake() => RCC_MobileButtonsInstance = this;

    public void AssignRcc(RCC_CarControllerV3 car) => carController = car;
}

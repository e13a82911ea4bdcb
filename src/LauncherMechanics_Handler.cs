using UnityEngine;

/// <summary>
/// Fires one rocket per press: its blast, which carries RocketDamage_AreaHandler, appears at the
/// launcher's aim point, its first child.
/// </summary>
public class LauncherMechanics_Handler : MonoBehaviour
{
    public GameObject _rocketBlast;

    public void rocketLauncher_Clicked()
    {
        Instantiate(_rocketBlast, transform.GetChild(0).position, Quaternion.identity);
    }
}

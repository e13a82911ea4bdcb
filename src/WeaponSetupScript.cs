using UnityEngine;

/// <summary>
/// On the object tagged gun: hands the fire button's state to the minigun.
/// </summary>
public class WeaponSetupScript : MonoBehaviour
{
    public MiniGun_FireScript_Handler _miniGun;

    public void FireButtonState(bool down)
    {
        _miniGun.FireBullet(down);
    }
}

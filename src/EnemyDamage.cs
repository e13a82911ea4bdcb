using UnityEngine;

/// <summary>
/// On enemy cars: while enabled, ramming the player car damages it. Collision messages also
/// reach disabled scripts, hence the check.
/// </summary>
public class EnemyDamage : MonoBehaviour
{
    public float _damage = 10f;

    void OnCollisionEnter(Collision collision)
    {
        if (enabled && collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<HealthScript>().Damage(_damage);
        }
    }
}

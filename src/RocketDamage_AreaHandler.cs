/*
 * Deals 50 damage to each Enemy-tagged collider entering this trigger area, and destroys the area
 * two seconds after it is enabled.
 */
using UnityEngine;
using System.Collections;

public class RocketDamage_AreaHandler : MonoBehaviour {

	void OnEnable () {
        StartCoroutine(delayedDestroy());
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.CompareTag("Enemy"))
        {
            col.transform.GetComponent<HealthScript>().Damage(50);
        }
    }

    IEnumerator delayedDestroy()
    {
        yield return new WaitForSeconds(2);
        Object.Destroy(gameObject);   
    }
}

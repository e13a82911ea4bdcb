/*
 * Runs a minigun's firing effects and hit damage. Callers switch firing on and off through
 * FireBullet, and LateUpdate reads the gunStartFiring flag every frame to spin the barrel, enable
 * tracer emission, show the rotator's first child mesh and loop the firing sound, or to turn all
 * of these off. Each FireBullet(true) call also line-casts from this object to its first child
 * and, on hitting an object tagged Enemy, deals 3 damage through startFiring.
 */
using UnityEngine;

public class MiniGun_FireScript_Handler : MonoBehaviour{

    RaycastHit hit;
    public GameObject miniGun_FrontSideRotator;
    public GameObject bulletTracer;
    public float customFire_delay;
    public float barrelRotationSpeed;
    /// <summary>
    /// Set only in LateUpdate, so after a stop, stopping stays true until the next LateUpdate and a
    /// FireBullet(true) before then deals no damage.
    /// </summary>
    public bool firing;
    public bool stopping;
    public AudioClip miniGunFiring;
    ParticleSystem pst;
    public bool gunStartFiring;

    void Start()
    {
        pst = bulletTracer.GetComponent<ParticleSystem>();
    }

	void LateUpdate () {
        // Draws, in the editor's Scene view, the same segment the hit line-cast uses.
        Debug.DrawLine(transform.position, transform.GetChild(0).position, Color.red);

        if (gunStartFiring)
        {
            print("inside late update");
            fireBarrel_Rotation();
            firing = true;
            stopping = false;
            var em = pst.emission;
            em.enabled = true;
            playSounds(miniGunFiring);
            miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
        }
        else if (!gunStartFiring)
        {
           
            firing = false;
            stopping = true;
            if (GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Stop();
            }
            miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            var em = pst.emission;
            em.enabled = false;
            // The clip is cleared so playSounds assigns the firing clip again when firing resumes.
            GetComponent<AudioSource>().clip = null;
        }
    
    }


    public void FireBullet(bool par)
    {
        if (par)
        { gunStartFiring = true; }
        else
        {
            gunStartFiring = false;
        }


        // Damage is only checked when FireBullet is called to fire, not every frame, so the damage
        // rate follows how often the caller fires.
        if (par && Physics.Linecast(transform.position, transform.GetChild(0).position, out hit))
        {
            if (hit.transform.CompareTag("Enemy"))
            {
                startFiring(hit.transform.gameObject);
            }
        }
    }

    public void startFiring(GameObject enemyObject)
    {
        if (!stopping)
        {
            // Needs a HealthScript on every Enemy-tagged object it hits.
            enemyObject.GetComponent<HealthScript>().Damage(3);
        }
       
    }



    void playSounds(AudioClip clip)
    {
        // Starts the clip only when the source is idle, so calling it every frame doesn't restart
        // the sound.
        if (!GetComponent<AudioSource>().isPlaying )
        {
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().Play();
        }  
    }

    void fireBarrel_Rotation()
    {
        // Spins the barrel about its own z axis only, whatever its current orientation.
        miniGun_FrontSideRotator.transform.Rotate(0, 0, Time.deltaTime * barrelRotationSpeed);
    }


}

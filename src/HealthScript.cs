using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Health for both player and enemy vehicles. The object's tag selects the branch in Damage.
/// </summary>
public class HealthScript : MonoBehaviour
{
    //Starting health for Player and Enemy vehicles
    public float[] _playerhealthPerLevel;
	public float startingHealth;
    //Var to store the current health
    public float currentHealth;
   
    //Objects that are destroyed after health becomes zero
    public GameObject destroyedObjects;
    //Objects that are previously on the Vehicle
    public GameObject NotDestroyedObjects;
    //Bar to show remaining health
    public GameObject HealthBar;
    //Smoke particles to indicate low health
    public GameObject SmokeParticle;
    //Reference to Vehicle Wheels
    public GameObject Wheel;
    //Reference to GamePlayHud to update Health
    GamePlayHud Menu;
    //Reference to BackMirror
    public GameObject BackCameraObject;
    //Checking whether backcamera is on or not
    bool isBackCameraOn = false;
    //Scale variable to use it for Scaling Size of Healthbar
    Vector3 barScale;
    bool tutorial;
    public GameObject Arrow1;
    void Start()
    {
        // Per-level health uses Selected_Level - 1, so level 1 reads entry 0. This overwrites any
        // inspector value of startingHealth.
        startingHealth = _playerhealthPerLevel[Constant.Selected_Level -1];
		currentHealth = _playerhealthPerLevel[Constant.Selected_Level -1];
        // Menu is found only in the gameplay scene and stays null elsewhere, so Menu calls are
        // valid only there.
        if (SceneManager.GetActiveScene().name.Equals(Constant.GameplayScreen))
        {
            Menu = FindObjectOfType<GamePlayHud>();
        }
    }

    /// <summary>
    /// Function use to decrease the health when bullets hit any vehicle
    /// </summary>
    /// <param name="damage">Amount of Damage</param>
    public void Damage(float damage)
    {
        Debug.Log("Damage....");
        //Substracting the damage in CurrentHealth
        currentHealth -= damage;
		//If Enemy run this code
		if(gameObject.tag == "Enemy")
        {
            
            // In the tutorial with three enemies left, any hit destroys the enemy at once.
            if(tutorial && Constant.EnemyTaskLevelBase ==3)
            {
                currentHealth = -1;
                Arrow1.SetActive(false);
            }
            //Reassigning Healthbar size
            barScale = HealthBar.transform.localScale;
            // The bar's z scale is the remaining fraction, for example 30 of 120 health gives
            // 0.25.
            barScale.z = currentHealth / startingHealth;
            HealthBar.transform.localScale = barScale;

            // Disabling this component below makes the enabled check fail on later hits, so each
            // kill is counted once.
            if (currentHealth < 0 && this.gameObject.GetComponent<HealthScript>().enabled)
            {
                //Substracting Enemy Left for Level Completion
                Constant.EnemyTaskLevelBase--;
                //Updating Score in HUD
                Menu.UpdateScore(1);
                //Hiding Health Bar after enemy damage to zero
                HealthBar.SetActive(false);
                //Disabling Vehicle Controls
                this.gameObject.GetComponent<RCC_CarControllerV3>().enabled = false;
                this.gameObject.GetComponent<RCC_AICarController>().enabled = false;
                this.gameObject.GetComponent<EnemyDamage>().enabled = false;
                this.gameObject.GetComponent<HealthScript>().enabled = false;
                //Hiding Wheel
                Wheel.SetActive(false);
                //Start Enemy Hiding Coroutine
                StartCoroutine(HideCar());
            }
            //Showing SmokeParticles on Vehicle when Damage above 50 %
            else if (currentHealth / startingHealth <= .5f)
            {
                SmokeParticle.SetActive(true);
            }
        }

        if (gameObject.tag == "Player")
        {
            if (Application.loadedLevelName == Constant.GameplayScreen)
            {
                Menu.UpdateHeealth(currentHealth / startingHealth);
            }
            // Only health below zero destroys the car. Exactly zero still counts as alive. Disabling
            // this component below makes the enabled check fail on later hits, until a revive.
            if (currentHealth < 0 && enabled)
            {
                enabled = false;
                if (Application.loadedLevelName == Constant.GameplayScreen)
                {
					Constant.reasonOfLevelFail = 0;
                    Menu.ShowFailedDialog();
                }
                StartCoroutine(HideCar());

            }
        }
    }

    IEnumerator SlowTimescale()
    {
        Time.timeScale = 0.5f;
        yield return new WaitForSeconds(2);
        Time.timeScale = 1;
    }

    IEnumerator HideCar()
    {
        // A kill gets 2 s of half-speed time. Health is then pinned at 0 so later checks see it as
        // destroyed.
        if (currentHealth < 0)
        {
            StartCoroutine(SlowTimescale());
            currentHealth = 0;
            yield return new WaitForSeconds(0.3f);
        }
        yield return new WaitForSeconds(3f);
        // Enemies are removed about 3.3 s after a kill. The player object is destroyed only on the
        // home screen.
        if (Application.loadedLevelName == Constant.HomeScreen || gameObject.CompareTag("Enemy"))
        {
			Destroy (gameObject);
			Resources.UnloadUnusedAssets ();
        }
    }

	public void OnBackCamera()
	{
		if (!isBackCameraOn) {
				BackCameraObject.SetActive (true);
				isBackCameraOn = true;
			}
		else 
		{
			BackCameraObject.SetActive (false);
			isBackCameraOn = false;
		}
      
	}

    public void reSpawnPlayerCar()
    {
        // health ++.
        currentHealth = startingHealth/2;
        enabled = true;
        Menu.UpdateHeealth(currentHealth / startingHealth);
        SmokeParticle.SetActive(false);

        //RepostionObject and Health.
        transform.rotation = Quaternion.identity;
        transform.position = new Vector3( transform.position.x, transform.position.y + 3f, transform.position.z);

    }
    /// <summary>
    /// Update health when player kills him.
    /// </summary>
    public void UpdateHealth()
    {
        // Adds 30% of current health, capped at startingHealth. For example 60 of 100 becomes 78,
        // and 80 becomes 100.
        currentHealth += currentHealth * 0.3f;
		if (currentHealth >= startingHealth) {
			currentHealth = startingHealth;
		}
        Menu.UpdateHeealth(currentHealth / startingHealth);

    }
}

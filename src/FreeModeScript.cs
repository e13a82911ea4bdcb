/*
 * Runs an endless wave loop on top of the enemy counter in Constant.EnemyTaskLevelBase, which
 * HealthScript lowers by one for each enemy it destroys. When the counter reaches zero, Update
 * loads the next wave's target and starts Showgarage. Showgarage waits 4 seconds, then swaps the
 * gameplay cameras and menu for a garage camera and car animation. HidegarageAnimation waits 10
 * more seconds and restores the previous view. It then spawns two new enemies and heals the
 * player. The index field links these steps: Update advances it, and both coroutines read the car
 * animation at index - 1.
 */
using UnityEngine;
using System.Collections;

public class FreeModeScript : MonoBehaviour
{
    public GameObject BackCamera;
    /// <summary>
    /// Counts down once per cleared wave. When a clear finds it at 1 or less, it is reset to 5 and
    /// no garage runs, so the next frame starts a wave as usual.
    /// </summary>
    public int EnemyWaves;
    /// <summary>
    /// Read at index 0 to 4, so it needs at least five entries.
    /// </summary>
    public int[] WaveTask;
    public GameObject[] EnemyCars;
    GameObject MainCamera;
    GameObject canvas;
    public GameObject GarageCamera;
    public GameObject[] CarAnimation;
    public Animation GarageCameraAnimation;
    public GameObject[] carsWave2;
    public GameObject[] carsWave3;

    GameObject SoundManager;
    bool isLevelComplete = false;
    bool isWave = false;
    int index = 0;
    /// <summary>
    /// Records whether the back camera was on when the garage opened, so the same view comes back
    /// afterwards.
    /// </summary>
    bool IsBackcamera = false;
    public Vector3[] EnemyCarPos;
    /// <summary>
    /// Cycles through EnemyCars 0 to 7 across waves. It wraps at 8, so EnemyCars needs eight
    /// entries.
    /// </summary>
    int EnemycarIndex = 0;
    GameObject PlayerCar; 

    void Start()
    {
        Constant.EnemyTaskLevelBase = WaveTask[index];
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        canvas = GameObject.FindGameObjectWithTag("Menu");
        SoundManager = GameObject.FindGameObjectWithTag("Sound");
        PlayerCar = GameObject.FindGameObjectWithTag("Player");
	}
	

	void Update()
    {
        if (Constant.EnemyTaskLevelBase <= 0 && !isLevelComplete)
        {
            if (EnemyWaves > 1)
            {
                // Index wraps before it is incremented, so it runs 1, 2, 3, 4, 1, 2 and so on.
                // CarAnimation[index - 1] therefore stays within 0 to 3.
                if(index == 4)
                    index = 0;
                EnemyWaves--;
                index++;
                // The new target is loaded right away, so the counter is above zero again during
                // the 14 seconds of garage delays and the wave cannot fire twice.
                Constant.EnemyTaskLevelBase = WaveTask[index];
                StartCoroutine(Showgarage());
            }
            else
                EnemyWaves = 5;
        }
	}

    IEnumerator Showgarage()
    {
        yield return new WaitForSeconds(4f);
        canvas.SetActive(false);
        if (BackCamera.activeSelf)
        {
            BackCamera.SetActive(false);
            IsBackcamera = true;
        }
        MainCamera.SetActive(false);
        GarageCamera.SetActive(true);
        CarAnimation[index - 1].SetActive(true);
        GarageCameraAnimation.Play();
        SoundManager.GetComponent<SoundManager>().PlaySound(44);
        StartCoroutine(HidegarageAnimation());       
    }
    IEnumerator HidegarageAnimation()
    {
        yield return new WaitForSeconds(10f);
        canvas.SetActive(true); 
        if(IsBackcamera)
        {
            BackCamera.SetActive(true);
            IsBackcamera = false;
        }
        MainCamera.SetActive(true);
        GarageCamera.SetActive(false);
        CarAnimation[index - 1].SetActive(false);
        GarageCameraAnimation.Stop();
        // Spawns exactly two enemies, at EnemyCarPos[0] and EnemyCarPos[1].
        for (int i = 0; i < 2; i++)
        {
            if (EnemycarIndex == 8)
                EnemycarIndex = 0;
           Instantiate(EnemyCars[EnemycarIndex], EnemyCarPos[i], Quaternion.identity);
            EnemycarIndex++;
        }
        // The heal adds 30% of current health, capped at starting health. For example, 40 of 100
        // becomes 52.
        PlayerCar.GetComponent<HealthScript>().UpdateHealth();
    }
}

/*
 * Drives the gameplay HUD from objective screen to level end. Awake publishes the instance as GPH,
 * sets the objective text for the current mode and opens the objective panel after 0.2 seconds,
 * with car controls hidden. CloseObjectiveDialog starts the GTimer with the per-level time and,
 * outside levels 1 and 2, creates the enemies. Levels 1 and 2 instead hide the gun and score with
 * player_count. The level ends through ShowLevelCompleteDialog or ShowFailedDialog, which GTimer
 * and HealthScript call. Each waits a few seconds, then shows its panel and stops music and the
 * player. Button handlers pick the next scene through Constant.CurrentScene and show
 * LoadingScreen. Rewarded videos are routed by WatchVideoNum.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using EvnotorTechUnity;

public class GamePlayHud : MonoBehaviour
{
    [HideInInspector]
    public GameObject CarControls;
    [HideInInspector]
    public GameObject Player;
    [HideInInspector]
    public static bool firing = false;
    [HideInInspector]
    public GameObject BulletsEmptyButton;
    [HideInInspector]
    public bool isTutorial;
    [HideInInspector]
    public bool bulletBoxVisible;
    [HideInInspector]
    public int bulletCounter = 0;


    public GameObject _enviorment;
    public EnemyModeHandler _LevelLoader;

    #region rate restart count
    /// <summary>
    /// Static, so it survives scene reloads. Restart wraps it back to 0 on every second press, and
    /// complete, fail and home also zero it, so it only holds 0 or 1.
    /// </summary>
    static int restartCount = 0;
    //STATIC
    #endregion

    public GameObject WatchVideoButton, WatchVideoToSkipButton;
    public GameObject BackMirrorButton, BackMirrorButtonTransparent;
    public GameObject HealthBar;
    public GameObject _alarmingHealth;
    public GameObject PauseDialog;
    public GameObject LevelComplete;
    public GameObject LevelFail;
    public GameObject LoadingScreen;
    public GameObject rateUs;
    public GameObject Objectivedialog;
    public GameObject TutorialObjectiveDialog;
    public GameObject[] GameplayMusic;
    public GameObject BulletFireButton;
    public GameObject bulletCount;
    public GameObject[] BulletBoxes;
    public GameObject Map;



    public AudioSource emptyFirBarrel;

    public Text Objective;
    public Text MissionCompleteText;
    public Text RewardText;
    SoundManager SoundManager;
    public Material DaySkyBox;
    public Material NightSkyBox;
    int SelectedLevel;
    /// <summary>
    /// Persisted in PlayerPrefs, so the count carries across sessions.
    /// </summary>
    int levelFailCounter;
    
    bool isCloseObjective = false;
    bool isClosePauseDialog = false;
    bool isBackMirror = false;
    
    public GTimer _gtimer;
	public Text _scorePointsText;
	public int scoreAchieved = 0;
	/// <summary>
	/// Indexed directly by Constant.Selected_Level, as are _timePerLevelGangster and
	/// _scorePerLevel. _levelCompleteReward is indexed by Selected_Level - 1.
	/// </summary>
	public float[] _timePerLevel;
    public float[] _timePerLevelGangster;
    public float[] _scorePerLevel;
	/// <summary>
	/// Indexed by Constant.reasonOfLevelFail. HealthScript sets 0 when the player car is destroyed,
	/// and GTimer sets 1 when time runs out.
	/// </summary>
	public GameObject[] _levelFailureReason;
	/// <summary>
	/// Indexed by Constant.currentPlayerMode, as are GameplayMusic and the two text arrays.
	/// </summary>
	public GameObject[] _gpMusic;
	public GameObject _policeSiren;
    public string[] _objectiveText;
    public string[] _missionCompleteText;
    public int[] _levelCompleteReward;

    /// <summary>
    /// Time.timeScale is a global setting that persists across scene loads. Pause and fail leave it
    /// near zero, so it is reset to 1 here.
    /// </summary>
    void Awake()
    {
        // GPH is set before anything else, so other scripts can reach the HUD from their Start.
        GPH = this;
        Time.timeScale = 1;
        Objective.text = _objectiveText[Constant.currentPlayerMode];
        StartCoroutine(ObjectiveShow());
        CarControls = this.gameObject.transform.GetChild(0).gameObject;
        levelFailCounter = PlayerPrefs.GetInt("LEVELFAILCOUNTER" , 0);
        SelectedLevel = Constant.Selected_Level;

		// set Score
		_scorePointsText.text = scoreAchieved.ToString() +" / "+ _scorePerLevel[Constant.Selected_Level] ;
    }

    public int player_count = 0;
    IEnumerator ObjectiveShow()
    {
        yield return new WaitForSeconds(0.2f);
        ShowObjective();
    }
    /// <summary>
    /// Firing Single Rocket on Player Action.
    /// </summary>
    public void FireRocketLauncher()
    {
        FindObjectOfType<LauncherMechanics_Handler>().rocketLauncher_Clicked();
    }
    public void FireEmptyBullets()
    {
        emptyFirBarrel.Play();
    }
    void CurrentWeather()
    {
        switch (Constant.Selected_Level)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Firing Mini Guns on Player Action.
    /// </summary>
    /// <param name="fire">Fire = true</param>
    public void FireBullets(bool fire)
    {
        shouldFire = fire;
    }

    IEnumerator AIStopFiring()
    {
        yield return new WaitForSeconds(5f);
        firing = false;
    }

    IEnumerator StopFiring(MiniGun_FireScript_Handler guns)
    {
        yield return new WaitForSeconds(0.25f);
        guns.FireBullet(false);
        StartCoroutine(AIStopFiring());
    }
    /// <summary>
    /// Each branch shows its own objective: levels 1 and 2 use the child-8 panel, and the tutorial
    /// switches to the night skybox and hides the bullet UI. Controls stay hidden until
    /// CloseObjectiveDialog.
    /// </summary>
    void ShowObjective()
    {
        if (Constant.Selected_Level == 1 || Constant.Selected_Level == 2)
        {
            gameObject.transform.GetChild(8).gameObject.SetActive(true);
        }
        else if (!isTutorial)
        {
            Objectivedialog.SetActive(true);
        }
        else
        {
            RenderSettings.skybox = NightSkyBox;
            FindObjectOfType<TutorialScript>().InitialObjective();
            bulletCount.SetActive(false);
            BulletFireButton.SetActive(false);
        }
        CarControls.SetActive(false);
    }
   
    /// <summary>
    /// SetTimer only resets the time and the fill, so setting TimerEnabled afterwards is what
    /// starts the countdown. Levels 1 and 2 skip enemy creation, sounds and banner hiding.
    /// </summary>
    public void CloseObjectiveDialog()
    {
        if (Constant.Selected_Level == 1 || Constant.Selected_Level == 2)
        {
            gameObject.transform.GetChild(8).gameObject.SetActive(false);
            CarControls.SetActive(true);
            if (Constant.currentPlayerMode == 0)
                _gtimer.SetTimer(_timePerLevel[Constant.Selected_Level]);
            else
                _gtimer.SetTimer(_timePerLevelGangster[Constant.Selected_Level]);
            
            CarControls.SetActive(true);
            _gtimer.TimerEnabled = true;
            Time.timeScale = 1f;
        }
        else
        {
            isCloseObjective = true;
            SoundManager.PlaySound((int)SoundManager.Sounds.pauseResume);
            SoundManager.PlaySound((int)SoundManager.Sounds.btnTap); ;
            CarControls.SetActive(true);
            Time.timeScale = 1;
            if (Constant.currentPlayerMode == 0)
                _gtimer.SetTimer(_timePerLevel[Constant.Selected_Level]);
            else
                _gtimer.SetTimer(_timePerLevelGangster[Constant.Selected_Level]);
            _gtimer.TimerEnabled = true;
            _LevelLoader.CreateEnemies();
            Objectivedialog.SetActive(false);
            if (isTutorial)
            {
                FindObjectOfType<TutorialScript>().HideObjectiveDialog();
                // In the tutorial, when one enemy is left, InstantiateLastVehicle lowers the
                // counter to zero 1.5 seconds later.
                if (Constant.EnemyTaskLevelBase == 1)
                {
                    StartCoroutine(InstantiateLastVehicle());
                }
            }

            EvnotorGSSUtills.hideBanner();
        }
    }

    IEnumerator InstantiateLastVehicle()
    {
        yield return new WaitForSeconds(1.5f);
        Constant.EnemyTaskLevelBase--;
    }
    // Function to start game playing music
    void Start()
    {
        PlayerPrefs.SetInt("ChartBoastPart", 1);
        SoundManager = FindObjectOfType<SoundManager>();
        Player = GameObject.FindGameObjectWithTag("Player");
        // FindGameObjectWithTag only finds active objects, so the gun must be active when the
        // scene starts.
        gun_object = GameObject.FindGameObjectWithTag("gun");

        if(Constant.Selected_Level == 1 || Constant.Selected_Level == 2)
        {
            gun_object.SetActive(false);
            fire_button.SetActive(false);
        }
        else
        {
            gun_object.SetActive(true);
            fire_button.SetActive(true);
        }

        if (isTutorial)
        {
            FindObjectOfType<TutorialScript>().SetCarPosition();
        }

        // Music plays when GetMusicStatus returns false and is stopped when it returns true.
        if (Constant.GetMusicStatus() == false)
            GameplayMusic[Constant.currentPlayerMode].GetComponent<AudioSource>().Play();
        else
            GameplayMusic[Constant.currentPlayerMode].GetComponent<AudioSource>().Stop();

        EvnotorGSSUtills.hideBanner();

    }

	void Update()
    {
        // For levels 1 and 2 the score text is rebuilt every frame from player_count. Other levels
        // change it only through UpdateScore.
        if (Constant.Selected_Level == 1 || Constant.Selected_Level == 2)
        {
            _scorePointsText.text = GPH.player_count.ToString() + "/" + _scorePerLevel[Constant.Selected_Level];
        }

        // The Escape key shows the exit ad.
        if (Input.GetKeyDown(KeyCode.Escape))
            EvnotorGSSUtills.showExitAd();
    }

    /// <summary>
    /// Expects a fraction of full health from HealthScript. The alarm shows below 0.2, for example
    /// at 15 of 100 (0.15). Image.fillAmount clamps to 0–1, so negative health reads as 0 and still
    /// triggers the alarm.
    /// </summary>
    public void UpdateHeealth(float health)
    {
        Debug.Log("UpdateHeealth....");
        HealthBar.gameObject.GetComponent<Image>().fillAmount = health;
        if (HealthBar.gameObject.GetComponent<Image>().fillAmount < 0.2f)
        {
            _alarmingHealth.SetActive(true);
        }
        else
        {
            _alarmingHealth.SetActive(false);
        }
    }
	/// <summary>
	/// HealthScript adds 1 per destroyed enemy. For example, 2 of 5 becomes "3/5".
	/// </summary>
	public void UpdateScore(int score)
	{
		scoreAchieved = scoreAchieved + score;
		_scorePointsText.text = scoreAchieved.ToString() +"/"+ _scorePerLevel[Constant.Selected_Level];
	}

    #region Dialog Functions
    //Function for show level complete dialog
    public void ShowLevelCompleteDialog()
    {
        StartCoroutine(ShowLevelComplete());
    }

    /// <summary>
    /// The panel waits 3 seconds so the last kill can play out. The player body is made kinematic
    /// so it stops moving.
    /// </summary>
    IEnumerator ShowLevelComplete()
    {
        yield return new WaitForSeconds(3f);
        restartCount = 0;
        GPH.player_count = 0;
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic = true;
        }
        Time.timeScale = 1f;

		if(Constant.currentPlayerMode == 0)
            EvnotorGSSUtills.logScreen("Police Mode :  Level " + Constant.Selected_Level + " Completed");
        else
            EvnotorGSSUtills.logScreen("Gangster Mode :  Level " + Constant.Selected_Level + " Completed");


		//add rewards
		PlayerPrefs.SetInt(Constant.PlayerCoins, PlayerPrefs.GetInt(Constant.PlayerCoins) + _levelCompleteReward[Constant.Selected_Level - 1]);
        EvnotorGSSUtills.showAd(2);

        SoundManager.PlaySound((int)SoundManager.Sounds.pauseResume);
        SoundManager.PlaySound((int)SoundManager.Sounds.levelComplete);
        Player.SetActive(false);

        rateCounter++;
        Map.SetActive(false);
		// Levels below 10 show child 0 of the complete panel. Level 10 and above show child 1 with
		// the mode's mission-complete text.
		if (Constant.Selected_Level < 10) {
			LevelComplete.transform.GetChild (0).gameObject.SetActive (true);
		} else {
			MissionCompleteText.text = _missionCompleteText[Constant.currentPlayerMode];
			LevelComplete.transform.GetChild (1).gameObject.SetActive (true);
		}
		RewardText.text = "REWARD  " + _levelCompleteReward[Constant.Selected_Level-1].ToString ();
        LevelComplete.SetActive(true);
        CarControls.SetActive(false);
        if (Constant.currentPlayerMode == 0)
        {
            // A level is unlocked only when the player beats the highest one reached, so replaying
            // an earlier level saves nothing.
            if (Constant.currentLevel == Constant.Selected_Level)
            {
                PlayerPrefs.SetInt(Constant.level, Constant.currentLevel + 1);
            }
        }
        else if (Constant.currentPlayerMode == 1)
        {
            if (Constant.currentLevelGangster == Constant.Selected_Level)
            {
                PlayerPrefs.SetInt(Constant.levelGangster, Constant.currentLevelGangster + 1);
            }
        }
		_gpMusic [Constant.currentPlayerMode].SetActive (false);
		_policeSiren.SetActive(false);
    }

    IEnumerator ShowRateUsDialog()
    {
        yield return new WaitForSeconds(5f);
        rateUs.SetActive(true);
        CarControls.SetActive(false);
    }
    /// <summary>
    /// Failed Dialog.
    /// </summary>
    public void ShowFailedDialog()
    {
        levelFailCounter++;
        PlayerPrefs.SetInt("LEVELFAILCOUNTER", levelFailCounter);

        if(levelFailCounter % 2 == 0)
            WatchVideoToSkipButton.GetComponent<Button>().interactable = true;
        else
            WatchVideoToSkipButton.GetComponent<Button>().interactable = false;

        StartCoroutine(ShowDialog());
    }

    IEnumerator ShowDialog()
    {
        yield return new WaitForSeconds(2f);
		Debug.Log ("3");
        // Time is nearly stopped instead of set to zero, after a 2-second delay.
        Time.timeScale = 0.0001f;

		if(Constant.currentPlayerMode == 0)
            EvnotorGSSUtills.logScreen("Police Mode :  Level " + Constant.Selected_Level + " Failed");
        else
            EvnotorGSSUtills.logScreen("Gangster Mode :  Level " + Constant.Selected_Level + " Failed");
        EvnotorGSSUtills.showAd(2);
        _levelFailureReason[Constant.reasonOfLevelFail].SetActive (true);
        LevelFail.SetActive(true);
        CarControls.SetActive(false);
        SoundManager.PlaySound((int)SoundManager.Sounds.pauseResume);
        SoundManager.PlaySound((int)SoundManager.Sounds.levelFailed);
        _gpMusic[Constant.currentPlayerMode].SetActive(false);
		_policeSiren.SetActive(false); 
        Player.SetActive(false);
        // Enemies are cached before they are hidden, because FindGameObjectsWithTag skips inactive
        // objects and the revive needs this list.
        enemy = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject obj in enemy)
        {
            obj.SetActive(false);
        }
        restartCount = 0;
        GPH.player_count = 0;
    }
    // The enemies the fail dialog hid, which a revive brings back.
    GameObject[] enemy;
    public void MoreGames()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap); ;
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Developer&hl=en");
    }

    #endregion

    #region OnClickEvents for Buttons
    static int rateCounter = 0;
    /// <summary>
    /// The next scene is chosen through Constant.CurrentScene before LoadingScreen is activated.
    /// The controls end up hidden.
    /// </summary>
    public void OnRestartPressed()
    {
        Time.timeScale = 1;
        restartCount++;
        GPH.player_count = 0;
        if (restartCount % 2 == 0)
        {
            restartCount = 0;
        }
        SoundManager.PlaySound((int)SoundManager.Sounds.menuMusic);
        SoundManager.PlaySound((int)SoundManager.Sounds.pauseResume);
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap); ;
        PauseDialog.SetActive(false);
        CarControls.SetActive(true);
        Constant.CurrentScene = Constant.GameplayScreen;
        Loading.tutorialFinished = true;
        LoadingScreen.SetActive(true);
        CarControls.SetActive(false);
    }
    public void Skybox()
    {
        RenderSettings.ambientLight = new Color(49 / 255f, 49 / 255f, 49 / 255f);
    }
    public void OnHomePressed()
    {
        restartCount = 0;
        GPH.player_count = 0;
        SoundManager.PlaySound((int)SoundManager.Sounds.pauseResume);
        SoundManager.PlaySound((int)SoundManager.Sounds.menuMusic);
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap); ;
        Time.timeScale = 1;
        PauseDialog.SetActive(false);
        CarControls.SetActive(true);

        EvnotorGSSUtills.showAd(1);

        Constant.CurrentScene = Constant.HomeScreen;
        Loading.tutorialFinished = true;
        LoadingScreen.SetActive(true);
        CarControls.SetActive(false);
    }
    /// <summary>
    /// Next returns to the home screen with Constant.Isnext set, rather than loading gameplay
    /// directly.
    /// </summary>
    public void OnNextPressed()
    {
        Time.timeScale = 1;
        GPH.player_count = 0;
        SoundManager.PlaySound((int)SoundManager.Sounds.pauseResume);
        SoundManager.PlaySound((int)SoundManager.Sounds.menuMusic);
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap); ;
        Constant.Isnext = true;
        Constant.CurrentScene = Constant.HomeScreen;
        Loading.tutorialFinished = true;
        LoadingScreen.SetActive(true);
        CarControls.SetActive(false);
    }
    public void OnPausePressed()
    {
		print ("pause");
        SoundManager.PlaySound((int)SoundManager.Sounds.pauseResume);
        SoundManager.PlaySound((int)SoundManager.Sounds.menuMusic);
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap); ;
		Debug.Log ("4");
        Time.timeScale = 0.0001f;
        PauseDialog.SetActive(true);
        CarControls.SetActive(false);
        EvnotorGSSUtills.showAd(3);
    }
    /// <summary>
    /// Also re-shows the map, which ShowLevelComplete hides.
    /// </summary>
    public void OnResumePressed()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.pauseResume);
        SoundManager.PlaySound((int)SoundManager.Sounds.menuMusic);
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap); 
        Map.SetActive(true);
        CarControls.SetActive(true);
        Time.timeScale = 1;
        PauseDialog.SetActive(false);
        EvnotorGSSUtills.hideBanner();
    }

    /// <summary>
    /// Toggles the car's back camera through HealthScript. isBackMirror swaps the two buttons, and
    /// it stays in step with the camera as long as both start off.
    /// </summary>
    public void OnBackCameraPressed()
    {
        if (Player)
        {
            Player.GetComponent<HealthScript>().OnBackCamera();
            if (!isBackMirror)
            {
                BackMirrorButton.SetActive(false);
                BackMirrorButtonTransparent.SetActive(true);
                isBackMirror = true;
            }
            else
            {
                BackMirrorButton.SetActive(true);
                BackMirrorButtonTransparent.SetActive(false);
                isBackMirror = false;
            }
        }
    }
    public void RateUs()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.pauseResume);
        SoundManager.PlaySound((int)SoundManager.Sounds.menuMusic);
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap); ;
        CarControls.SetActive(true);
        rateUs.SetActive(false);
        // Both rate choices mark the prompt as handled.
        Constant.SetRateUsStatus(true);
        EvnotorGSSUtills.openRateApp();
    }
    public void RateUsLater()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.pauseResume);
        SoundManager.PlaySound((int)SoundManager.Sounds.menuMusic);
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap); ;
        CarControls.SetActive(true);
        rateUs.SetActive(false);
        Constant.SetRateUsStatus(true);
    }
    #endregion

    private void showAdsOnSomeEvent(int adID)
    {
        EvnotorGSSUtills.showAd(adID);
    }

    /// <summary>
    /// Subscribed here and removed in OnDisable, so a disabled or destroyed HUD is not called when
    /// a video completes.
    /// </summary>
    private void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += RewardTheUser;
        
    }
    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardTheUser;
        
    }

    public GameObject gun_object;
    public GameObject fire_button;
    /// <summary>
    /// Points to the HUD whose Awake ran last.
    /// </summary>
    public static GamePlayHud GPH;
    //RewardedVideo ...

    int WatchVideoNum = 0;
    /// <summary>
    /// The number is stored before the video opens, so the completion handler acts on the most
    /// recent click.
    /// </summary>
    public void WatchVideoClicked(int number)
    {

        WatchVideoNum = number;
        ConsoliGSSUtills.showRewardedVideo();
    }

    /// <summary>
    /// WatchVideoNum comes from WatchVideoClicked. Case 0 unlocks the mode's next level, and case 1
    /// revives the player car and hides the fail dialog.
    /// </summary>
    private void RewardTheUser()
    {

        // Numbers other than 0 and 1 do nothing.
        switch (WatchVideoNum)
        {
            case 0:
                //SelectGameMode
                if (Constant.currentPlayerMode == 0 && Constant.currentLevel == SelectedLevel)
                {
                    PlayerPrefs.SetInt(Constant.level, Constant.currentLevel + 1);
                }
                else if (Constant.currentPlayerMode == 1 && Constant.currentLevelGangster == SelectedLevel)
                {
                    PlayerPrefs.SetInt(Constant.levelGangster, Constant.currentLevelGangster + 1);
                }
                break;
            case 1:
                //LevelFail
                // The fail dialog froze time and hid the car and the enemies.
                Time.timeScale = 1;
                // Reactivates the player and the enemies hidden by ShowDialog before
                // reSpawnPlayerCar. That call gives the car half its starting health, re-enables
                // damage and lifts the car 3 units.
                Player.SetActive(true);
                foreach (GameObject obj in enemy)
                    obj.SetActive(true);
                Player.GetComponent<HealthScript>().reSpawnPlayerCar();
                StartCoroutine(hideLevelfailDialog());
                break;
        }
    }

    /// <summary>
    /// The dialog and the failure reason close 1 second after the revive, and only then do the
    /// controls return.
    /// </summary>
    IEnumerator hideLevelfailDialog() {
        yield return new WaitForSeconds(1f);
        LevelFail.SetActive(false);
        _levelFailureReason[Constant.reasonOfLevelFail].SetActive(false);
        CarControls.SetActive(true);
    }


    public GameObject map;
    bool shouldFire;
    int counter = 0;
}

/*
 * Drives the main menu as screens switched with SetActive and tracked on the shared
 * BackStack.stack. Play stacks the mode screen, a mode button stacks that mode's car selection and
 * shows its garage, and choosing a car stacks the episode (level) screen, while OnBackPressed pops
 * and reopens whatever lies below. Coins and progress live in PlayerPrefs, with the level key
 * picked through LevelKey from Constant.currentPlayerMode, which most methods branch on. Car
 * browsing keeps localCarIndex and currentGraggecar in step, moving the shown car to GraggePos and
 * the previous one to AwayPos. Rewarded videos, purchases and the LevelUnlock delegate feed back
 * into coins and level locks, and loadGameplayScene leaves the menu by activating LoadingScreen.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;
using ConsoliDLL.Model;
using UnityEngine.Purchasing;

public class MainMenuScript : MonoBehaviour, IGSSInAppPurchases
{
    
	public GameObject ModeSelectionScreen;
    public GameObject CarSelectionScreenPolice;
    /// <summary>
    /// CurrentGarage, CarSelectionScreen and Episode are indexed by Constant.currentPlayerMode, so
    /// each needs entries for modes 0 and 1.
    /// </summary>
    public GameObject[] CurrentGarage;
    public GameObject[] CarSelectionScreen;
    public GameObject LoadingScreen;
    public GameObject graggeCamera;
    public GameObject NotEnoughCoins;
    public GameObject unlockAllLevels;
    public GameObject unlockAllLevelsNext;
    public GameObject UnlockAllVehicles;

    public GameObject SelectVehicleButton;
    public GameObject[] Episode;
    public GameObject play;
    public GameObject rateUs;
    public GameObject backButton;
    public GameObject MenuMusic;

	public GameObject RemoveAds;
	public GameObject SoundON;
	public GameObject SoundOff;
	public GameObject MusicON;
	public GameObject MusicOFF;
	public GameObject Setting;
    public GameObject UnlockPrice;
    public GameObject nextButton;
    public GameObject PreButton;
    public GameObject PageObj;
    public GameObject PrePageButton;
    public GameObject NextPageButton;
    public GameObject AboutDialog;
    public GameObject WatchVideoToPlayBonusLevel;
    public GameObject CoinPackDialog;
    public Text PlayerCoins;
    public Text CarPrice;
    /// <summary>
    /// The car currently standing at GraggePos; carSHowWithPosition sets it when a mode is chosen,
    /// and the browse methods need it set before they move it away.
    /// </summary>
    GameObject currentGraggecar;
    public GameObject[] GraggeCars;
    public GameObject[] GraggeCarsGangster;
    public Vector3 AwayPos;
    public Vector3 GraggePos;
    /// <summary>
    /// Lock objects for mode 0 levels; allLevelLocksNext holds those of mode 1.
    /// </summary>
    public GameObject[] allLevelLocks;
    public GameObject[] allLevelLocksNext;
    private SoundManager SoundManager;
    public bool isWatchVideoAd;
    public bool RestrictAd;
    /// <summary>
    /// Static, so it keeps counting across menu reloads within one run; Awake increments it before
    /// Start tests its parity, giving 1 on the first visit.
    /// </summary>
    static int rateCounter = 0;
    /// <summary>
    /// Index of the active child of PageObj.
    /// </summary>
    int pageVisible;
    static bool vehiclesUnlocked;


    /// <summary>
    /// WaitForSeconds uses scaled time, so the dialog waits one second of game time.
    /// </summary>
    IEnumerator ShowRateDialog()
    {

        yield return new WaitForSeconds(1f);
        rateUs.SetActive(true);
    }

    private void Awake()
    {
        rateCounter = rateCounter + 1;
        // LevelUnlock is an instance delegate, so each menu instance subscribes once here;
        // UnlockNextLevel invokes it.
        LevelUnlock += UnlockNextLevelOfMode;
      
        // Loads only the active mode's saved level, 1 when nothing is saved yet.
        if (Constant.currentPlayerMode == 0)
        {
            Constant.currentLevel = PlayerPrefs.GetInt(Constant.level, 1);
        }
        else
            Constant.currentLevelGangster = PlayerPrefs.GetInt(Constant.levelGangster, 1);

        if (Constant.currentPlayerMode == 0)
        {
            unlockAllLevels.SetActive(Constant.currentLevel < 10);
        }
        else
        {
            unlockAllLevelsNext.SetActive(Constant.currentLevelGangster < 10);
        }
        // Follows Constant.currentLevel whatever the current mode.
        WatchVideoToPlayBonusLevel.SetActive(Constant.currentLevel < 10);

    }

    public void ToggleCoinsPackDialog()
    {
        CoinPackDialog.SetActive(!CoinPackDialog.activeInHierarchy);
        // Reads the dialog's state after the toggle, so the back button hides while the coin pack
        // dialog is open and returns when it closes.
        backButton.SetActive(!CoinPackDialog.activeInHierarchy);
    }

    public void EnableRewardedVideo()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += RewardTheUser;
    }

    public void DisableRewardedVideo()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardTheUser;
    }

    public void MoreApps()
    {
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }

    void OnEnable()
    {
        // Paired with OnDisable, the reward handler is attached only while this menu is enabled
        // and never twice at once.
        EnableRewardedVideo();
    }

    void OnDisable()
    {
        DisableRewardedVideo();
    }

    /// <summary>
    /// Which button asked for the last rewarded video; RewardTheUser reads it when the completion
    /// event fires, so a newer click replaces an older one.
    /// </summary>
    int watchVideoNum;
    public void WatchVideoClicked(int number)
    {
        watchVideoNum = number;

        ConsoliGSSUtills.showRewardedVideo();
    }

    void RewardTheUser()
    {
        // Values other than 0 and 1 grant nothing.
        switch (watchVideoNum)
        {
            case 0:
                // Adds 300 coins; with no saved coins it counts from 1000, so the first reward
                // stores 1300.
                PlayerPrefs.SetInt(Constant.PlayerCoins, PlayerPrefs.GetInt(Constant.PlayerCoins, 1000) + 300);
                UpdateCoins();
                break;
            case 1:
                // Random.Range with integers excludes the upper bound, so the bonus level is above
                // the mode's saved level and at most 10; level 10 itself once it is open.
                int level = UnityEngine.Random.Range(Mathf.Min(PlayerPrefs.GetInt(LevelKey, 1) + 1, 10), 11);
                // Saved and mirrored in Constant the same way OnLevelButtonPressed does it.
                PlayerPrefs.SetInt("SELECTED_LEVEL", level);
                Constant.Selected_Level = level;

                loadGameplayScene();
                break;
        }
    }

    public void PreviousPage()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        // No bounds check here; PrePageButton, hidden by this method and by Update on page 0,
        // keeps the index from going below 0.
        PageObj.transform.GetChild(pageVisible).gameObject.SetActive(false);
        pageVisible--;
        PageObj.transform.GetChild(pageVisible).gameObject.SetActive(true);
        PrePageButton.SetActive(pageVisible == 0 ? false : true);
        NextPageButton.SetActive(pageVisible == 5 ? false : true);
    }

    public void NextPage()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);

        PageObj.transform.GetChild(pageVisible).gameObject.SetActive(false);
        pageVisible++;
        PageObj.transform.GetChild(pageVisible).gameObject.SetActive(true);
        PrePageButton.SetActive(pageVisible == 0 ? false : true);
        // NextPage hides its button on index 3, the last page it can reach.
        NextPageButton.SetActive(pageVisible == 3 ? false : true);

    }

    public void AboutClicked()
    {
        AboutDialog.SetActive(true);
    }

    public void CloseAboutClicked()
    {
        AboutDialog.SetActive(false);
    }

    /// <summary>
    /// Mode 0 cars sit from index 0 of VehicleManager.vehicleArray and mode 1 cars from index 5, so
    /// id 2 in mode 1 reads entry 7; isLoacked equal to 1 counts as locked and shows the price.
    /// </summary>
    public void ShowDownHud(int id)
    {
        if (Constant.currentPlayerMode == 0)
        {
            if (VehicleManager.vehicleArray[id].isLoacked == 1)
            {
                UnlockPrice.SetActive(true);
                CarPrice.text = VehicleManager.vehicleArray[id].Price.ToString();
            }
            else
            {
                UnlockPrice.SetActive(false);
            }
        }

        else
        {
            if (VehicleManager.vehicleArray[id + 5].isLoacked == 1)
            {
                UnlockPrice.SetActive(true);
                CarPrice.text = VehicleManager.vehicleArray[id + 5].Price.ToString();
            }
            else
            {
                UnlockPrice.SetActive(false);
            }


        }
        // The select button is usable exactly when the price panel is hidden, so a locked car
        // can't be picked.
        SelectVehicleButton.GetComponent<Button>().interactable = !UnlockPrice.activeInHierarchy;

    }
    public void onUnlockCarPressed()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        // Compares against the shown car's price, with the mode 1 offset of 5 that ShowDownHud
        // applies.
        if (VehicleManager.vehicleArray[Constant.currentPlayerMode * 5 + localCarIndex].Price <= PlayerPrefs.GetInt(Constant.PlayerCoins))
        {
            OnUnloackCarDialogPressed();
        }
        else
        {
            // Shows the not-enough-coins notice for two seconds; coins and locks stay as they
            // were.
            StartCoroutine(NotEnoughcoinsCOROUTINE());
        }
    }

    /// <summary>
    /// Makes no coin check of its own; onUnlockCarPressed calls it only once the price is
    /// affordable.
    /// </summary>
    public void OnUnloackCarDialogPressed()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        SoundManager.PlaySound(43);

        // Unlocks first and refreshes the HUD, which hides the price and enables the select
        // button, then takes the same price onUnlockCarPressed checked from the saved coins.
        VehicleManager.Unlockcar(0, localCarIndex);
        ShowDownHud(localCarIndex);
        PlayerPrefs.SetInt(Constant.PlayerCoins, PlayerPrefs.GetInt(Constant.PlayerCoins) - VehicleManager.vehicleArray[Constant.currentPlayerMode * 5 + localCarIndex].Price);
        UpdateCoins();
    }

    /// <summary>
    /// Index of the shown car in the current mode's garage array; ShowDownHud offsets it by 5 in
    /// mode 1 and OnNextPressed saves it as VehicleSelected.
    /// </summary>
    int localCarIndex;
    public void NextCarshowPressed(int Count)
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        PreButton.SetActive(true);
        if (Constant.currentPlayerMode == 0)
        {

            // Moves on only while the index is at most Length - 2: with 5 cars the last step goes
            // from 3 to 4, and at 4 the method returns.
            if (localCarIndex <= GraggeCars.Length - 2)
            {
            }
            else
            {

                return;
            }
        }
        else
        {

            if (localCarIndex <= GraggeCarsGangster.Length - 2)
            {
            }
            else
            {

                return;
            }

        }

        localCarIndex++;
        ShowDownHud(localCarIndex);
        // The old car must go to AwayPos before currentGraggecar is reassigned, or it would stay
        // on the stand beside the new one.
        currentGraggecar.transform.localPosition = AwayPos;

        if (Constant.currentPlayerMode == 0)
        {
            currentGraggecar = GraggeCars[localCarIndex];
        }
        else
        {
            currentGraggecar = GraggeCarsGangster[localCarIndex];
        }
        currentGraggecar.transform.localPosition = GraggePos;

        if (Constant.currentPlayerMode == 0)
        {
            // Hides the next button on the last car; PreviousCarshowPressed shows it again.
            if (localCarIndex >= GraggeCars.Length - 1)
            {
                nextButton.SetActive(false);
            }
        }
        else
        {
            if (localCarIndex >= GraggeCarsGangster.Length - 1)
            {
                nextButton.SetActive(false);
            }
        }
    }

    public void PreviousCarshowPressed(int Count)
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        // At index 0 nothing changes.
        if (localCarIndex > 0)
        {
            localCarIndex--;
        }
        else
        {
            return;
        }
        ShowDownHud(localCarIndex);

        currentGraggecar.transform.localPosition = AwayPos;
        if (Constant.currentPlayerMode == 0)
        {
            currentGraggecar = GraggeCars[localCarIndex];
        }
        else
        {
            currentGraggecar = GraggeCarsGangster[localCarIndex];
        }
        currentGraggecar.transform.localPosition = GraggePos;

        if (localCarIndex <= 0)
        {
            PreButton.SetActive(false);
        }
        nextButton.SetActive(true);
    }

    /// <summary>
    /// Places the car at localCarIndex on the stand without moving any other car away, and updates
    /// the price panel for it.
    /// </summary>
    public void carSHowWithPosition()
    {
        ShowDownHud(localCarIndex);
        if (Constant.currentPlayerMode == 0)
        {
            currentGraggecar = GraggeCars[localCarIndex];
        }
        else
        {
            currentGraggecar = GraggeCarsGangster[localCarIndex];
        }
        currentGraggecar.transform.localPosition = GraggePos;
    }

    void Start()
    {
        // The banner is requested on every menu start.
        ConsoliGSSUtills.showBanner();
        // The rate dialog comes on every second menu visit, as RateUsHandler does in gameplay.
        if (rateCounter % 2 == 0)
            StartCoroutine(ShowRateDialog());

        // Found here, so every method that plays a tap sound relies on Start having run.
        SoundManager = FindObjectOfType<SoundManager>();
        UpdateCoins();

        // A true music status means muted, as OnMusicPressed stores true when it stops the music.
        if (!Constant.GetMusicStatus())
            MenuMusic.GetComponent<AudioSource>().Play();
        else
            MenuMusic.GetComponent<AudioSource>().Stop();

        // play is pushed in both branches so the back stack starts with it; when Isnext is set,
        // Play then stacks the mode screen on top and opens it.
        if (Constant.Isnext)
        {
            BackStack.stack.Push(play);
            Play();
        }
        else
            BackStack.stack.Push(play);

        if (Constant.currentPlayerMode == 0)
        {
            // Replaces the level from Awake only when the saved value is above 1.
            if (PlayerPrefs.GetInt(Constant.level) > 1)
            {
                Constant.currentLevel = PlayerPrefs.GetInt(Constant.level);
            }

        }
        else
        {
            if (PlayerPrefs.GetInt(Constant.levelGangster) > 1)
            {
                Constant.currentLevelGangster = PlayerPrefs.GetInt(Constant.levelGangster);
                Debug.Log("Balue set....VEhshi,.,," + Constant.currentLevelGangster);
            }


        }

        // Hides the remove-ads button once the saved flag is 1.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 1)
        {
            RemoveAds.SetActive(false);
        }

    }

    /// <summary>
    /// Shows the saved coins, 0 when none are saved, and writes the parsed value back, so a missing
    /// key becomes a stored 0.
    /// </summary>
    void UpdateCoins()
    {
        PlayerCoins.text = PlayerPrefs.GetInt(Constant.PlayerCoins, 0).ToString();
        PlayerPrefs.SetInt(Constant.PlayerCoins, int.Parse(PlayerCoins.text));
    }

    void showAds()
    {
        ConsoliGSSUtills.showBanner();
    }
    void Update()
    {
        // On Android the back key arrives as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ConsoliGSSUtills.showExitAd();
        }


        // Set every frame so the previous-car and previous-page buttons hide at index 0, whatever
        // path changed the index.
        PreButton.SetActive(localCarIndex == 0 ? false : true);
        PrePageButton.SetActive(pageVisible == 0 ? false : true);

        // Hard-coded child path: while the ninth child of the first child is active, the mode is
        // forced to 0 and all garages and the Back button are hidden every frame.
        if (transform.GetChild(0).GetChild(8).gameObject.activeInHierarchy)
        {
            Constant.currentPlayerMode = 0;
            CarSelectionScreen[Constant.currentPlayerMode].SetActive(false);
            CurrentGarage[Constant.currentPlayerMode].SetActive(false);
            CurrentGarage[0].SetActive(false);
            CurrentGarage[1].SetActive(false);

            graggeCamera.SetActive(false);
            backButton.SetActive(false);

        }
    }

    /// <summary>
    /// Hides play and the garage and stacks the mode screen, so OnBackPressed returns to play.
    /// </summary>
    public void Play()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        BackStack.stack.Push(ModeSelectionScreen);
        play.SetActive(false);
        CurrentGarage[Constant.currentPlayerMode].SetActive(false);
        ModeSelectionScreen.SetActive(true);
    }

    /// <summary>
    /// Hides the other mode's garage, saves the browsed car, then stacks and opens this mode's
    /// episode screen with locks hidden on its open levels.
    /// </summary>
    public void OnNextPressed()
    {
        if (Constant.currentPlayerMode == 0)
        {
            CurrentGarage[1].SetActive(false);
        }
        else
        {
            CurrentGarage[0].SetActive(false);
        }
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);

        PlayerPrefs.SetInt("VehicleSelected", localCarIndex);

        BackStack.stack.Push(Episode[Constant.currentPlayerMode]);
        CarSelectionScreen[Constant.currentPlayerMode].SetActive(false);
        CurrentGarage[Constant.currentPlayerMode].SetActive(false);
        Episode[Constant.currentPlayerMode].SetActive(true);
        HideOpenLevelLocks();
    }

    // The PlayerPrefs key of the current mode's highest open level.
    string LevelKey
    {
        get { return Constant.currentPlayerMode == 0 ? Constant.level : Constant.levelGangster; }
    }

    /// <summary>
    /// Hides the locks of the current mode's open levels: lock i belongs to level i + 1.
    /// </summary>
    void HideOpenLevelLocks()
    {
        GameObject[] locks = Constant.currentPlayerMode == 0 ? allLevelLocks : allLevelLocksNext;
        for (int i = 0; i < PlayerPrefs.GetInt(LevelKey, 1) && i < locks.Length; i++)
        {
            locks[i].SetActive(false);
        }
    }

    public void OnLevelButtonPressed(int selectedLevel)
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        // A level above the mode's saved level is still locked.
        if (selectedLevel > PlayerPrefs.GetInt(LevelKey, 1))
        {
            return;
        }
        PlayerPrefs.SetInt("SELECTED_LEVEL", selectedLevel);
        Constant.Selected_Level = selectedLevel;

        loadGameplayScene();
    }

    public void loadGameplayScene()
    {
        // Empties the back stack, resets Isnext and the level coins, and sets the target scene
        // before LoadingScreen is shown.
        BackStack.stack.Clear();
        Constant.Isnext = false;
        Constant.LevelBaseCoins = 0;
        Constant.CurrentScene = Constant.GameplayScreen;
        Loading.tutorialFinished = true;
        LoadingScreen.SetActive(true);
    }
   

    /// <summary>
    /// Pops and hides the top screen and shows the one below; needs at least two entries, since
    /// Stack.Peek throws on an empty stack.
    /// </summary>
    public void OnBackPressed()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        if (Constant.Isnext)
        {
            Constant.Isnext = false;
        }
        GameObject closedScreen = BackStack.stack.Pop();
        closedScreen.SetActive(false);

        // Leaving an episode screen reopens the current mode's car selection, garage and camera,
        // and hides the other mode's garage.
        if (closedScreen.CompareTag("episode"))
        {
            if (Constant.currentPlayerMode == 0)
            {
                CurrentGarage[1].SetActive(false);

                CarSelectionScreen[Constant.currentPlayerMode].SetActive(true);
                CurrentGarage[Constant.currentPlayerMode].SetActive(true);
                graggeCamera.SetActive(true);
            }
            else
            {

                CurrentGarage[0].SetActive(false);

                CarSelectionScreen[Constant.currentPlayerMode].SetActive(true);
                CurrentGarage[Constant.currentPlayerMode].SetActive(true);
                graggeCamera.SetActive(true);

            }
        }
        BackStack.stack.Peek().SetActive(true);
    }

    /// <summary>
    /// A true sound status means muted: from on, it shows the off icon and stores true; from off,
    /// the reverse.
    /// </summary>
    public void OnSoundPressed()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        if (!Constant.GetSoundStatus())
        {
            SoundOff.SetActive(true);
            SoundON.SetActive(false);
            Constant.SetSoundStatus(true);
            SoundManager.PlaySound(11);
            SoundManager.PlaySound(37);
        }
        else
        {
            SoundOff.SetActive(false);
            SoundON.SetActive(true);
            Constant.SetSoundStatus(false);
        }
    }

    public void OnMusicPressed()
    {
        // From a false status it stores true and stops the menu music; from true it stores false
        // and plays it.
        if (!Constant.GetMusicStatus())
        {
            MusicOFF.SetActive(true);
            MusicON.SetActive(false);
            Constant.SetMusicStatus(true);
            MenuMusic.GetComponent<AudioSource>().Stop();

        }
        else
        {
            MusicOFF.SetActive(false);
            MusicON.SetActive(true);
            Constant.SetMusicStatus(false);
            MenuMusic.GetComponent<AudioSource>().Play();

        }
    }

    /// <summary>
    /// Closes the rate dialog, shows play again and opens a fixed store page.
    /// </summary>
    public void RateUs()
    {
        rateUs.SetActive(false);
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        play.SetActive(true);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.carchase");
    }

    public void OnExitPressed()
    {
        ConsoliGSSUtills.showExitAd();
    }

    public void RateUsLater()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        play.SetActive(true);
        rateUs.SetActive(false);
    }

    public void OnRemoveAdsPressed()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
    }

    public void OnSettingPresssed()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        // The icons are set from the stored statuses each time the settings open, with true
        // showing the off icon.
        Setting.SetActive(true);
        if (!Constant.GetSoundStatus())
        {
            SoundOff.SetActive(false);
            SoundON.SetActive(true);
        }
        else
        {
            SoundOff.SetActive(true);
            SoundON.SetActive(false);
        }
        if (!Constant.GetMusicStatus())
        {
            MusicOFF.SetActive(false);
            MusicON.SetActive(true);
        }
        else
        {
            MusicOFF.SetActive(true);
            MusicON.SetActive(false);
        }
    }
    public void MoregamesPressed()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("http://lannezo.example/privacy/");

    }

    public void OnSettingBackPressed()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        Setting.SetActive(false);
    }

    public void UnlockNextLevel()
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        // Spends Constant.NextLevelUnlockValue coins only when the player has that many; otherwise
        // nothing happens. With 500 coins and a value of 200, 300 are left.
        if (Constant.NextLevelUnlockValue <= PlayerPrefs.GetInt(Constant.PlayerCoins))
        {

            PlayerPrefs.SetInt(Constant.PlayerCoins, PlayerPrefs.GetInt(Constant.PlayerCoins) - Constant.NextLevelUnlockValue);
            // LevelUnlock is null until Awake subscribes to it.
            if (LevelUnlock != null)
                LevelUnlock();
            Constant.IsNeXtLevelUnlock = true;
            UpdateCoins();
        }
    }

    IEnumerator NotEnoughcoinsCOROUTINE()
    {
        NotEnoughCoins.SetActive(true);
        yield return new WaitForSeconds(2f);
        NotEnoughCoins.SetActive(false);
    }

    /// <summary>
    /// Invoked by UnlockNextLevel; Awake subscribes UnlockNextLevelOfMode.
    /// </summary>
    System.Action LevelUnlock;

    /// <summary>
    /// Subscribed to LevelUnlock: opens the current mode's next level.
    /// </summary>
    void UnlockNextLevelOfMode()
    {
        // Saved level 4 becomes 5, and with nothing saved the result is 2; in the first case
        // HideOpenLevelLocks then hides locks 0 to 4.
        int nextLevel = PlayerPrefs.GetInt(LevelKey, 1) + 1;
        PlayerPrefs.SetInt(LevelKey, nextLevel);
        if (Constant.currentPlayerMode == 0)
            Constant.currentLevel = nextLevel;
        else
            Constant.currentLevelGangster = nextLevel;
        HideOpenLevelLocks();
        // With the mode's ten levels open, its offer and the bonus level hide, as in Awake.
        (Constant.currentPlayerMode == 0 ? unlockAllLevels : unlockAllLevelsNext).SetActive(nextLevel < 10);
        WatchVideoToPlayBonusLevel.SetActive(Constant.currentLevel < 10);
    }

    int coins;
    
    /// <summary>
    /// inappID indexes GSSInAppPurchases.instance.SKUS; this object is passed as the callback that
    /// receives PurchaseSuccessful or PurchaseFailed.
    /// </summary>
    public void buyItem(int inappID)
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        Debug.Log("GSSInAppPurchases.instance.SKUS[inappID].ID.." + GSSInAppPurchases.instance.SKUS[inappID].ID);
        GSSInAppPurchases.PurchaseItem(GSSInAppPurchases.instance.SKUS[inappID].ID, this);
    }

    public void PurchaseSuccessful(string sku)
    {
        // SKU 0 removes ads, SKU 1 opens all ten mode 0 levels and SKU 2 all ten mode 1 levels;
        // any other SKU changes nothing.
        if (sku.Equals(GSSInAppPurchases.instance.SKUS[0].ID))
        {
            ConsoliGSSUtills.removeAds();

            ConsoliGSSUtills.logScreen("InApp: Ads Removed successfully:");
            RemoveAds.SetActive(false);
        }
        else if (sku.Equals(GSSInAppPurchases.instance.SKUS[1].ID))
        {
            // Saving at once keeps the unlocked level even if the app closes before PlayerPrefs
            // would otherwise be written.
            PlayerPrefs.SetInt(Constant.level, 10);
            PlayerPrefs.Save();
            for (int i = 0; i < allLevelLocks.Length; i++)
            {
                allLevelLocks[i].SetActive(false);
            }
            ConsoliGSSUtills.logScreen("InApp:Unlock All Levels For Chase Module successfully");
            WatchVideoToPlayBonusLevel.SetActive(false);
          
            PlayerPrefs.SetInt("UnlockAllLevels", 1);
            unlockAllLevels.SetActive(false);
        }
        else if (sku.Equals(GSSInAppPurchases.instance.SKUS[2].ID))
        {
            PlayerPrefs.SetInt(Constant.levelGangster, 10);
            PlayerPrefs.Save();
            for (int i = 0; i < allLevelLocksNext.Length; i++)
            {
                allLevelLocksNext[i].SetActive(false);
            }
            ConsoliGSSUtills.logScreen("InApp:Unlock All Levels For Police CounterAttack successfully");
            // The bonus-level button hides for either level pack.
            WatchVideoToPlayBonusLevel.SetActive(false);
           
            PlayerPrefs.SetInt("UnlockAllLevelsGangster", 1);
            unlockAllLevelsNext.SetActive(false);
        }

    }

    /// <summary>
    /// A failed purchase leaves everything as it was.
    /// </summary>
    public void PurchaseFailed(string sku)
    {
    }
    /// <summary>
    /// Sets and loads the chosen mode's level, stacks its car selection screen, and calls
    /// carSHowWithPosition so currentGraggecar is set before the browse buttons are used.
    /// </summary>
    public void OnModeButtonPressed(int selectedMode)
    {
        Constant.currentPlayerMode = selectedMode;
        if (Constant.currentPlayerMode == 0)
        {
            Constant.currentLevel = PlayerPrefs.GetInt(Constant.level, 1);

        }
        else
        {
            Constant.currentLevelGangster = PlayerPrefs.GetInt(Constant.levelGangster, 1);

        }

        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);
        backButton.SetActive(true);
        BackStack.stack.Push(CarSelectionScreen[Constant.currentPlayerMode]);

        ModeSelectionScreen.SetActive(false);
        CarSelectionScreen[Constant.currentPlayerMode].SetActive(true);
        carSHowWithPosition();
        CurrentGarage[Constant.currentPlayerMode].SetActive(true);
        graggeCamera.SetActive(true);
    }

    /// <summary>
    /// Stores the given vehicle index directly and opens this mode's episode screen from the police
    /// car screen.
    /// </summary>
    public void OnCarButtonPressed(int selectedVehicle)
    {
        SoundManager.PlaySound((int)SoundManager.Sounds.btnTap);

        PlayerPrefs.SetInt("VehicleSelected", selectedVehicle);
        BackStack.stack.Push(Episode[Constant.currentPlayerMode]);
        CarSelectionScreenPolice.SetActive(false);
        Episode[Constant.currentPlayerMode].SetActive(true);
        HideOpenLevelLocks();
    }

    public void reward_function()
    {
        // Adds 1000 coins and sets the text directly, with 0 as the base when no coins are saved.
        coins = PlayerPrefs.GetInt(Constant.PlayerCoins);
        PlayerPrefs.SetInt(Constant.PlayerCoins, coins + 1000);
        PlayerCoins.text = PlayerPrefs.GetInt(Constant.PlayerCoins,0).ToString();
    }
}

/*
 * Drives the menu scene through the host's typed taps, key presses and waits, then checks saved
 * PlayerPrefs, static Constant fields, which objects are active and the lines in Engine.log. Every
 * test starts from GameTest's reset, so PlayerPrefs is empty unless the test writes a save before
 * Boot. Because Do fails when a tap finds no object, each tap also proves that its target is
 * showing at that moment.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static int Coins => PlayerPrefs.GetInt(Constant.PlayerCoins);
    /// <summary>
    /// A level counts as locked while its first child is active; Obj prefers active objects, so the
    /// button on the screen now showing is found before a hidden one of the same name.
    /// </summary>
    static bool Locked(string level) => Obj(level).transform.GetChild(0).gameObject.activeSelf;

    [Fact]
    public void BootPlaysTheSplashAndOpensTheMenuWithAFirstRunSave()
    {
        host.Start("Splash");
        Assert.Contains("PlayFullScreenMovie: splash.mp4", Engine.log);
        // With nothing saved, moving on to the menu writes level 1 and 1000 coins and starts the
        // menu music.
        host.Wait(1);
        Assert.Equal(Constant.HomeScreen, Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt(Constant.level));
        Assert.Equal(1000, Coins);
        Assert.Equal("1000", Obj("Coins").GetComponent<Text>().text);
        Assert.True(Obj("MenuMusic").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ALaterBootKeepsTheSaveAndMusicOffStaysSilent()
    {
        PlayerPrefs.SetInt(Constant.level, 4);
        PlayerPrefs.SetInt(Constant.PlayerCoins, 50);
        // A true music status is the silent setting: the toggle test below sees MusicStatus 1
        // together with stopped music.
        Constant.SetMusicStatus(true);
        Boot();
        // The saved level and coins reach Constant.currentLevel and the label, so the first-run
        // values are not applied.
        Assert.Equal(4, Constant.currentLevel);
        Assert.Equal("50", Obj("Coins").GetComponent<Text>().text);
        Assert.False(Obj("MenuMusic").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AFirstPoliceRunKeepsCoinsAlreadySaved()
    {
        // Only coins are saved, so boot still writes level 1 but keeps 50 coins instead of the
        // first-run 1000.
        PlayerPrefs.SetInt(Constant.PlayerCoins, 50);
        Boot();
        Assert.Equal(1, PlayerPrefs.GetInt(Constant.level));
        Assert.Equal(50, Coins);
    }

    [Fact]
    public void ScreensOpenAndBackClosesThemOneAtATime()
    {
        Boot();
        Do("tap Play");
        Assert.True(Active("ModeScreen"));
        Assert.False(Active("PlayScreen"));
        Do("tap Gangster");
        // Choosing Gangster sets mode 1; backing all the way out to PlayScreen puts it back to 0.
        Assert.Equal(1, Constant.currentPlayerMode);
        Assert.True(Active("GangsterCars") && Active("GangsterGarage") && Active("GarageCamera"));
        Do("tap Select");
        Assert.True(Active("GangsterLevels"));
        Assert.False(Active("CarScreen"));
        Do("tap Back");
        Assert.True(Active("CarScreen"));
        Assert.False(Active("GangsterLevels"));
        Do("tap Back");
        Assert.True(Active("ModeScreen"));
        Do("tap Back");
        Assert.True(Active("PlayScreen"));
        Assert.False(Active("GangsterGarage"));
        Assert.Equal(0, Constant.currentPlayerMode);

        // The About dialog has four pages: three NextPage taps reach Page4, where NextPage hides,
        // and PreviousPage brings it back along with Page3.
        Do("tap About", "tap NextPage", "tap NextPage", "tap NextPage");
        Assert.True(Active("Page4"));
        Assert.False(Active("NextPage"));
        Do("tap PreviousPage");
        Assert.True(Active("Page3") && Active("NextPage"));
        Do("tap Close");
        Assert.False(Active("AboutDialog"));
        Do("tap Settings");
        Assert.True(Active("SettingsDialog"));
        // Close is tapped first, so the coin pack dialog opens with the settings dialog already
        // shut.
        Do("tap Close", "tap CoinPack");
        Assert.False(Active("SettingsDialog"));
        Assert.True(Active("CoinPackDialog"));
        Do("tap Close");
        Assert.False(Active("CoinPackDialog"));
        Assert.False(Active("Back"));
    }

    [Fact]
    public void GarageShowsEachCarAndUnlocksItOnlyForEnoughCoins()
    {
        Boot();
        // Leaving the police garage on the second car and coming back keeps that car on show.
        Do("tap Play", "tap Police", "tap NextCar", "tap Back", "tap Police");
        // The shown car sits at the origin and the other cars are parked 100 units below it.
        Assert.Equal(Vector3.zero, Obj("PoliceCar2").transform.localPosition);
        Assert.Equal(new Vector3(0, -100, 0), Obj("PoliceCar1").transform.localPosition);
        Assert.Equal("1000", Obj("CarPrice").GetComponent<Text>().text);
        // Select stays disabled while the shown car is locked; its price equals the first-run
        // coins.
        Assert.False(Obj("Select").GetComponent<Button>().interactable);

        Do("tap Unlock");
        Assert.Equal(0, Coins);
        // Unlocking spends all 1000 coins and saves isLoacked1 as 0; the default of 1 makes a
        // missing key fail.
        Assert.Equal(0, PlayerPrefs.GetInt("isLoacked1", 1));
        Assert.False(Active("UnlockPrice"));
        Assert.True(Obj("Select").GetComponent<Button>().interactable);

        // With 0 coins, table entry 2 stays locked and NotEnoughCoins shows.
        Do("tap NextCar", "tap Unlock");
        Assert.True(Active("NotEnoughCoins"));
        Assert.Equal(1, VehicleManager.vehicleArray[2].isLoacked);
        // The message stays for about two seconds: still there at 1.9 s, gone by 2.1 s.
        host.Wait(1.9f);
        Assert.True(Active("NotEnoughCoins"));
        host.Wait(0.2f);
        Assert.False(Active("NotEnoughCoins"));

        Do("tap PreviousCar");
        Assert.Equal(Vector3.zero, Obj("PoliceCar2").transform.localPosition);
        // UnlockAllVehicles clears the lock on every table entry, the gangster cars included.
        Do("tap UnlockAllVehicles");
        Assert.All(VehicleManager.vehicleArray, car => Assert.Equal(0, car.isLoacked));
    }

    [Fact]
    public void LevelScreenRefusesALockedLevelAndPlaysAnOpenOne()
    {
        PlayerPrefs.SetInt(Constant.level, 3);
        Boot();
        Do("tap Play", "tap Police", "tap Select");
        Assert.False(Locked("Level3"));
        Assert.True(Locked("Level4"));
        // A locked level neither loads gameplay nor saves SELECTED_LEVEL; a GetInt result of 0
        // shows that nothing was written.
        Do("tap Level4");
        Assert.Equal(Constant.HomeScreen, Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("SELECTED_LEVEL"));

        Do("tap Level3");
        Assert.Equal(3, Constant.Selected_Level);
        Assert.Equal(3, PlayerPrefs.GetInt("SELECTED_LEVEL"));
        Assert.Equal(Constant.GameplayScreen, Application.loadedLevelName);
    }

    [Fact]
    public void UnlockNextLevelOpensTheModesNextLevelOnlyForEnoughCoins()
    {
        PlayerPrefs.SetInt(Constant.level, 9);
        Boot();
        // Coins are set after Boot, giving 2500: enough for two 1000-coin unlocks, with 500 left
        // over.
        PlayerPrefs.SetInt(Constant.PlayerCoins, 2500);
        Do("tap Play", "tap Police", "tap Select", "tap UnlockNextLevel");
        Assert.Equal(10, PlayerPrefs.GetInt(Constant.level));
        Assert.Equal(10, Constant.currentLevel);
        Assert.False(Locked("Level10"));
        Assert.Equal(1500, Coins);
        // At level 10, the last level, the UnlockAllLevels and BonusLevel buttons are hidden.
        Assert.False(Active("UnlockAllLevels") || Active("BonusLevel"));

        // Gangster progress is kept apart from police: its next level is 2, for another 1000
        // coins, and with the 500 left a further unlock is refused.
        Do("tap Back", "tap Back", "tap Gangster", "tap Select", "tap UnlockNextLevel");
        Assert.Equal(2, Constant.currentLevelGangster);
        Assert.False(Locked("Level2"));
        Assert.Equal(500, Coins);
        Do("tap UnlockNextLevel");
        Assert.Equal(2, PlayerPrefs.GetInt(Constant.levelGangster));
        Assert.True(Locked("Level3"));
        Assert.Equal(500, Coins);
    }

    [Fact]
    public void SoundAndMusicTogglesSaveTheirStateAndShowTheirIcons()
    {
        Boot();
        AudioSource click = Obj("SoundSource").GetComponent<AudioSource>();
        Do("tap Settings", "tap Sound");
        Assert.True(Constant.GetSoundStatus());
        Assert.True(Active("SoundOff") && !Active("SoundOn"));
        // Stops any click the Sound tap started, so the check below sees only later taps: with
        // sound off, Close and Settings stay silent.
        click.Stop();
        Do("tap Close", "tap Settings");
        Assert.False(click.isPlaying);
        Assert.True(Active("SoundOff"));
        Do("tap Sound", "tap Close");
        Assert.False(Constant.GetSoundStatus());
        Assert.True(click.isPlaying);

        AudioSource music = Obj("MenuMusic").GetComponent<AudioSource>();
        Do("tap Settings", "tap Music");
        // Music status 1 stops the menu music and shows the MusicOff icon; a second tap saves 0
        // and restarts it.
        Assert.Equal(1, PlayerPrefs.GetInt("MusicStatus"));
        Assert.False(music.isPlaying);
        Assert.True(Active("MusicOff") && !Active("MusicOn"));
        Do("tap Music");
        Assert.Equal(0, PlayerPrefs.GetInt("MusicStatus"));
        Assert.True(music.isPlaying);
        Assert.True(Active("MusicOn"));
    }

    [Fact]
    public void RewardedVideosAddCoinsOrPlayABonusLevel()
    {
        Boot();
        Do("tap CoinPack", "tap WatchVideoForCoins");
        // A watched video adds 300 coins (1000 to 1300) and refreshes the label.
        Assert.Equal(1300, Coins);
        Assert.Equal("1300", Obj("Coins").GetComponent<Text>().text);

        Do("tap Close", "tap Play", "tap Police", "tap Select", "tap BonusLevel");
        // The bonus level is drawn from 2 to 10, saved like a chosen level, and played.
        Assert.InRange(Constant.Selected_Level, 2, 10);
        Assert.Equal(Constant.Selected_Level, PlayerPrefs.GetInt("SELECTED_LEVEL"));
        Assert.Equal(Constant.GameplayScreen, Application.loadedLevelName);

        PlayerPrefs.SetInt(Constant.level, 10);
        // The menu is reloaded with level 10 saved, and there the BonusLevel button is hidden.
        Engine.LoadScene(Constant.HomeScreen);
        Do("wait 0.1", "tap Play", "tap Police", "tap Select");
        Assert.False(Active("BonusLevel"));
    }

    [Fact]
    public void PurchasesChangeNothingUnpaidAndDeliverWhenPaid()
    {
        Boot();
        // While unpaid, remove-ads only logs the refusal, and buying all levels leaves level 1
        // saved with level 2 locked.
        Do("tap RemoveAds", "tap Play", "tap Police", "tap Select", "tap BuyAllLevels");
        Assert.Contains("Store: removeads not paid", Engine.log);
        Assert.Equal(1, PlayerPrefs.GetInt(Constant.level));
        Assert.True(Locked("Level2"));

        // From here purchases answer as paid; GameTest's reset returns this static to its initial
        // value before the next test.
        GSSInAppPurchases.answerPaid = true;
        Do("tap BuyAllLevels");
        Assert.Equal(10, PlayerPrefs.GetInt(Constant.level));
        // Buying all levels saves level 10 for the mode on show and opens all ten buttons.
        Assert.DoesNotContain(Enumerable.Range(1, 10), level => Locked("Level" + level));
        Assert.False(Active("UnlockAllLevels"));
        Do("tap Back", "tap Back", "tap Gangster", "tap Select", "tap BuyAllLevels");
        Assert.Equal(10, PlayerPrefs.GetInt(Constant.levelGangster));
        Assert.False(Active("Lock"));

        Do("tap Back", "tap Back", "tap Back");
        Assert.True(Active("RemoveAds"));
        Do("tap RemoveAds", "key Escape");
        Assert.False(Active("RemoveAds"));
        // After a paid remove-ads, Escape skips the exit ad and logs the reason.
        Assert.Equal("Ads: exit ad not shown, ads removed", Engine.log.Last(line => line.StartsWith("Ads")));
    }

    [Fact]
    public void LinksOpenTheirAddressesAndTheRateDialogComesEverySecondVisit()
    {
        Boot();
        Assert.Contains("Ads: banner shown", Engine.log);
        Do("tap MoreGames", "tap MoreApps", "tap PrivacyPolicy", "key Escape", "tap Exit");
        // MoreGames and MoreApps open the same page, and both Escape and Exit show the exit ad,
        // hence the counts of 2.
        Assert.Equal(2, Engine.log.Count(line => line == "OpenURL: " + ConsoliAds.Instance.MoreFunURL()));
        Assert.Contains("OpenURL: http://lannezo.example/privacy/", Engine.log);
        Assert.Equal(2, Engine.log.Count(line => line == "Ads: exit ad shown"));
        Do("tap CoinPack", "tap FreeCoins");
        // FreeCoins adds 1000 to the first-run 1000.
        Assert.Equal(2000, Coins);

        // The rate dialog skips the first menu visit and then appears on every second visit:
        // visits two and four show it, visit three does not.
        Assert.False(Active("RateUsDialog"));
        Engine.LoadScene(Constant.HomeScreen);
        // Waiting 1.1 s lets the dialog appear, and Do fails if RateNow is not there.
        host.Wait(1.1f);
        Do("tap RateNow");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.carchase", Engine.log);
        Assert.False(Active("RateUsDialog"));
        Engine.LoadScene(Constant.HomeScreen);
        host.Wait(1.1f);
        Assert.False(Active("RateUsDialog"));
        Engine.LoadScene(Constant.HomeScreen);
        host.Wait(1.1f);
        Do("tap Later");
        Assert.False(Active("RateUsDialog"));
        Assert.True(Active("PlayScreen"));
    }

    [Fact]
    public void MenuSceneryMoves()
    {
        Boot();
        Transform camera = Obj("MenuCamera").transform, car = Obj("CarBody").transform;
        // Measures distance on the ground plane only, so the camera's height does not count.
        float HorizontalDistance(string spot)
        {
            Vector3 d = camera.position - Obj(spot).transform.position;
            return new Vector3(d.x, 0, d.z).magnitude;
        }
        // The camera starts 20 units across from CameraSpot1 and, after six seconds, is the same
        // distance from CameraSpot2.
        Assert.Equal(20, HorizontalDistance("CameraSpot1"), 2);
        Vector2 banner = ((RectTransform)Obj("BannerCanvas").transform).anchoredPosition;
        Assert.True(banner.x == 0 && banner.y == 0);
        float turn = Obj("Turntable").transform.eulerAngles.y, door = Obj("GarageDoor").transform.localPosition.y;
        // The car body is scaled up so that the next check shows it returned to scale 1 within a
        // second.
        car.localScale = new Vector3(2, 2, 2);
        host.Wait(1);
        Assert.Equal(Vector3.one, car.localScale);
        // One second turns the turntable by 20 degrees and raises the garage door by 1.
        Assert.Equal(20, Obj("Turntable").transform.eulerAngles.y - turn, 1);
        Assert.Equal(door + 1, Obj("GarageDoor").transform.localPosition.y, 1);
        host.Wait(5);
        Assert.Equal(20, HorizontalDistance("CameraSpot2"), 2);
        // After six seconds in all, the door's height lies between 5 and 5.05.
        Assert.InRange(Obj("GarageDoor").transform.localPosition.y, 5f, 5.05f);
    }
}

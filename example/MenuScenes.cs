/*
 * Builds the boot and menu scenes: Splash points GameSplash at a video and the GameState scene,
 * GameState holds one object, and MainMenu wires MainMenuScript to every screen, dialog and button
 * it uses. The menu's screens are made under one Screens parent in a fixed order, with the play
 * screen the only one active at start. LevelScreen and GarageCars make the per-mode pieces, and
 * across all arrays index 0 is police and index 1 gangster. BuildSoundManager is shared with the
 * gameplay scene.
 */
using UnityEngine;
using static Kit;

/// <summary>
/// The boot and menu scenes (Splash, GameState, MainMenu) as the editor's scenes would hold
/// them: every field the scripts use wired, and the child order their GetChild calls rely on.
/// </summary>
public partial class Host
{
    static void BuildSplash()
    {
        GameSplash splash = New("GameSplash").AddComponent<GameSplash>();
        splash.videoName = "splash.mp4";
        splash.sceneName = "GameState";
    }

    static void BuildGameState() => New("GameState").AddComponent<GameState>();

    /// <summary>
    /// The four sources start with no clip; the clips are kept as separate fields.
    /// </summary>
    static SoundManager BuildSoundManager()
    {
        GameObject go = New("SoundManager", tag: "Sound");
        SoundManager sounds = go.AddComponent<SoundManager>();
        sounds.SoundAudioSource = Audio(New("SoundSource", go), null);
        sounds.SoundAudioHit2 = Audio(New("HitSource", go), null);
        sounds.SoundAudioDeath = Audio(New("DeathSource", go), null);
        sounds.MusicAudioSource = Audio(New("MusicSource", go), null);
        sounds.buttonClickSound = new AudioClip("button click");
        sounds.levelSuccessSound = new AudioClip("level success");
        sounds.levelFailSound = new AudioClip("level fail");
        sounds.DogAttack1Sound = new AudioClip("garage show");
        sounds.DogAttack2Sound = new AudioClip("attack");
        sounds.menuMusic = new AudioClip("menu music");
        sounds.gamePlayMusic = new AudioClip("gameplay music");
        return sounds;
    }

    static void BuildMainMenu()
    {
        BuildSoundManager();
        VehicleManager vehicles = New("VehicleManager").AddComponent<VehicleManager>();
        GameObject root = New("MainMenu");
        MainMenuScript menu = root.AddComponent<MainMenuScript>();
        menu.AwayPos = new Vector3(0, -100, 0);
        menu.GraggePos = Vector3.zero;

        // Update watches the ninth screen, the play screen.
        GameObject screens = New("Screens", root);
        // Screens are created in this order so the play screen lands ninth; a new screen placed
        // before it would shift that index.
        menu.ModeSelectionScreen = New("ModeScreen", screens, false);
        Button("Police", menu.ModeSelectionScreen, () => menu.OnModeButtonPressed(0));
        Button("Gangster", menu.ModeSelectionScreen, () => menu.OnModeButtonPressed(1));
        Button("Back", menu.ModeSelectionScreen, menu.OnBackPressed);

        // One car screen serves both modes; its handler shows the mode's own panel.
        GameObject carScreen = New("CarScreen", screens, false);
        menu.CarSelectionScreenPolice = carScreen;
        // Both mode slots point at the same screen object as the police field.
        menu.CarSelectionScreen = new[] { carScreen, carScreen };
        // Index 0 is the police label and index 1 the gangster label; both start hidden.
        carScreen.AddComponent<PlayerCarSelectionHandler>().CarSelectionScreens = new[]
        {
            Label("PoliceCars", carScreen, "POLICE CARS", false).transform,
            Label("GangsterCars", carScreen, "GANGSTER CARS", false).transform,
        };
        menu.nextButton = Button("NextCar", carScreen, () => menu.NextCarshowPressed(1));
        menu.PreButton = Button("PreviousCar", carScreen, () => menu.PreviousCarshowPressed(1));
        menu.SelectVehicleButton = Button("Select", carScreen, menu.OnNextPressed);
        menu.UnlockPrice = New("UnlockPrice", carScreen, false);
        menu.CarPrice = Label("CarPrice", menu.UnlockPrice);
        Button("Unlock", menu.UnlockPrice, menu.onUnlockCarPressed);
        menu.UnlockAllVehicles = Button("UnlockAllVehicles", carScreen, vehicles.UnlockAllCars);

        menu.Episode = new[] { LevelScreen(menu, screens, 0), LevelScreen(menu, screens, 1) };
        // Added after the ten level buttons and the offer, so it is the police level screen's last
        // child; it passes 1 where the coin pack's video button passes 0.
        menu.WatchVideoToPlayBonusLevel = Button("BonusLevel", menu.Episode[0], () => menu.WatchVideoClicked(1));

        menu.Setting = New("SettingsDialog", screens, false);
        GameObject sound = Button("Sound", menu.Setting, menu.OnSoundPressed);
        // The On icons start shown and the Off icons hidden.
        menu.SoundON = Picture("SoundOn", sound);
        menu.SoundOff = Picture("SoundOff", sound, false);
        GameObject music = Button("Music", menu.Setting, menu.OnMusicPressed);
        menu.MusicON = Picture("MusicOn", music);
        menu.MusicOFF = Picture("MusicOff", music, false);
        Button("Close", menu.Setting, menu.OnSettingBackPressed);

        menu.AboutDialog = New("AboutDialog", screens, false);
        menu.PageObj = New("Pages", menu.AboutDialog);
        for (int page = 1; page <= 4; page++)
            Label("Page" + page, menu.PageObj, "Info page " + page, page == 1);
        menu.PrePageButton = Button("PreviousPage", menu.AboutDialog, menu.PreviousPage);
        menu.NextPageButton = Button("NextPage", menu.AboutDialog, menu.NextPage);
        Button("Close", menu.AboutDialog, menu.CloseAboutClicked);

        menu.CoinPackDialog = New("CoinPackDialog", screens, false);
        Button("WatchVideoForCoins", menu.CoinPackDialog, () => menu.WatchVideoClicked(0));
        Button("FreeCoins", menu.CoinPackDialog, menu.reward_function);
        Button("Close", menu.CoinPackDialog, menu.ToggleCoinsPackDialog);

        menu.rateUs = New("RateUsDialog", screens, false);
        Button("RateNow", menu.rateUs, menu.RateUs);
        Button("Later", menu.rateUs, menu.RateUsLater);

        menu.play = New("PlayScreen", screens);
        Button("Play", menu.play, menu.Play);
        Button("Settings", menu.play, menu.OnSettingPresssed);
        Button("About", menu.play, menu.AboutClicked);
        Button("CoinPack", menu.play, menu.ToggleCoinsPackDialog);
        menu.RemoveAds = Button("RemoveAds", menu.play, () => menu.buyItem(0));
        Button("MoreGames", menu.play, menu.MoregamesPressed);
        Button("MoreApps", menu.play, menu.MoreApps);
        Button("PrivacyPolicy", menu.play, menu.PrivacyPolicy);
        Button("Exit", menu.play, menu.OnExitPressed);

        // Made under root rather than Screens, so it doesn't shift the screens' child indexes.
        menu.backButton = Button("Back", root, menu.OnBackPressed, false);
        menu.PlayerCoins = Label("Coins", root);
        menu.NotEnoughCoins = Label("NotEnoughCoins", root, "Not enough coins", false).gameObject;
        menu.LoadingScreen = New("LoadingScreen", root, false);
        menu.LoadingScreen.AddComponent<Loading>();
        menu.MenuMusic = New("MenuMusic");
        Audio(menu.MenuMusic, "menu music").loop = true;

        // Both garages start inactive at the scene root.
        menu.CurrentGarage = new[] { New("PoliceGarage", null, false), New("GangsterGarage", null, false) };
        menu.GraggeCars = GarageCars(menu, 0);
        menu.GraggeCarsGangster = GarageCars(menu, 1);
        menu.graggeCamera = New("GarageCamera", null, false);

        // The menu scenery.
        SmoothFollowMainMenu follow = New("MenuCamera", tag: "MainCamera").At(0, 10, -20).AddComponent<SmoothFollowMainMenu>();
        follow.target = new[] { New("CameraSpot1").At(0, 0, 0).transform, New("CameraSpot2").At(30, 0, 0).transform, New("CameraSpot3").At(0, 0, 30).transform };
        New("Turntable").AddComponent<SimpleRotate>();
        New("GarageDoor", tag: "Door").AddComponent<GraggeDoorOpen>();
        New("CarBody").AddComponent<TorvonoBodyScaleHandler>();
        // Made with a RectTransform so it can take an anchored position 200 below its anchor.
        var banner = new GameObject("BannerCanvas", typeof(RectTransform));
        ((RectTransform)banner.transform).anchoredPosition = new Vector2(0, -200);
        banner.AddComponent<AMCARacingBannerCanvasAdController>();
    }

    static GameObject LevelScreen(MainMenuScript menu, GameObject screens, int mode)
    {
        // Ten level buttons come first, each with a lock child, and the offer is the eleventh
        // child; the screen is tagged "episode".
        GameObject screen = New(mode == 0 ? "PoliceLevels" : "GangsterLevels", screens, false, "episode");
        var locks = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // A fresh local each pass, since a for loop shares one variable and capturing i would
            // give every button the same final value.
            int level = i + 1;
            // locks[i] is the lock picture inside the button for level i + 1.
            locks[i] = Picture("Lock", Button("Level" + level, screen, () => menu.OnLevelButtonPressed(level)));
        }
        GameObject offer = New(mode == 0 ? "UnlockAllLevels" : "UnlockAllLevelsGangster", screen);
        Button("UnlockNextLevel", offer, menu.UnlockNextLevel);
        // Police passes 1 and gangster passes 2, while RemoveAds passes 0.
        Button("BuyAllLevels", offer, () => menu.buyItem(mode + 1));
        if (mode == 0)
        {
            menu.allLevelLocks = locks;
            menu.unlockAllLevels = offer;
        }
        else
        {
            menu.allLevelLocksNext = locks;
            menu.unlockAllLevelsNext = offer;
        }
        return screen;
    }

    static GameObject[] GarageCars(MainMenuScript menu, int mode)
    {
        // Five cars per mode under that mode's garage, all starting at AwayPos, 100 below
        // GraggePos.
        var cars = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            cars[i] = New((mode == 0 ? "PoliceCar" : "GangsterCar") + (i + 1), menu.CurrentGarage[mode]);
            cars[i].transform.localPosition = menu.AwayPos;
        }
        return cars;
    }
}

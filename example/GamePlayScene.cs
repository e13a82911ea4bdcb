/*
 * Builds the gameplay scene as plain objects and wires every script field the game's components
 * read, with mode deciding which extras go in. BuildGamePlay works top to bottom: the HUD and its
 * dialogs, music and per-level tables, the car controls, the two player modes with five cars each,
 * the enemy groups, mode extras, scenery with checkpoints, obstacles and weapons. One
 * enemiesPerLevel array feeds the HUD's score table, the enemy group sizes and LevelBaseTask, so
 * editing it changes all three. PlayerCar, EnemyCar, Checkpoints and Obstacle make the repeated
 * pieces; because New appends each child after its siblings, the order of calls fixes the child
 * indexes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// The gameplay scene as the editor's scene would hold it. Arrays are sized for ten levels:
/// some scripts index them by level, some by level - 1.
/// </summary>
public partial class Host
{
    /// <summary>
    /// Calls value with 0 to count - 1 and collects the results, so PerLevel(3, l =&gt; 60 + 10 *
    /// l) gives {60, 70, 80}.
    /// </summary>
    static float[] PerLevel(int count, System.Func<int, float> value) => Enumerable.Range(0, count).Select(value).ToArray();

    /// <summary>
    /// Every mode except "free" gets a LevelBaseTask; "whirlpool" puts a WirlPoolLevelController in
    /// place of each PlayerHandler and so also gets no siren button, and "tutorial" adds the
    /// tutorial pieces on top of the level scene.
    /// </summary>
    static void BuildGamePlay(string mode)
    {
        New("VehicleManager").AddComponent<VehicleManager>();
        // The returned manager isn't kept, because nothing in this builder wires it into another
        // script.
        BuildSoundManager();
        // The kill target per level, which is also the score the HUD shows beside the kills.
        int[] enemiesPerLevel = { 0, 0, 0, 1, 1, 2, 2, 2, 3, 3, 3 };
        // Of the HUD's direct children, only the car controls, score label, health bar, map and
        // score texts start active; every dialog and panel is made inactive and waits to be
        // switched on.
        GameObject hudObject = New("Hud", tag: "Menu");
        GamePlayHud hud = hudObject.AddComponent<GamePlayHud>();
        // The HUD's children: the car controls first and the objective of levels 1 and 2 ninth.
        GameObject controls = New("CarControls", hudObject);
        hud.Objectivedialog = New("ObjectiveDialog", hudObject, false);
        hud.Objective = Label("Objective", hud.Objectivedialog);
        Button("OK", hud.Objectivedialog, hud.CloseObjectiveDialog);
        hud.PauseDialog = New("PauseDialog", hudObject, false);
        Button("Resume", hud.PauseDialog, hud.OnResumePressed);
        Button("Restart", hud.PauseDialog, hud.OnRestartPressed);
        Button("Home", hud.PauseDialog, hud.OnHomePressed);
        Button("MoreGames", hud.PauseDialog, hud.MoreGames);
        hud.LevelComplete = New("LevelComplete", hudObject, false);
        Label("LevelCompletePanel", hud.LevelComplete, "Level complete!", false);
        // The mission label is active itself but sits under a panel made inactive, so it shows
        // only once that panel is switched on.
        hud.MissionCompleteText = Label("MissionText", New("MissionCompletePanel", hud.LevelComplete, false));
        hud.RewardText = Label("Reward", hud.LevelComplete);
        Button("Next", hud.LevelComplete, hud.OnNextPressed);
        Button("Home", hud.LevelComplete, hud.OnHomePressed);
        hud.LevelFail = New("LevelFail", hudObject, false);
        // Index 0 holds the destroyed message and index 1 the time-up message; both start hidden
        // inside the inactive fail panel.
        hud._levelFailureReason = new[]
        {
            Label("Destroyed", hud.LevelFail, "Your car was destroyed", false).gameObject,
            Label("TimeUp", hud.LevelFail, "Time is up", false).gameObject,
        };
        // Both video buttons call the same handler and differ only in the argument: Revive passes
        // 1, SkipLevel passes 0.
        hud.WatchVideoButton = Button("Revive", hud.LevelFail, () => hud.WatchVideoClicked(1));
        hud.WatchVideoToSkipButton = Button("SkipLevel", hud.LevelFail, () => hud.WatchVideoClicked(0));
        Button("Restart", hud.LevelFail, hud.OnRestartPressed);
        Button("Home", hud.LevelFail, hud.OnHomePressed);
        hud.rateUs = New("RateUsDialog", hudObject, false);
        Button("RateNow", hud.rateUs, hud.RateUs);
        Button("Later", hud.rateUs, hud.RateUsLater);
        // A component on an inactive object doesn't wake until that object is activated, so this
        // handler starts only when the level-complete panel opens.
        hud.LevelComplete.AddComponent<RateUsHandler>().rateUs = hud.rateUs;
        hud.LoadingScreen = New("LoadingScreen", hudObject, false);
        hud.LoadingScreen.AddComponent<Loading>();
        // Under the car controls, so the countdown stops whenever play does.
        hud._gtimer = New("Timer", controls).AddComponent<GTimer>();
        hud._gtimer.timerLabel = Label("TimerLabel", hud._gtimer.gameObject);
        hud._gtimer.timerImage = Picture("TimerImage", hud._gtimer.gameObject).GetComponent<Image>();
        hud._gtimer.timerBar = Picture("TimerBar", hud._gtimer.gameObject).GetComponent<Image>();
        hud._gtimer._GameDialogsHandler = hud;
        hud._scorePointsText = Label("Score", hudObject);
        GameObject checkpointObjective = New("CheckpointObjective", hudObject, false);
        // The 11 in this text matches the eleven checkpoints that Checkpoints puts in each start
        // piece; change both together.
        Label("Objective", checkpointObjective, "Drive through all 11 checkpoints before the time is up.");
        Button("OK", checkpointObjective, hud.CloseObjectiveDialog);
        hud.HealthBar = Picture("HealthBar", hudObject);
        hud._alarmingHealth = Label("LowHealth", hudObject, "Low health!", false).gameObject;
        hud.Map = New("Map", hudObject);
        // Handed to every checkpoint's barrier_collider as points_text, so all checkpoints show
        // their points in this one hidden panel.
        GameObject points = New("CheckpointPoints", hudObject, false);
        Label("Points", points);
        GameObject fade = New("FadeCanvas", hudObject, false);
        fade.AddComponent<CanvasFadeInHandler>();
        // Made with a RectTransform and kept outside the HUD, then turned into the prefab the
        // scoring handler copies; its Animator starts disabled.
        GameObject popup = new GameObject("ScorePopup", typeof(RectTransform));
        Label("Points", popup).gameObject.AddComponent<Animator>().enabled = false;
        New("ScoreTexts", hudObject, tag: "TextHandler").AddComponent<ScoringTextAnimationHandler>()._scoringText = Engine.MakePrefab(popup);

        // Both fields share one array: index 0 is the police track and index 1 the gangster track,
        // the same order as the player and enemy modes below.
        hud.GameplayMusic = hud._gpMusic = new[] { New("PoliceMusic"), New("GangsterMusic") };
        // Audio sets loop to playOnAwake, which is false here, so looping is turned on afterwards
        // while the track still won't start on its own.
        Audio(hud._gpMusic[0], "police music").loop = true;
        Audio(hud._gpMusic[1], "gangster music").loop = true;
        hud._policeSiren = New("SirenSound", null, false);
        // With playOnAwake true, Audio also sets loop, so the siren starts and repeats as soon as
        // its inactive object is switched on.
        Audio(hud._policeSiren, "siren", true);
        // Eleven entries, 60 + 10 per index: index 0 is 60 seconds, index 3 is 90, index 10 is
        // 160.
        hud._timePerLevel = PerLevel(11, level => 60 + 10 * level);
        // The same pattern 30 seconds longer: index 0 is 90, index 10 is 190.
        hud._timePerLevelGangster = PerLevel(11, level => 90 + 10 * level);
        // Indexes 0 to 2 take 11, the checkpoint count, and the rest take the enemy count, so
        // index 5 gives enemiesPerLevel[5] = 2.
        hud._scorePerLevel = PerLevel(11, level => level < 3 ? 11 : enemiesPerLevel[level]);
        // Ten entries, one fewer than the tables above: index 0 gives 100 and index 9 gives 1000.
        hud._levelCompleteReward = Enumerable.Range(1, 10).Select(level => 100 * level).ToArray();
        hud._objectiveText = new[] { "Stop the gangsters' cars before the time is up.", "Escape the police: wreck their cars before the time is up." };
        hud._missionCompleteText = new[] { "The city is safe again.", "The police gave up the chase." };
        hud.DaySkyBox = new Material();
        hud.NightSkyBox = new Material();

        // Both mirror buttons call the same handler; only BackMirror starts active.
        hud.BackMirrorButton = Button("BackMirror", controls, hud.OnBackCameraPressed);
        hud.BackMirrorButtonTransparent = Button("BackMirrorOff", controls, hud.OnBackCameraPressed, false);
        Button("Pause", controls, hud.OnPausePressed);
        Button("Rocket", controls, hud.FireRocketLauncher);
        hud.emptyFirBarrel = Audio(Button("EmptyBarrel", controls, hud.FireEmptyBullets), "empty barrel");
        Button("AmbientLight", controls, hud.Skybox);
        // The fire control has an Image but no Button, so the host's tap can't press it; hold and
        // release reach it through the EventTrigger added below.
        hud.fire_button = hud.BulletFireButton = Picture("Fire", controls);
        fire_control_script fireControl = hud.fire_button.AddComponent<fire_control_script>();
        fireControl.fire_button = hud.fire_button;
        fireControl.event_obj = hud.fire_button.AddComponent<EventTrigger>();
        hud.bulletCount = Label("BulletCount", controls, "Bullets").gameObject;
        New("Pedals", controls).AddComponent<RCC_MobileButtons>();

        // The player's cars: a PlayerHandler per mode, which PlayerModeHandler turns on.
        GameObject backMirror = New("BackMirrorCamera", null, false);
        // The one RCC camera is shared by both modes' PlayerHandlers.
        RCC_Camera rccCamera = New("RCCCamera", tag: "MainCamera").AddComponent<RCC_Camera>();
        New("StartCamera").AddComponent<RCCCameraHandler>();
        PlayerModeHandler playerModes = New("PlayerModeHandler").AddComponent<PlayerModeHandler>();
        // Kept outside the loop so the single ChangeCar button below can reach both modes'
        // handlers.
        var carChanges = new CarChangeButtonHandler[2];
        playerModes._PlayerMode = new GameObject[2];
        for (int player = 0; player < 2; player++)
        {
            // Both mode objects start inactive; index 0 is the police player and index 1 the
            // gangster player.
            GameObject modeObject = playerModes._PlayerMode[player] = New(player == 0 ? "PolicePlayer" : "GangsterPlayer", playerModes.gameObject, false);
            // Five cars per mode, named PoliceCar1 to PoliceCar5 or GangsterCar1 to GangsterCar5,
            // all sharing the one back-mirror camera.
            GameObject[] cars = Enumerable.Range(1, 5).Select(car => PlayerCar((player == 0 ? "PoliceCar" : "GangsterCar") + car, modeObject, backMirror)).ToArray();
            if (mode == "whirlpool")
                modeObject.AddComponent<WirlPoolLevelController>().PlayerCars = cars;
            else
            {
                PlayerHandler handler = modeObject.AddComponent<PlayerHandler>();
                handler._RCC_Camera = rccCamera;
                handler._myPlayer = cars;
                // Spawn point p sits at x = 2p, so Spawn3 is at x 6, except Spawn10 at x 500, the
                // same x as the offroad checkpoints.
                handler._spawnPosition = Enumerable.Range(0, 11).Select(point => New("Spawn" + point, modeObject).At(point == 10 ? 500 : 2 * point, 0, 0).transform).ToArray();
                handler._lights = new[] { New("SirenLights", modeObject, false) };
                if (player == 0)
                {
                    // The siren lights the police car's lights, so only a scene with a PlayerHandler holds it.
                    GameObject sirenButton = New("Siren", controls);
                    SirenButtonHandler siren = sirenButton.AddComponent<SirenButtonHandler>();
                    // The Button is added here rather than through Kit.Button because its listener
                    // belongs to the handler created on this same object.
                    sirenButton.AddComponent<Button>().onClick.AddListener(siren.EnableSirenSound);
                    siren._sirenSound = hud._policeSiren;
                    siren._PlayerHandler = handler;
                }
            }
            // Added in every mode, whirlpool included, so the ChangeCar button always finds two
            // handlers.
            CarChangeButtonHandler carChange = carChanges[player] = modeObject.AddComponent<CarChangeButtonHandler>();
            carChange._playerCars = cars;
            carChange._canvasFadeIn = fade;
            carChange._GamePlayHud = hud;
        }
        // One button serves both modes; the other mode's handler never woke and does nothing.
        Button("ChangeCar", controls, () => { carChanges[0].ChangeCar(); carChanges[1].ChangeCar(); });

        // The enemies: per mode a group for each of levels 3 to 10, shown when the objective closes.
        GameObject enemyModes = New("EnemyModeHandler");
        hud._LevelLoader = enemyModes.AddComponent<EnemyModeHandler>();
        // Index 0 holds the police mode's enemies and index 1 the gangster mode's; both start
        // inactive.
        hud._LevelLoader._EnemyMode = new[] { New("PoliceEnemies", enemyModes, false), New("GangsterEnemies", enemyModes, false) };
        // _enemies[0] is the Level3 group and _enemies[7] is Level10, and each group holds
        // enemiesPerLevel[level] cars, so Level5 holds 2.
        foreach (GameObject enemyMode in hud._LevelLoader._EnemyMode)
            enemyMode.AddComponent<EnemyHandler>()._enemies = Enumerable.Range(3, 8).Select(level =>
            {
                GameObject group = New("Level" + level, enemyMode, false);
                // Enemy i sits at x = -100 - 10i and z 50, so Enemy1 is at -110 and Enemy3 at
                // -130.
                for (int i = 1; i <= enemiesPerLevel[level]; i++)
                    EnemyCar("Enemy" + i, group).At(-100 - 10 * i, 0, 50);
                return group;
            }).ToArray();
        if (mode == "free")
            AddFreeMode(backMirror);
        else
            New("LevelTask").AddComponent<LevelBaseTask>()._enemiesPerLevel = enemiesPerLevel;
        if (mode == "tutorial")
            AddTutorial(hud);

        // The scenery: city and offroad sets, whose first pieces hold the checkpoints of levels 1 and 2.
        GameObject sceneries = New("Sceneries");
        GameObject city = New("City", sceneries, false), offroad = New("Offroad", sceneries, false);
        // City checkpoints run at x 0 and offroad ones at x 500; each start piece is made first,
        // so it is the first child of its set.
        Checkpoints(New("CityStart", city, false), 0, controls, points);
        Checkpoints(New("OffroadStart", offroad, false), 500, controls, points);
        EnviormentHandler enviorment = New("EnviormentHandler").AddComponent<EnviormentHandler>();
        enviorment._enviorment = New("World", null, false);
        enviorment._tempCamera = New("TempCamera").transform;
        enviorment._enviormentOn = sceneries;
        // custom_script receives the same sceneries object that EnviormentHandler turns on.
        New("CustomScript").AddComponent<custom_script>().enviorment = sceneries;
        GameObject fixedObstacles = New("FixedObstacles");
        // One inactive obstacle per level, created in order, so FixedObstacle n is child n - 1.
        for (int level = 1; level <= 10; level++)
            New("FixedObstacle" + level, fixedObstacles, false);
        fixedObstacles.AddComponent<FixedObstacleHandler>();
        // Four cones at z 10, 20, 30 and 40, all placed under the parent at x -200.
        GameObject randomObstacles = New("RandomObstacles").At(-200, 0, 0);
        for (int i = 1; i <= 4; i++)
            New("Cone" + i, randomObstacles, false).At(0, 0, 10 * i);
        ObstaclesHandler obstacles = randomObstacles.AddComponent<ObstaclesHandler>();
        obstacles.start = 2;
        obstacles.end = 5;
        // A solid box worth 20 points that explodes, with its explosion child kept hidden until
        // then.
        ProbesDamage barrel = Obstacle("Barrel", -30, false);
        barrel.winningPoints = 20;
        barrel.shouldExploid = true;
        barrel.Explosion = New("Explosion", barrel.gameObject, false);
        Obstacle("CrashCar", -60, false).isSpeedDependent = true;
        // Unlike the barrel and crash car, the ramp's box is a trigger, so cars pass through it.
        Obstacle("Ramp", -90, true).winningPoints = 50;
        // A 10-unit box 50 below the ground, tagged so scripts can tell it from the other
        // colliders.
        Box(New("DeathCollider", tag: "DeathCollider").At(0, -50, 0), 10);
        New("FinalBarrier").AddComponent<final_barrier>();

        // The weapons: the minigun aims along its first child, the launcher at its first child.
        GameObject gun = New("Gun", tag: "gun").At(0, 1, 0);
        MiniGun_FireScript_Handler minigun = gun.AddComponent<MiniGun_FireScript_Handler>();
        // Made before Rotator so it stays the gun's first child, 40 units ahead.
        New("AimPoint", gun).At(0, 0, 40);
        minigun.miniGun_FrontSideRotator = New("Rotator", gun);
        New("Muzzle", minigun.miniGun_FrontSideRotator).AddComponent<MeshRenderer>().enabled = false;
        minigun.bulletTracer = New("Tracer", gun);
        minigun.bulletTracer.AddComponent<ParticleSystem>();
        minigun.miniGunFiring = new AudioClip("minigun");
        minigun.barrelRotationSpeed = 720;
        // The gun's AudioSource starts with no clip; the firing sound is held separately in
        // miniGunFiring.
        Audio(gun, null);
        gun.AddComponent<WeaponSetupScript>()._miniGun = minigun;
        GameObject launcher = New("RocketLauncher").At(0, 1, 0);
        // The launcher's only child, 20 units ahead.
        New("RocketAim", launcher).At(0, 0, 20);
        GameObject blast = New("RocketBlast");
        // A 10-unit trigger box, so the blast overlaps cars instead of pushing them.
        Box(blast, 10, true);
        blast.AddComponent<RocketDamage_AreaHandler>();
        launcher.AddComponent<LauncherMechanics_Handler>()._rocketBlast = Engine.MakePrefab(blast);
    }

    /// <summary>
    /// Each car starts inactive and tagged Player under its mode object.
    /// </summary>
    static GameObject PlayerCar(string name, GameObject parent, GameObject backMirror)
    {
        GameObject car = New(name, parent, false, "Player");
        // The first child shows when the last checkpoint is passed.
        New("Celebration", car, false);
        HealthScript health = car.AddComponent<HealthScript>();
        // Ten entries, 100 + 10 per index: index 0 gives 100 and index 9 gives 190.
        health._playerhealthPerLevel = PerLevel(10, level => 100 + 10 * level);
        // Both start at 100, the index-0 value of the table above.
        health.startingHealth = health.currentHealth = 100;
        health.SmokeParticle = New("Smoke", car, false);
        health.BackCameraObject = backMirror;
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<Rigidbody>();
        car.AddComponent<GamePlayController>();
        Box(car, 4);
        return car;
    }

    /// <summary>
    /// Unlike player cars, enemy cars start active and tagged Enemy; free mode also builds its wave
    /// prefabs with this method, with no parent.
    /// </summary>
    static GameObject EnemyCar(string name, GameObject parent)
    {
        GameObject car = New(name, parent, tag: "Enemy");
        HealthScript health = car.AddComponent<HealthScript>();
        // Every level gives the same 100 health.
        health._playerhealthPerLevel = PerLevel(10, level => 100);
        health.HealthBar = New("HealthBar", car);
        health.SmokeParticle = New("Smoke", car, false);
        health.Wheel = New("Wheel", car);
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<RCC_AICarController>();
        car.AddComponent<EnemyDamage>()._damage = 30;
        Box(car, 4);
        return car;
    }

    /// <summary>
    /// Puts eleven checkpoints along z at 20 apart, from Checkpoint1 at z 20 to Checkpoint11 at z
    /// 220, all at the given x.
    /// </summary>
    static void Checkpoints(GameObject piece, float x, GameObject controls, GameObject points)
    {
        for (int i = 1; i <= 11; i++)
        {
            GameObject checkpoint = New("Checkpoint" + i, piece).At(x, 0, 20 * i);
            // A 6-unit trigger box, so cars drive through rather than hit it.
            Box(checkpoint, 6, true);
            Audio(checkpoint, "checkpoint");
            checkpoint.AddComponent<MeshRenderer>();
            // Each checkpoint gets its own map icon child.
            checkpoint.AddComponent<bl_MiniMapItem>().Icon = Picture("MapIcon", checkpoint);
            barrier_collider barrier = checkpoint.AddComponent<barrier_collider>();
            barrier.CarUi = controls;
            barrier.points_text = points;
        }
    }

    /// <summary>
    /// Places a 4-unit box at the given x on the scene root; trigger decides whether cars pass
    /// through it.
    /// </summary>
    static ProbesDamage Obstacle(string name, float x, bool trigger)
    {
        GameObject obstacle = New(name).At(x, 0, 0);
        Box(obstacle, 4, trigger);
        ProbesDamage probe = obstacle.AddComponent<ProbesDamage>();
        // Ten entries, each 2.
        probe.totalHitsCount = Enumerable.Repeat(2, 10).ToArray();
        return probe;
    }
}

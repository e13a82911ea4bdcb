/*
 * Plays whole game scenarios through GameTest's helpers. PlayLevel opens a numbered level,
 * optionally for a mode and with car and unlock options, and Do sends the commands tap, wait, move
 * x y z, hold and release. Obj and Active find objects by name. Each test then checks scene
 * objects, UI text and fills, audio, PlayerPrefs keys, Time.timeScale and Engine's log.
 * PlayerPrefs values set before PlayLevel, such as isLoacked keys and LEVELFAILCOUNTER, decide
 * what the started level offers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : GameTest
{
    /// <summary>
    /// These helpers read the first matching component of the named object, so a missing Text,
    /// Image, HealthScript or AudioSource fails with a null reference rather than with an
    /// assertion.
    /// </summary>
    static string TextOf(string name) => Obj(name).GetComponent<Text>().text;
    static float Fill(string name) => Obj(name).GetComponent<Image>().fillAmount;
    static HealthScript Health(string name) => Obj(name).GetComponent<HealthScript>();
    static bool Playing(string name) => Obj(name).GetComponent<AudioSource>().isPlaying;

    [Fact]
    public void ALevelStartsWithTheModesCarAtItsSpawnPointAndItsObjective()
    {
        PlayerPrefs.SetInt("isLoacked6", 0);
        PlayLevel(4, "Gangster", nextCars: 1, policeOpen: 1);
        Assert.True(Active("GangsterCar2"));
        Assert.False(Active("PoliceCar1") || Active("GangsterCar1"));
        // Vector3 equality is the stub's own, which is true when the two points lie within 1e-5
        // units, so float drift from the parent chain still passes.
        Assert.Equal(Obj("Spawn1").transform.position, Obj("GangsterCar2").transform.position);
        Assert.Equal(130, Health("GangsterCar2").currentHealth);
        Assert.True(Active("City") && !Active("CityStart") && !Active("Offroad"));
        Assert.True(Active("FixedObstacle4"));
        // Only the number of active cones among Cone1 to Cone4 is checked, and any count from two
        // to four passes.
        Assert.InRange(Enumerable.Range(1, 4).Count(i => Active("Cone" + i)), 2, 4);
        Assert.True(Active("ObjectiveDialog"));
        Assert.Equal("Escape the police: wreck their cars before the time is up.", TextOf("Objective"));
        Assert.False(Active("CarControls"));
        Assert.True(Playing("GangsterMusic"));
        Assert.False(Playing("PoliceMusic"));
        Assert.True(Active("Gun") && Obj("Fire").activeSelf);
        Assert.False(Obj("Siren").activeSelf);
    }

    [Fact]
    public void LevelTwoIsOffroadWithItsFirstPieceAndNoGun()
    {
        PlayLevel(2);
        Assert.Equal(Obj("Spawn10").transform.position, Obj("PoliceCar1").transform.position);
        Assert.True(Active("OffroadStart") && !Active("City"));
        Assert.True(Active("CheckpointObjective"));
        Assert.False(Active("ObjectiveDialog"));
        Assert.False(Active("Gun") || Active("Fire"));
        Assert.DoesNotContain(Enumerable.Range(1, 4), i => Active("Cone" + i));
    }

    [Fact]
    public void ClosingTheObjectiveStartsTheModesTimerAndBringsTheEnemies()
    {
        PlayLevel(4, "Gangster");
        Do("tap OK");
        Assert.True(Active("CarControls"));
        Assert.False(Active("ObjectiveDialog"));
        // The label shows minutes and seconds, so 02:09 is the gangster timer's 129 s right after
        // OK.
        Assert.Equal("02:09", TextOf("TimerLabel"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.True(Active("PoliceEnemies"));
        // Engine.log holds printed lines, and only the latest line starting with Ads is checked.
        Assert.Equal("Ads: banner hidden", Engine.log.Last(line => line.StartsWith("Ads")));
    }

    [Fact]
    public void TimeUpShowsItsReasonAndTheFailDialogTwoSecondsLater()
    {
        PlayLevel(1);
        Do("tap OK", "wait 35");
        Assert.Equal("00:34", TextOf("TimerLabel"));
        // With precision 1, xUnit rounds both values to one decimal, so any fill that rounds to
        // 0.5 passes after 35 s of waiting.
        Assert.Equal(0.5f, Fill("TimerBar"), 1);
        Do("wait 35.5");
        // A reasonOfLevelFail of 1 is the time-up case, while the ramming test expects 0 for a
        // wrecked car.
        Assert.Equal(1, Constant.reasonOfLevelFail);
        Assert.Equal("00:00", TextOf("TimerLabel"));
        Assert.Equal(0, Fill("TimerBar"));
        // The fail dialog appears 2 s after the timer reaches zero, so it is still hidden here and
        // shown after the next wait 2.
        Assert.False(Active("LevelFail"));
        Do("wait 2");
        Assert.True(Active("LevelFail") && Active("TimeUp") && !Active("Destroyed"));
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.False(Active("PoliceMusic") || Active("SirenSound") || Active("Player"));
        Assert.False(Obj("SkipLevel").GetComponent<Button>().interactable);
        // The first run took 35 + 35.5 = 70.5 s to empty the timer, plus 2 s for the dialog, so
        // 72.5 s after OK reproduce the fail. On this second fail SkipLevel turns interactable.
        Do("tap Restart", "wait 0.3", "tap OK", "wait 72.5");
        Assert.True(Obj("SkipLevel").GetComponent<Button>().interactable);
    }

    [Fact]
    public void CheckpointsCountUpAndTheEleventhCompletesTheLevel()
    {
        PlayLevel(1);
        // CrashCar placed on the first checkpoint's spot at z 20 must not set it off. It is then
        // moved aside to x -60 so that the Player's path is clear.
        Do("tap OK", "move CrashCar 0 0 20");
        Assert.False(Playing("Checkpoint1"));
        Assert.Equal("0/11", TextOf("Score"));
        Do("move CrashCar -60 0 0");
        for (int i = 1; i <= 11; i++)
        {
            // Checkpoint i sits at z 20 × i, so the eleventh is reached at z 220.
            Do("move Player 0 0 " + 20 * i);
            Assert.True(Playing("Checkpoint" + i));
            Assert.Contains(TextOf("Points"), new[] { "50", "60", "70", "80", "90" });
            // The 1.4 s wait gives the checkpoint time to switch itself and its first child off
            // and to update the score.
            Do("wait 1.4");
            Assert.False(Obj("Checkpoint" + i).activeSelf);
            Assert.False(Obj("Checkpoint" + i).transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(i + "/11", TextOf("Score"));
        }
        Assert.True(Obj("Celebration").activeSelf);
        Assert.False(Active("CarControls"));
        Do("wait 3");
        Assert.True(Active("LevelCompletePanel"));
        // The two spaces in the expected reward text are part of the label.
        Assert.Equal("REWARD  100", TextOf("Reward"));
        Assert.Equal(100, PlayerPrefs.GetInt(Constant.PlayerCoins));
        Assert.Equal(2, PlayerPrefs.GetInt(Constant.level));
        // A further 60 s with no time-up shows that a completed level's timer can no longer fail
        // it.
        Do("wait 60");
        Assert.False(Active("TimeUp") || Active("LevelFail"));

        Do("tap Next", "wait 0.1");
        Assert.Equal(Constant.HomeScreen, Application.loadedLevelName);
        Assert.True(Active("ModeScreen"));
    }

    [Fact]
    public void TheMinigunDamagesTheEnemyInLineUntilItIsDestroyed()
    {
        PlayLevel(3);
        // The enemy is held by reference so that its destruction can later be checked through the
        // stub's implicit bool, which is false for a destroyed object.
        GameObject enemy = Obj("GangsterEnemies").transform.GetChild(0).GetChild(0).gameObject;
        // The gun turned with the car: the barrel still spins about its own axis only.
        Obj("Gun").transform.rotation = Quaternion.Euler(0, 90, 0);
        Do("tap OK", "hold Fire", "wait 0.5");
        // The car's gun is turned 90 degrees and the enemy is not yet in line, so 0.5 s of fire
        // leave its health at 100.
        Assert.Equal(100, Health("Enemy1").currentHealth);
        // Turning forward by the Rotator's local rotation gives forward back within 1e-5, so the
        // barrel spins about its own z axis only.
        Assert.Equal(Vector3.forward, Obj("Rotator").transform.localRotation * Vector3.forward);
        Do("move Enemy1 0 1 15", "wait 0.6");
        Assert.InRange(Health("Enemy1").currentHealth, 1, 50);
        // The first child's z scale follows health over 100 and is compared to three decimals.
        Assert.Equal(Health("Enemy1").currentHealth / 100, Obj("Enemy1").transform.GetChild(0).localScale.z, 3);
        Assert.True(Obj("Enemy1").transform.GetChild(1).gameObject.activeSelf);
        Assert.True(Playing("Gun"));
        Do("wait 0.6");
        Assert.False(Health("Enemy1").enabled);
        Assert.Equal(0, Constant.EnemyTaskLevelBase);
        Assert.Equal("1/1", TextOf("Score"));
        Do("release Fire", "wait 6");
        // Assert.False takes the implicit bool here, which holds once the enemy object has been
        // destroyed.
        Assert.False(enemy);
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void EachRocketBlastTakesFiftyFromEveryEnemyInside()
    {
        PlayLevel(5);
        // The first rocket reaches only Enemy1 at 0 1 20, taking it from 100 to 50, while Enemy2
        // keeps 100.
        Do("tap OK", "move Enemy1 0 1 20", "tap Rocket");
        Assert.Equal(50, Health("Enemy1").currentHealth);
        Assert.Equal(100, Health("Enemy2").currentHealth);
        Do("wait 2");
        Assert.DoesNotContain(Engine.Objects, go => go.name == "RocketBlast(Clone)");
        // With Enemy2 at 3 1 22 the second blast reaches both enemies: Enemy1 goes from 50 to 0
        // and Enemy2 from 100 to 50.
        Do("move Enemy2 3 1 22", "tap Rocket");
        Assert.Equal(0, Health("Enemy1").currentHealth);
        Assert.Equal(50, Health("Enemy2").currentHealth);
    }

    [Fact]
    public void ObstaclesDamageTheCarAndScoreUpToTheLevelsHitCount()
    {
        // Level 3 replayed with all ten levels done.
        PlayLevel(3, policeOpen: 11);
        Do("tap OK", "move Player -30 0 0");
        Assert.Equal(90, Health("PoliceCar1").currentHealth);
        Assert.Equal("20/1", TextOf("Score"));
        Assert.Equal("+20", Obj("ScorePopup(Clone)").GetComponentInChildren<Text>().text);
        Assert.True(Active("Explosion"));
        Do("wait 3");
        Assert.False(Active("Explosion"));
        Assert.DoesNotContain(Engine.Objects, go => go.name == "ScorePopup(Clone)");
        // Two more hits, with a return to 0 0 0 before each, take health from 90 to 60 and the
        // score from 20 to 40.
        Do("move Player 0 0 0", "move Player -30 0 0", "wait 3", "move Player 0 0 0", "move Player -30 0 0");
        Assert.Equal(60, Health("PoliceCar1").currentHealth);
        Assert.Equal("40/1", TextOf("Score"));

        // Hit at 0.2 units a frame: 21.6 km/h, so 21 damage and points.
        Do("move Player -55.9 0 0", "move Player -56.1 0 0");
        Assert.Equal(39, Health("PoliceCar1").currentHealth);
        Assert.Equal("61/1", TextOf("Score"));

        // A hit at x -90 after 1.5 s shows a +50 popup but leaves the score at 61, and repeating
        // that hit 2 s later spawns no popup.
        Do("wait 1.5", "move Player -90 0 0");
        Assert.Equal("+50", Obj("ScorePopup(Clone)").GetComponentInChildren<Text>().text);
        Assert.Equal("61/1", TextOf("Score"));
        Do("move Player 0 0 0", "wait 2", "move Player -90 0 0");
        Assert.DoesNotContain(Engine.Objects, go => go.name == "ScorePopup(Clone)");
    }

    [Fact]
    public void RammingEnemiesWearTheCarDownToTheFailDialog()
    {
        PlayLevel(3);
        Do("tap OK");
        for (int ram = 1; ram <= 4; ram++)
            Do("move Enemy1 0 0 0", "move Enemy1 -110 0 50");
        Assert.Equal(0, Health("PoliceCar1").currentHealth);
        Assert.Equal(0, Fill("HealthBar"));
        Assert.True(Active("LowHealth"));
        // The crash slows time to half for 2 s, so the dialog's 2 s take 4; a ram on the wreck
        // counts no second fail.
        Do("move Enemy1 0 0 0", "move Enemy1 -110 0 50", "move Enemy1 0 0 0", "wait 4");
        Assert.Equal(0, Constant.reasonOfLevelFail);
        Assert.True(Active("LevelFail") && Active("Destroyed"));
        Assert.False(Obj("SkipLevel").GetComponent<Button>().interactable);
        Assert.False(Active("Enemy1"));
    }

    [Fact]
    public void ClearingLevelTenShowsTheMissionAndAReplayOpensNothingButRateUs()
    {
        PlayLevel(10, "Gangster");
        Do("tap OK", "move Enemy1 0 1 20", "move Enemy2 0 1 21", "move Enemy3 0 1 22", "tap Rocket", "tap Rocket", "tap Rocket", "wait 7");
        Assert.True(Active("MissionCompletePanel") && !Active("LevelCompletePanel"));
        Assert.Equal("The police gave up the chase.", TextOf("MissionText"));
        Assert.Equal("REWARD  1000", TextOf("Reward"));
        Assert.Equal(1000, PlayerPrefs.GetInt(Constant.PlayerCoins));
        Assert.Equal(11, PlayerPrefs.GetInt(Constant.levelGangster));
        Assert.False(Active("GangsterMusic") || Active("Map") || Active("RateUsDialog"));

        // The replay reaches gangster level 3 through the menus and waits 0.3 s for loading before
        // OK.
        Do("tap Home", "wait 0.1", "tap Play", "tap Gangster", "tap Select", "tap Level3", "wait 0.3", "tap OK");
        Do("move Enemy1 0 1 20", "tap Rocket", "tap Rocket", "tap Rocket", "wait 7");
        Assert.True(Active("LevelCompletePanel"));
        // Replaying an earlier level leaves levelGangster at 11 and brings up the rate-us dialog,
        // and Later then stores RateUsStatus 1.
        Assert.Equal(11, PlayerPrefs.GetInt(Constant.levelGangster));
        Assert.True(Active("RateUsDialog"));
        Do("tap Later");
        Assert.False(Active("RateUsDialog"));
        Assert.Equal(1, PlayerPrefs.GetInt("RateUsStatus"));
    }

    [Fact]
    public void PauseFreezesTimeAndRestartAndHomeLeaveThroughTheLoadingScreen()
    {
        PlayLevel(1);
        Do("tap OK", "tap Pause");
        // Pause uses the same 0.0001 time scale as the fail screen, not 0.
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.True(Active("PauseDialog") && !Active("CarControls"));
        Do("tap Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Active("CarControls") && Active("Map") && !Active("PauseDialog"));
        Do("move Player 0 0 20", "tap Pause", "tap Restart", "wait 0.3");
        Assert.Equal(Constant.GameplayScreen, Application.loadedLevelName);
        // Restarting reloads GameplayScreen, so the checkpoint passed at z 20 before pausing no
        // longer counts.
        Assert.Equal("0/11", TextOf("Score"));
        Assert.True(Active("CheckpointObjective"));
        Do("tap OK", "tap Pause", "tap Home", "wait 0.1");
        Assert.Equal(Constant.HomeScreen, Application.loadedLevelName);
        // Leaving for home restores the time scale to 1.
        Assert.Equal(1, Time.timeScale);
        Assert.True(Active("PlayScreen"));
    }

    [Fact]
    public void AWatchedVideoRevivesTheDrivenCarAndTheEnemiesAndASecondFailOffersTheSkip()
    {
        PlayerPrefs.SetInt("isLoacked1", 0);
        PlayLevel(3);
        // After switching to PoliceCar2, 92.5 s cover level 3's timer and the 2 s fail delay.
        Do("tap OK", "tap ChangeCar", "wait 92.5");
        Assert.False(Active("PoliceCar2") || Active("Enemy1"));
        Do("tap Revive");
        Assert.Equal(1, Time.timeScale);
        // Revive restores the driven car, PoliceCar2, to 60 health at height 3. The fail dialog
        // stays up for one more second.
        Assert.Equal(60, Health("PoliceCar2").currentHealth);
        Assert.Equal(3, Obj("PoliceCar2").transform.position.y);
        Assert.True(Active("LevelFail"));
        Do("wait 1");
        Assert.False(Active("LevelFail") || Active("PoliceCar1"));
        Assert.True(Active("CarControls") && Active("PoliceCar2") && Active("Enemy1"));

        // Obstacle hits, the last being the fast one from -55.9 to -56.1, wreck the revived car.
        // As a second fail this makes SkipLevel interactable, and skipping level 3 stores level 4.
        Do("move Player -30 0 0", "move Player 0 0 0", "wait 3", "move Player -30 0 0", "move Player -55.9 0 0", "move Player -56.1 0 0", "wait 4");
        Assert.True(Active("Destroyed") && !Active("TimeUp"));
        Assert.True(Obj("SkipLevel").GetComponent<Button>().interactable);
        Do("tap SkipLevel");
        Assert.Equal(4, PlayerPrefs.GetInt(Constant.level));
    }

    [Fact]
    public void SkippingAGangsterLevelOpensTheGangstersNextLevel()
    {
        // LEVELFAILCOUNTER 1 makes this the second fail, so the skip is offered at once. The
        // gangster car starts at 130 health, and five rams are used here against four for the
        // police car's 100.
        PlayerPrefs.SetInt("LEVELFAILCOUNTER", 1);
        PlayLevel(3, "Gangster");
        Do("tap OK");
        for (int ram = 1; ram <= 5; ram++)
            Do("move Enemy1 0 0 0", "move Enemy1 -110 0 50");
        Do("wait 4", "tap SkipLevel");
        Assert.Equal(4, PlayerPrefs.GetInt(Constant.levelGangster));
        // The skip raises only the gangster progress, and Constant.level stays at 3.
        Assert.Equal(3, PlayerPrefs.GetInt(Constant.level));
    }

    [Fact]
    public void MirrorSirenAndCarChangeToggleInPlace()
    {
        PlayerPrefs.SetInt("isLoacked1", 0);
        PlayLevel(3);
        Do("tap OK", "tap BackMirror");
        Assert.True(Active("BackMirrorCamera") && Active("BackMirrorOff") && !Active("BackMirror"));
        Do("tap BackMirrorOff");
        Assert.False(Active("BackMirrorCamera") || Active("BackMirrorOff"));
        Do("tap Siren");
        Assert.True(Playing("SirenSound") && Active("SirenLights"));
        Do("tap Siren");
        Assert.False(Active("SirenSound") || Active("SirenLights"));

        Do("move Player -30 0 0", "move Player 5 0 5", "tap ChangeCar");
        Assert.True(Active("PoliceCar2") && !Active("PoliceCar1") && Active("FadeCanvas"));
        // The new car takes the old one's position and full health and is handed to the mobile
        // buttons. The camera sits at (5, 0, 5) + (0, 3, -8) = (5, 3, -3).
        Assert.Equal(new Vector3(5, 0, 5), Obj("PoliceCar2").transform.position);
        Assert.Equal(1, Fill("HealthBar"));
        Assert.Same(Obj("PoliceCar2").GetComponent<RCC_CarControllerV3>(), RCC_MobileButtons.RCC_MobileButtonsInstance.carController);
        Assert.Equal(new Vector3(5, 3, -3), Obj("RCCCamera").transform.position);
        Do("wait 1");
        Assert.False(Active("FadeCanvas"));
        Do("tap ChangeCar");
        Assert.True(Active("PoliceCar1"));
        // Switching back shows the first car's earlier damage from the obstacle hit as a fill of
        // 0.75.
        Assert.Equal(0.75f, Fill("HealthBar"));
    }

    [Fact]
    public void StartCameraGoesAndTheOtherButtonsAndTheDeathColliderAct()
    {
        PlayLevel(1);
        Assert.True(Active("StartCamera"));
        Do("wait 1");
        Assert.False(Active("StartCamera"));
        Do("tap OK", "tap EmptyBarrel");
        Assert.True(Playing("EmptyBarrel"));
        Do("tap AmbientLight", "tap Pause", "tap MoreGames", "tap Resume");
        // The red value is compared exactly, so the stored float must equal 49/255f.
        Assert.Equal(49 / 255f, RenderSettings.ambientLight.r);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Example%20Developer&hl=en", Engine.log);
        Do("move Player 0 -50 0");
        // Dropping to y -50 reaches the death collider, which sets the time scale to 0.01.
        Assert.Equal(0.01f, Time.timeScale);
    }
}

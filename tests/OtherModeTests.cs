/*
 * Plays gameplay in the variants that Host's constructor argument selects, reaching levels through
 * PlayLevel or Boot and menu taps, and also runs a sample tween scene. Each variant test swaps in
 * its own host before anything starts, since PlayLevel and Boot start whichever host is set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OtherModeTests : GameTest
{
    static string TextOf(string name) => Obj(name).GetComponent<Text>().text;

    [Fact]
    public void FreeModeShowsTheGarageAfterAWaveThenSpawnsTwoCarsAndHeals()
    {
        host = new Host("free");
        PlayLevel(3);
        Do("tap OK", "move Player -30 0 0", "move Player 0 0 0", "tap BackMirror");
        Do("move Enemy1 0 1 20", "tap Rocket", "tap Rocket", "tap Rocket");
        // The kill halves time for 2 s, so the garage's 4 s take 6.
        Do("wait 5.9");
        // At 5.9 s the kill has raised the enemy task to 2 but the HUD still shows; 0.2 s later
        // the garage has taken over.
        Assert.Equal(2, Constant.EnemyTaskLevelBase);
        Assert.True(Active("Hud"));
        Do("wait 0.2");
        Assert.False(Active("Hud") || Active("RCCCamera") || Active("BackMirrorCamera"));
        Assert.True(Active("GarageCamera") && Active("WaveCarAnimation1"));
        Assert.True(Obj("GarageCamera").GetComponent<Animation>().isPlaying);
        // One second into the garage its sound is playing and no wave cars exist yet; nine more
        // seconds end the garage.
        Do("wait 1");
        Assert.Equal("garage show", Obj("SoundSource").GetComponent<AudioSource>().clip.name);
        Assert.DoesNotContain(Engine.Objects, go => go.name.StartsWith("WaveEnemy"));
        Do("wait 9");
        Assert.True(Active("Hud") && Active("RCCCamera") && Active("BackMirrorCamera"));
        Assert.False(Active("GarageCamera") || Active("WaveCarAnimation1"));
        // The two wave cars appear at these fixed points, and the player's car has healed to about
        // 117.
        Assert.Equal(new[] { new Vector3(-100, 0, 80), new Vector3(-120, 0, 80) },
            Engine.Objects.Where(go => go.name.StartsWith("WaveEnemy")).Select(go => go.transform.position));
        Assert.Equal(117, Obj("PoliceCar1").GetComponent<HealthScript>().currentHealth, 3);
    }

    [Fact]
    public void TheTutorialTypesItsObjectiveAndHoldsTheCarUntilItCloses()
    {
        host = new Host("tutorial");
        PlayLevel(3);
        Rigidbody car = Obj("PoliceCar1").GetComponent<Rigidbody>();
        // The tutorial places the car at (0,0,-20) and holds it kinematic while the dialog is
        // open.
        Assert.Equal(new Vector3(0, 0, -20), car.transform.position);
        Assert.True(car.isKinematic);
        Assert.False(Active("Fire") || Active("BulletCount") || Active("Map"));
        string objective = "\n\nHit the car in front of you to destroy it.";
        // The text shown so far is a prefix of the objective, which types out over about three
        // seconds; OK appears after one.
        Assert.StartsWith(TextOf("TutorialText"), objective);
        Assert.False(Active("OK"));
        Do("wait 1");
        Assert.True(Active("OK"));
        Assert.True(TextOf("TutorialText").Length > objective.Length / 3);
        Do("wait 2");
        Assert.Equal(objective, TextOf("TutorialText"));

        Do("tap OK");
        Assert.False(Active("TutorialDialog"));
        // Closing the dialog frees the car and sets the enemy task to 1, which drops to 0 within
        // 1.5 s; the level completes 3 s later.
        Assert.False(car.isKinematic);
        Assert.False(LevelBaseTask.rollBack);
        Assert.Equal(1, Constant.EnemyTaskLevelBase);
        Do("wait 1.5");
        Assert.Equal(0, Constant.EnemyTaskLevelBase);
        Do("wait 3");
        Assert.True(Active("LevelComplete"));

        // Their callers are not among the scripts, so the test calls the tutorial's later steps.
        TutorialScript tutorial = Object.FindObjectOfType<TutorialScript>();
        tutorial.SpawnBullet();
        // SpawnBullet puts out BulletBox9, and eight seconds after FireBulletsOnCarDialog the
        // dialog reopens with the bullet lines.
        Assert.True(Active("BulletBox9"));
        tutorial.FireBulletsOnCarDialog();
        Do("wait 8");
        Assert.True(Active("TutorialDialog"));
        Assert.EndsWith("\nYou got bullets.\nNow you can shoot opponents with them.\nTarget the enemy shown in the map.", TextOf("TutorialText"));
    }

    [Fact]
    public void TheWhirlpoolLevelActivatesTheSavedCarWithItsTableHealthUntilStart()
    {
        host = new Host("whirlpool");
        PlayerPrefs.SetInt(Constant.level, 3);
        // Car 2 is saved unlocked so that NextCar can select it for level 3.
        PlayerPrefs.SetInt("isLoacked1", 0);
        Boot();
        Do("tap Play", "tap Police", "tap NextCar", "tap Select", "tap Level3");
        HealthScript car = Obj("PoliceCar2").GetComponent<HealthScript>();
        Assert.True(Active("PoliceCar2"));
        Assert.False(Active("PoliceCar1") || Active("Siren"));
        // startingHealth reads 150 right after loading and 120 by 0.1 s.
        Assert.Equal(150, car.startingHealth);
        Do("wait 0.1");
        Assert.Equal(120, car.startingHealth);
    }

    [Fact]
    public void TheSampleTweensMoveAndRockAndItsInfoButtonOpensTheSite()
    {
        host.Start("Sample");
        Transform move = Obj("MoveSample").transform, rotate = Obj("RotateSample").transform;
        // The move tween is between x 0.5 and 1.5 at 0.6 s, reaches 2 at 1.1 s, and is back at 0
        // by 2.1 s.
        Do("wait 0.6");
        Assert.InRange(move.position.x, 0.5f, 1.5f);
        Do("wait 0.5");
        Assert.Equal(2, move.position.x, 2);
        Assert.InRange(rotate.eulerAngles.x, 45, 91);
        Do("wait 1");
        Assert.Equal(0, move.position.x, 2);
        // The info label drawn by the GUI is tapped by its own text.
        Assert.Contains("[http://itween.pixelplacement.com]", Engine.GUIItems);
        Do("tap http://itween.pixelplacement.com");
        Assert.Contains("OpenURL: http://itween.pixelplacement.com", Engine.log);
    }
}

using System.Linq;
using UnityEngine;
using static Kit;

/// <summary>
/// What the scenes of the other modes hold beside the gameplay scene's objects (free mode's
/// waves, the tutorial), and the Sample scene of the tween examples.
/// </summary>
public partial class Host
{
    static void AddFreeMode(GameObject backMirror)
    {
        FreeModeScript free = New("FreeMode").AddComponent<FreeModeScript>();
        free.EnemyWaves = 5;
        free.WaveTask = new[] { 1, 2, 2, 2, 2 };
        free.BackCamera = backMirror;
        free.GarageCamera = New("GarageCamera", null, false);
        free.GarageCameraAnimation = free.GarageCamera.AddComponent<Animation>();
        free.CarAnimation = Enumerable.Range(1, 5).Select(wave => New("WaveCarAnimation" + wave, null, false)).ToArray();
        free.EnemyCars = Enumerable.Range(1, 8).Select(car => Engine.MakePrefab(EnemyCar("WaveEnemy" + car, null))).ToArray();
        free.EnemyCarPos = new[] { new Vector3(-100, 0, 80), new Vector3(-120, 0, 80) };
    }

    // After the player's cars, since TutorialScript takes the active one when it is enabled.
    static void AddTutorial(GamePlayHud hud)
    {
        hud.isTutorial = true;
        hud.TutorialObjectiveDialog = New("TutorialDialog", hud.gameObject);
        Label("TutorialText", hud.TutorialObjectiveDialog);
        Button("OK", hud.TutorialObjectiveDialog, hud.CloseObjectiveDialog);
        hud.BulletBoxes = Enumerable.Range(1, 9).Select(box => Picture("BulletBox" + box, hud.gameObject, false)).ToArray();
        TutorialScript tutorial = New("Tutorial").AddComponent<TutorialScript>();
        tutorial.Map = hud.Map;
        tutorial.CarPos = new[] { New("TutorialStart").At(0, 0, -20).transform, New("TutorialBullets").At(40, 0, 0).transform };
    }

    static void BuildSample()
    {
        New("MoveSample").AddComponent<MoveSample>();
        New("RotateSample").At(0, 0, 5).AddComponent<RotateSample>();
        New("SampleInfo").AddComponent<SampleInfo>();
    }
}

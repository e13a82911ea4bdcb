using System.Collections;
using UnityEngine;

/// <summary>
/// Sets the level's kill target and, on the enemy levels (3 and up), shows level complete once
/// when it reaches 0. RigidBodyBusiness holds the player car still until rollBack is set.
/// </summary>
public class LevelBaseTask : MonoBehaviour
{
    public static bool rollBack;
    // Indexed by level, like GamePlayHud._timePerLevel.
    public int[] _enemiesPerLevel;
    bool isLevelComplete;

    void Awake()
    {
        Constant.EnemyTaskLevelBase = _enemiesPerLevel[Constant.Selected_Level];
    }

    void Update()
    {
        if (Constant.Selected_Level > 2 && Constant.EnemyTaskLevelBase <= 0 && !isLevelComplete)
        {
            isLevelComplete = true;
            GamePlayHud.GPH.ShowLevelCompleteDialog();
        }
    }

    /// <summary>
    /// Keeps the player car kinematic until TutorialScript.HideObjectiveDialog sets rollBack.
    /// </summary>
    public IEnumerator RigidBodyBusiness()
    {
        Rigidbody playerBody = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
        playerBody.isKinematic = true;
        while (!rollBack)
        {
            yield return null;
        }
        playerBody.isKinematic = false;
        rollBack = false;
    }
}

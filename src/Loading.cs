using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On the loading screen: showing it loads Constant.CurrentScene.
/// </summary>
public class Loading : MonoBehaviour
{
    public static bool tutorialFinished;

    void OnEnable()
    {
        SceneManager.LoadScene(Constant.CurrentScene);
    }
}

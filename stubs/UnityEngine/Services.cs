// Stand-in for Unity's engine services: Time, PlayerPrefs (kept in memory for the run),
// Application, SceneManager, Input, Debug and print (standard output), GUILayout (a list the
// host shows), and the rendering and device calls, which do nothing or print.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static void Save() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }

        // Loading is done at once, so progress waits at 0.9 until activation is allowed.
        public float progress => isDone ? 1 : 0.9f;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Engine.Print("OpenURL: " + url);

        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);

        public static string loadedLevelName => Engine.activeScene;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString());
        public static void LogError(object message) => Engine.Print("Error: " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Engine.Print("PlayFullScreenMovie: " + path);
            return true;
        }
    }

    public class Material : Object { }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientLight;
    }

    public static class GUILayout
    {
        public static void Label(string text) => Engine.gui.Add(text);

        // True in the frame after the host taps the button with this text.
        public static bool Button(string text)
        {
            Engine.gui.Add("[" + text + "]");
            if (Engine.tappedGUIButton != text)
                return false;
            Engine.tappedGUIButton = null;
            return true;
        }

        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // The scenes are built by the host, which registers a builder for each name with Engine.AddScene.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { sceneName = sceneName };
            Engine.RequestLoad(operation);
            return operation;
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

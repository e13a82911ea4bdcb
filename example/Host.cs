/*
 * Runs the game's scenes without the editor: the constructor registers a builder per scene with
 * Engine, Start loads one and steps a frame, and Run turns a typed command into clicks, pointer
 * events, key presses, moves or frames. Frame steps Engine by FrameTime and then draws the GUI, so
 * each acting command advances game time by one 1/30 s step. Find, Path, Screen and Describe read
 * Engine.Objects for lookups and reports, and Main feeds each stdin line to Run until input ends.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The example host: it does Unity's part for the game's scripts. It registers a builder for
/// each scene, loads the first one, runs frames at 30 a second of game time and takes typed
/// commands (tap, hold, release, key, move, wait, show).
/// </summary>
public partial class Host
{
    /// <summary>
    /// About 0.0333 seconds per step.
    /// </summary>
    public const float FrameTime = 1f / 30;
    const string Usage = "commands: tap NAME, hold NAME, release NAME, key NAME, move NAME x y z, wait S, show [NAME]\n";

    // The gameplay scene's mode: null for the levels, or free, tutorial or whirlpool.
    public Host(string gamePlayMode = null)
    {
        Engine.AddScene("Splash", BuildSplash);
        Engine.AddScene("GameState", BuildGameState);
        Engine.AddScene(Constant.HomeScreen, BuildMainMenu);
        // The lambda keeps the mode, so every reload of the gameplay scene is built the same way.
        Engine.AddScene(Constant.GameplayScreen, () => BuildGamePlay(gamePlayMode));
        Engine.AddScene("Sample", BuildSample);
    }

    public static void Main(string[] args)
    {
        // The first argument names the start scene and the second the gameplay mode; with neither,
        // the host starts at Splash in the level mode.
        var host = new Host(args.Length > 1 ? args[1] : null);
        host.Start(args.Length > 0 ? args[0] : "Splash");
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(host.Run(line));
    }

    public void Start(string scene)
    {
        Engine.LoadScene(scene);
        Frame();
    }

    public string Run(string command)
    {
        // Empty entries are dropped, so extra spaces between words don't count as words.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        // Rejoins the rest with single spaces, so a name made of several words survives.
        string name = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "tap":
                return Tap(name);
            case "hold":
            case "release":
                EventTrigger trigger = Find(name)?.GetComponent<EventTrigger>();
                if (trigger == null)
                    return "no active object " + name + " with an EventTrigger\n";
                if (words[0] == "hold")
                    Engine.Run(() => trigger.OnPointerDown(new PointerEventData()));
                else
                    Engine.Run(() => trigger.OnPointerUp(new PointerEventData()));
                break;
            case "key":
                // An unknown key name makes Enum.Parse throw before any frame runs.
                Engine.PressKey(Enum.Parse<KeyCode>(name));
                break;
            case "move":
                // Only words[1] is the name here, so move takes a one-word name and exactly three
                // numbers after it.
                if (words.Length < 5)
                    return Usage;
                GameObject target = Find(words[1]);
                if (target == null)
                    return "no active object " + words[1] + "\n";
                target.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "wait":
                // Returns straight away because Wait has already stepped its own frames.
                Wait(Number(name));
                return "";
            case "show":
                return name.Length == 0 ? Screen() : Describe(name);
            default:
                return Usage;
        }
        // One frame after hold, release, key and move, so their effect shows in the next report.
        Frame();
        return "";
    }

    public void Wait(float seconds)
    {
        // Rounds seconds to whole frames: 1 second gives 30, 0.05 gives 1.5, which rounds to 2,
        // and 0.01 gives none.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            Frame();
    }

    /// <summary>
    /// Invariant culture, so decimals always use a dot, as in 1.5.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    void Frame()
    {
        Engine.Step(FrameTime);
        Engine.DrawGUI();
    }

    // Clicks the Button of the active object NAME, or else the GUILayout button with that text.
    string Tap(string name)
    {
        // Takes the first active object of that name whose Button is enabled.
        Button button = Engine.Objects.Where(go => go.name == name && go.activeInHierarchy)
            .Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled);
        if (button != null)
        {
            // Reports and returns without a frame, so nothing advances.
            if (!button.interactable)
                return name + " is not interactable\n";
            Engine.Run(button.onClick.Invoke);
        }
        else if (Engine.GUIItems.Contains("[" + name + "]"))
            Engine.TapGUIButton(name);
        else
            return "no active button " + name + "\n";
        Frame();
        return "";
    }

    // The active object of that name or tag.
    public static GameObject Find(string name)
        => Engine.Objects.FirstOrDefault(go => (go.name == name || go.tag == name) && go.activeInHierarchy);

    /// <summary>
    /// Joins the names from the root down, such as Hud/PauseDialog/Resume.
    /// </summary>
    static string Path(GameObject go)
        => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

    // Time.timeScale, every active object with a Text, an Image, a Button or a playing
    // AudioSource, and the OnGUI labels and buttons.
    string Screen()
    {
        var lines = new List<string> { "timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture) };
        foreach (GameObject go in Engine.Objects.Where(go => go.activeInHierarchy))
        {
            var parts = new List<string>();
            if (go.GetComponent<Text>() is Text text && text.enabled)
                parts.Add("text \"" + text.text.Replace("\n", "\\n") + "\"");
            if (go.GetComponent<Image>() is Image image && image.enabled)
                parts.Add("fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            if (go.GetComponent<Button>() is Button button && button.enabled)
                parts.Add(button.interactable ? "button" : "button (not interactable)");
            if (go.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying)
                parts.Add("playing " + audio.clip?.name);
            if (parts.Count > 0)
                lines.Add(Path(go) + ": " + string.Join(", ", parts));
        }
        lines.AddRange(Engine.GUIItems.Select(item => "gui: " + item.Replace("\n", "\\n")));
        return string.Join("\n", lines) + "\n";
    }

    static string Describe(string name)
    {
        // Falls back to inactive objects, so hidden dialogs can still be inspected.
        GameObject go = Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name || o.tag == name);
        if (go == null)
            return "no object " + name + "\n";
        return Path(go) + ": active " + go.activeInHierarchy + ", position " + go.transform.position
            + ", rotation " + go.transform.eulerAngles + ", scale " + go.transform.localScale + "\n";
    }
}

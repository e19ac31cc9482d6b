using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: does the Unity host's part. It registers the scenes, loads scene 0, reads a player's
/// commands a line at a time, runs frames and prints what a player would see and hear.
/// </summary>
public static class Example
{
    const float FrameTime = 1f / 60;

    public const string Help = "commands: hold KEY, release KEY, press KEY, click 0|1, axis H V, button NAME, wait SECONDS";

    public static void Main()
    {
        Boot();
        Console.WriteLine(Help);
        Flush();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Flush();
        }
    }

    /// <summary>A new game at the main menu.</summary>
    public static void Boot()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(0);
        Frames(1);
    }

    /// <summary>Runs one command, then the frames it takes: one, or as many as a wait lasts.</summary>
    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "hold": Input.Hold(arg); break;
            case "release": Input.Release(arg); break;
            case "press":
                Input.Hold(arg);
                Frames(1);
                Input.Release(arg);
                break;
            case "click": Input.Click(int.Parse(arg)); break;
            case "axis":
                float[] axes = arg.Split(' ').Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
                Input.SetAxis("Horizontal", axes[0]);
                Input.SetAxis("Vertical", axes[1]);
                break;
            case "button": Click(arg); break;
            case "wait":
                Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FrameTime));
                return;
            default:
                Engine.Say(Help);
                return;
        }
        Frames(1);
    }

    /// <summary>Clicks a shown, interactable button by name, as its onClick does.</summary>
    static void Click(string name)
    {
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name && b.interactable);
        if (button == null) Engine.Say($"no button \"{name}\" to click");
        else button.onClick.Invoke();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quitRequested; i++)
        {
            Engine.Frame(FrameTime);
            if (Engine.sceneLoaded)
            {
                // The new scene's first frame sets it up; what it shows is listed after.
                Engine.quiet = true;
                Engine.Frame(FrameTime);
                Engine.quiet = false;
                Describe();
            }
        }
    }

    static string Where(GameObject go) =>
        $"({Math.Round(go.transform.position.x, 1) + 0.0}, {Math.Round(go.transform.position.z, 1) + 0.0})";

    /// <summary>What stands in the scene, at (x, z), and what the screen shows.</summary>
    static void Describe()
    {
        var things = Object.FindObjectsOfType<Collider>().Select(c => c.transform.root.gameObject).Distinct().ToList();
        if (things.Any()) Engine.Say("you see: " + string.Join(", ", things.Select(go => go.name + " " + Where(go))));
        var shown = Scenes.screen.Tree(false).Where(go => go.transform.parent == Scenes.screen.transform && !go.GetComponent<Button>());
        Engine.Say("on screen: " + string.Join(", ", shown.Select(go => go.name)));
        Engine.Say("buttons: " + string.Join(", ", Object.FindObjectsOfType<Button>().Select(b => b.gameObject.name + (b.interactable ? "" : " (locked)"))));
    }

    /// <summary>The theme that is heard: playing and not muted.</summary>
    public static string Theme()
    {
        AudioManager audio = AudioManager.instance;
        Sounds theme = audio ? audio.sounds.FirstOrDefault(s => s.name.StartsWith("Theme") && s.source.isPlaying && !s.source.mute) : null;
        return theme?.name ?? "none";
    }

    /// <summary>Scene, time scale, cursor, the theme heard, and the player's place, lives and hands.</summary>
    public static string Status()
    {
        string status = $"[{SceneManager.GetActiveScene().name} | time x{Time.timeScale} | cursor {Cursor.lockState}{(Cursor.visible ? "" : ", hidden")} | theme {Theme()}";
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player) status += " | player " + Where(player);
        PlayerStats stats = player ? player.GetComponent<PlayerStats>() : null;
        if (stats) status += $" | lives {stats.playerLife}";
        PickUp hands = player ? player.GetComponent<PickUp>() : null;
        if (hands) status += hands.isHolding ? " | carrying " + hands.selectedObject.name : " | hands empty";
        return status + "]";
    }

    static void Flush()
    {
        Engine.Lines.ForEach(Console.WriteLine);
        Engine.Lines.Clear();
        Console.WriteLine(Status());
    }
}

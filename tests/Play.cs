using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one per process: games run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a new game from the start's main menu, through its commands.</summary>
public abstract class Play
{
    protected Play()
    {
        GameManager.unlockLevel2 = GameManager.unlockLevel3 = false;
        MainMenu.isInLevel1 = MainMenu.isInLevel2 = false;
        TutorielManager.tutorielDone = TutoNiveau2.tutorielDone2 = false;
        Example.Boot();
    }

    /// <summary>Runs the commands and returns what they printed; no script may fail.</summary>
    protected static List<string> Do(params string[] commands)
    {
        Engine.Lines.Clear();
        foreach (string command in commands) Example.Command(command);
        Assert.DoesNotContain(Engine.Lines, line => line.StartsWith("error"));
        return Engine.Lines.ToList();
    }

    protected static List<string> Walk(string axes, string seconds) => Do("axis " + axes, "wait " + seconds, "axis 0 0");

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static T Get<T>(string name) where T : Component =>
        Object.FindObjectsOfType<T>().Single(c => c.gameObject.name == name);

    protected static PickUp Hands => Get<PickUp>("Joe");

    /// <summary>Level 1 to 3 from the main menu, its tutorial skipped.</summary>
    protected static void StartLevel(int level)
    {
        GameManager.unlockLevel2 |= level == 2;
        GameManager.unlockLevel3 |= level == 3;
        Do("button Play", "button Level " + level);
        if (level < 3) Do("button Skip");
    }

    /// <summary>From the start, to the food crate, picked up.</summary>
    protected static void TakeFoodCrate()
    {
        Walk("0 1", "0.4");
        Do("click 1", "wait 1");
    }

    /// <summary>The three crates, one after another, into the bunker.</summary>
    protected static List<string> FillBunker()
    {
        var lines = new List<string>();
        foreach (var (there, back) in new[] { ("0.4", "0.5"), ("0.7", "0.8"), ("0.95", "1.1") })
        {
            lines.AddRange(Walk("0 1", there));
            lines.AddRange(Do("click 1", "wait 1"));
            lines.AddRange(Walk("0 -1", back));
            lines.AddRange(Do("click 1", "wait 1"));
        }
        return lines;
    }

    /// <summary>Walks to where the resident sees the player.</summary>
    protected static void GetSeen()
    {
        Walk("-1 0", "0.5");
        Walk("0 1", "0.5");
    }
}

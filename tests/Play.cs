using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's levels with its own commands. The statics that outlive a level are set
// back first, as a start from the menu leaves them.
static class Play
{
    public static void Level(int level)
    {
        Levels.Register();
        Time.timeScale = 1;
        Host.QuitCalled = false;
        Configuration.isAudio = true;
        PlayerController.TimeBullet = false;
        Manager.currentScore = 0;
        PlayerPrefs.SetString("input", "touch");
        Run("load " + level);
    }

    public static void Run(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    // What the commands print, sounds among it.
    public static string Output(params string[] lines)
    {
        var was = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Run(lines); }
        finally { Console.SetOut(was); }
        return output.ToString();
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
    public static int Count(string name) => Host.Objects.Count(g => g.name == name);
    public static string Sprite(string name) => Get<SpriteRenderer>(name).sprite.name;
    public static string Text(string name) => Text(Find(name));
    public static string Text(GameObject go) => go.GetComponent<TextMesh>().text;

    // Takes away what could end a long run by chance: the enemy waves and the boss.
    public static void Calm()
    {
        UnityEngine.Object.DestroyImmediate(Find("EnemySpawner"));
        UnityEngine.Object.DestroyImmediate(Find("boss"));
    }
}

/*
 * Turns each typed line into frames of the host loop. The first word picks the command, and the
 * rest give an object name, numbers or a key. Each command runs Host.Load, Host.Frame or Host.Send
 * with input built from those words. Seconds become whole frame counts at 60 a second. Named
 * objects are looked up among the active scene objects and turned into screen points through the
 * main camera. Argument errors of the caught kinds are printed instead of stopping the program.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The typed commands: each runs frames of the engine's stand-in with that input.
public static class Commands
{
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The object's name may hold spaces ("Play Again"); a number or method name ends the line.
        string Name(int trailing) => string.Join(" ", words.Skip(1).Take(words.Length - 1 - trailing));
        float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
        try
        {
            switch (words[0])
            {
                // The extra frame after loading runs Start on the new level's scripts.
                case "load": Host.Load((int)Number(1)); Host.Frame(); break;
                case "wait": Wait(Number(1)); break;
                case "tap": Touch(0, ScreenPoint(Name(0))); break;
                case "hold": Touch(Number(words.Length - 1), ScreenPoint(Name(1))); break;
                case "touch": Touch(Number(3), new Vector2(Number(1), Number(2))); break;
                case "click": Host.Frame(click: ScreenPoint(Name(0))); break;
                case "key": Host.Frame(key: Enum.Parse<KeyCode>(words[1])); break;
                case "event": Host.Send(Find(Name(1)), words[words.Length - 1]); Host.Frame(); break;
                case "show": foreach (var go in Host.Objects) Console.WriteLine(Describe(go)); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is KeyNotFoundException)
        {
            Console.WriteLine("cannot do: " + line + " (" + e.Message + ")");
        }
    }

    /// <summary>
    /// Rounds to whole frames: 0.5 seconds gives 30, and 0.01 gives 1.
    /// </summary>
    static int Frames(float seconds) => (int)Math.Round(seconds * 60);

    static void Wait(float seconds)
    {
        // Stops early once a script calls Application.Quit.
        for (int i = 0; i < Frames(seconds) && !Host.QuitCalled; i++) Host.Frame();
    }

    // A finger: Began, Stationary for the seconds given, Ended.
    static void Touch(float seconds, Vector2 at)
    {
        Host.Frame(new[] { new Touch { position = at, phase = TouchPhase.Began } });
        // A tap passes 0 seconds, so it sends only the Began and Ended frames.
        for (int i = 0; i < Frames(seconds); i++) Host.Frame(new[] { new Touch { position = at, phase = TouchPhase.Stationary } });
        Host.Frame(new[] { new Touch { position = at, phase = TouchPhase.Ended } });
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object named '" + name + "'");

    static Vector2 ScreenPoint(string name) => Camera.main.WorldToScreenPoint(Find(name).transform.position);

    static string Describe(GameObject go)
    {
        var parts = new List<string> { go.name };
        if (!string.IsNullOrEmpty(go.tag)) parts.Add("tag " + go.tag);
        parts.Add("at " + go.transform.position);
        var look = go.GetComponent<SpriteRenderer>();
        if (look && look.sprite) parts.Add("sprite " + look.sprite.name);
        // A tint is listed only when it differs from white, and it is printed with invariant
        // formatting.
        if (look && !look.color.Equals(Color.white)) parts.Add(FormattableString.Invariant($"colour {look.color.r} {look.color.g} {look.color.b}"));
        var text = go.GetComponent<TextMesh>()?.text ?? go.GetComponent<GUIText>()?.text;
        if (text != null) parts.Add("text \"" + text + "\"");
        var flags = go.GetComponent<Animator>()?.flags.Where(f => f.Value).Select(f => f.Key);
        if (flags != null && flags.Any()) parts.Add("flags " + string.Join(",", flags));
        return string.Join("  ", parts);
    }
}

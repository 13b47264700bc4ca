// The player: does the engine's part for the game's scripts. It loads scene 0 as the engine does at
// launch, reads one command a line from standard input, runs frames and prints what the game says.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

/// <summary>
/// Drives the engine from text: Main seeds it from the first argument or the tick count, registers
/// the two scene builders through Start, then hands each input line to Execute until input ends or
/// the game sets QuitRequested. Execute turns a line into one engine action or a printout, and
/// reports unknown objects and commands on the engine's output instead of throwing. Show walks the
/// active hierarchy recursively, with Tint naming colours for it.
/// </summary>
public static class Player
{
    public static int Main(string[] args)
    {
        // The seed reaches Random.InitState through Engine.Reset, so the same seed and the same
        // commands repeat a run; int.Parse throws on a first argument that is not a number.
        Start(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Execute(line);
        return 0;
    }

    /// <summary>A fresh engine with both scenes registered and scene 0 loaded and started, after the values saved before.</summary>
    public static void Start(int seed, Action saved = null)
    {
        Engine.Reset(seed);
        // Runs after Reset has cleared PlayerPrefs and before scene 0 is built, so the values it
        // stores are already there when the scene's scripts wake.
        saved?.Invoke();
        Engine.RegisterScene(0, MenuScene.Build);
        Engine.RegisterScene(1, CounterScene.Build);
        Engine.LoadScene(0);
        // A zero-second frame sends Start to the new scene's behaviours without moving game time.
        Engine.Frame(0);
    }

    public static void Execute(string line)
    {
        // Text after '#' is dropped and runs of spaces collapse, so "click  Play  # go" becomes
        // ["click", "Play"]; a blank or comment-only line does nothing.
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var say = Engine.Out;
        int scenes = Engine.ScenesLoaded;
        switch (words[0])
        {
            // When a guard fails, as with a "click" that has no name or with "wait soon", the line
            // falls through to the unknown-command reply.
            case "click" when words.Length == 2:
                var target = Engine.Find(words[1]);
                if (target == null) say.WriteLine("no active object " + words[1]);
                else if (!Engine.Click(target)) say.WriteLine(words[1] + " takes no clicks");
                break;
            case "drag" when words.Length == 3:
                var dragged = Engine.Find(words[1]);
                var onto = Engine.Find(words[2]);
                if (dragged == null || onto == null) say.WriteLine("no active object " + (dragged == null ? words[1] : words[2]));
                else Engine.Drag(dragged, onto);
                break;
            // Enum.TryParse matches KeyCode names case-sensitively and also accepts numbers.
            case "key" when words.Length == 2 && Enum.TryParse<KeyCode>(words[1], out var key):
                Engine.HoldKey(key);
                break;
            // The invariant culture makes a dot the decimal point in any locale.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                Engine.Run(seconds);
                break;
            case "show":
                var roots = words.Length > 1 ? new[] { Engine.Find(words[1]) } : Engine.Roots.Where(r => r.activeSelf).ToArray();
                if (roots[0] == null) say.WriteLine("no active object " + words[1]);
                else foreach (var root in roots) Show(root, 0, say);
                break;
            case "prefs":
                foreach (var pair in PlayerPrefs.All) say.WriteLine(pair.Key + " = " + pair.Value);
                break;
            default:
                say.WriteLine("unknown command: " + line.Trim());
                break;
        }
        // A scene loaded by the command starts at once, before the next command.
        if (Engine.ScenesLoaded != scenes) Engine.Frame(0);
    }

    /// <summary>An active object and its active children, with what a person would see or hear of each.</summary>
    static void Show(GameObject go, int depth, System.IO.TextWriter say)
    {
        var line = new string(' ', 2 * depth) + go.name;
        var text = go.GetComponent<Text>();
        if (text != null && text.enabled) line += " \"" + text.text + "\"" + Tint(text.color);
        var image = go.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null)
            line += " [" + image.sprite.name + "]" + Tint(image.color) + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "");
        var button = go.GetComponent<Button>();
        if (button != null && !button.enabled) line += " (off)";
        var animation = go.GetComponent<Animation>();
        if (animation != null && animation.playing != null) line += " playing " + animation.playing;
        var audio = go.GetComponent<AudioSource>();
        if (audio != null && audio.isPlaying) line += " music " + audio.clip.name;
        say.WriteLine(line);
        // An inactive child is skipped with its whole subtree, even where its own children are
        // active.
        for (int i = 0; i < go.transform.childCount; i++)
            if (go.transform.GetChild(i).gameObject.activeSelf) Show(go.transform.GetChild(i).gameObject, depth + 1, say);
    }

    /// <summary>
    /// Pure white adds nothing, and grey, red and blue add their word; any other colour adds " tint
    /// " followed by the Color's own text.
    /// </summary>
    static string Tint(Color c) =>
        c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1 ? "" : c.Equals(Color.gray) ? " grey" : c.Equals(Color.red) ? " red" : c.Equals(Color.blue) ? " blue" : " tint " + c;
}

/*
 * Drives the game from text commands on a fixed clock of one engine frame per step. Start gives
 * the engine the scene list and builder from Scenes, loads scene 0 and runs a first frame. Do
 * splits each line into a command word and the rest, and acts on the matching object in the
 * running scene. It then advances one frame, or more for wait, and stops early once the engine
 * reports quit. Errors inside a command are logged and the frames still run; show, a blank line
 * and unknown words return without a frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the player: starts scene 0 and runs the typed commands, each followed by a
/// frame of 1/60 s (shared/DESIGN.md lists them).
/// </summary>
public static class Host
{
    public static void Start()
    {
        Engine.sceneNames = Scenes.Names;
        // Scenes.Build becomes the engine's scene builder before any scene is loaded.
        Engine.buildScene = Scenes.Build;
        Application.LoadLevel(0);
        Engine.Frame();
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public static bool Do(string line)
    {
        // Splits at the first space only: "set volume 0.5" gives "set" and "volume 0.5"; a blank
        // line gives one empty word.
        var words = line.Trim().Split(new[] { ' ' }, 2);
        string name = words.Length > 1 ? words[1] : "";
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "load": Application.LoadLevel(name); break;
                case "click": Click(name); break;
                // Without a value, nameAndValue[1] throws, and the catch below logs it.
                case "set": Slide(name.Split(' ')); break;
                case "tap": Send(Find(name), "OnMouseUp", null); break;
                // First throws when no collider is tagged Shield; that is logged too.
                case "hit": Send(Player.Instance.gameObject, "OnTriggerEnter2D", UnityEngine.Object.FindObjectsOfType<Collider2D>().First(c => c.tag == "Shield")); break;
                case "touch": Send(Find(name), "OnTriggerEnter2D", Player.Instance.GetComponent<Collider2D>()); break;
                case "key": Engine.ReleaseKey(KeyCode.Escape); break;
                // Converts seconds to frames at 60 a second: "wait 0.5" runs 30 frames, and "wait
                // 0" still runs one.
                case "wait": frames = Math.Max(1, (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) * 60)); break;
                case "yes": DialogsManager.Answer(true); break;
                case "no": DialogsManager.Answer(false); break;
                case "show": Show(); return true;
                case "": return true;
                default: Console.WriteLine("unknown command: " + line); return true;
            }
        }
        catch (Exception e)
        {
            // A handler reached through reflection throws wrapped in TargetInvocationException, so
            // its inner exception is the one logged.
            Debug.LogError((e is TargetInvocationException ? e.InnerException : e).ToString());
        }
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
        return !Engine.quit;
    }

    /// <summary>The last made active object of that name; a planet is also called planetN by its number.</summary>
    static GameObject Find(string name)
    {
        // Matches the exact name, the name a clone gets, or planetN for a Target whose number is
        // N.
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).LastOrDefault(g =>
            g.name == name || g.name == name + "(Clone)" || g.GetComponent<Target>() is Target t && "planet" + t.number == name);
    }

    static void Send(GameObject target, string message, object argument)
    {
        if (target == null) Console.WriteLine("nothing to do it to");
        else target.SendMessage(message, argument);
    }

    static void Click(string name)
    {
        var selectable = UnityEngine.Object.FindObjectsOfType<Selectable>().LastOrDefault(s => s.name == name);
        // The map tutorial's button lies over what its arrow points at, so it takes that click.
        var tutorial = UnityEngine.Object.FindObjectsOfType<TutorialMap>().FirstOrDefault();
        // step counts from 1; ElementAtOrDefault gives null at step 0 or past the last target, and
        // then there is no redirect.
        if (tutorial && tutorial.targets.ElementAtOrDefault(TutorialMap.step - 1)?.name == name)
            selectable = tutorial.btnBig ? tutorial.btnBig : tutorial.btn;
        // A Toggle flips and a Button fires its listeners; any other Selectable with that name is
        // left alone.
        if (selectable == null || !selectable.interactable) Console.WriteLine("no button " + name);
        else if (selectable is Toggle) ((Toggle)selectable).isOn = !((Toggle)selectable).isOn;
        else if (selectable is Button) ((Button)selectable).onClick.Invoke();
    }

    /// <summary>nameAndValue: the slider's name, then its new value.</summary>
    static void Slide(string[] nameAndValue)
    {
        var slider = UnityEngine.Object.FindObjectsOfType<Slider>().LastOrDefault(s => s.name == nameAndValue[0]);
        if (slider == null || !slider.interactable) Console.WriteLine("no slider " + nameAndValue[0]);
        else slider.value = float.Parse(nameAndValue[1], CultureInfo.InvariantCulture);
    }

    static void Show()
    {
        foreach (var c in UnityEngine.Object.FindObjectsOfType<Component>())
            if (c is Text) Console.WriteLine(c.name + ": " + ((Text)c).text);
            else if (c is Button || c is Toggle) Console.WriteLine("[" + c.name + "]");
    }
}

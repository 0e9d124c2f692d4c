/*
 * Drives the game from text commands: Load registers the five scene builders, indexed by scene
 * number, and loads one, and Command turns the first word of each line into input state, an engine
 * call or a printout. Find and Show see only what Engine.Live() yields, in the order it yields
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Host
{
    // The game's scenes in build order.
    public static void Load(int scene)
    {
        Engine.scenes = new List<Action> { Menus.MainMenu, Menus.LevelSelect, Menus.Upgrades, Levels.Level1, Levels.Level2 };
        Engine.LoadScene(scene);
    }

    public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

    public static void Command(string line)
    {
        // A blank line gives no words, so FirstOrDefault yields null and the empty case below does
        // nothing; a missing or non-numeric argument throws out of Command.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "wait": Engine.Run(float.Parse(w[1])); break;
            case "mouse": Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0); break;
            case "press": Input.Press(int.Parse(w[1])); break;
            case "release": Input.Release(int.Parse(w[1])); break;
            // Any argument is ignored, and Space is always the key pressed.
            case "key": Input.PressKey(KeyCode.Space); break;
            case "scroll": Input.mouseScrollDelta = new Vector2(0, float.Parse(w[1])); break;
            case "click":
                var obj = Find(w[1]);
                if (obj == null) Console.WriteLine("no active object " + w[1]);
                else Engine.Send(obj, w[2]);
                Engine.Frame();
                break;
            case "scene": Engine.LoadScene(int.Parse(w[1])); break;
            case "show": Show(); break;
            case null: break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    // Prints each active object in hierarchy order with its pose and what it shows.
    static void Show()
    {
        foreach (var g in Engine.Live())
        {
            int depth = 0;
            for (var t = g.transform.parent; t != null; t = t.parent) depth++;
            Vector3 p = g.transform.position, r = g.transform.right;
            var shows = g.GetComponents<Component>().Select(c => c.Shows()).Where(s => s != null);
            // The angle is that of transform.right, e.g. right (0, 1) gives 90deg; TrimEnd drops
            // the trailing space left when no component shows anything.
            Console.WriteLine($"{new string(' ', depth * 2)}{g.name} [{g.tag}] ({p.x:F2}, {p.y:F2}) {Mathf.Atan2(r.y, r.x) * Mathf.Rad2Deg:F0}deg {string.Join(", ", shows)}".TrimEnd());
        }
    }
}

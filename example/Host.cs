using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the scenes share: placeholder objects, the data tables, and the command loop on standard input.
/// </summary>
public static class Host
{
    public const float Dt = 1f / 60f;

    /// <summary>A root for a scene (built inactive, then switched on) or for prefabs (left inactive).</summary>
    public static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    /// <summary>A blank placeholder object under parent.</summary>
    public static GameObject Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>A placeholder object under parent holding the component T.</summary>
    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    public static Material Mat(string name)
    {
        return new Material { name = name };
    }

    /// <summary>A tab-separated table shipped under src/game, one row a line, as the editor's import reads it.</summary>
    public static List<List<string>> Table(string game, string file)
    {
        string path = Path.Combine(AppContext.BaseDirectory, "data", game, file);
        return File.ReadAllLines(path).Where(l => l.Trim().Length > 0).Select(l => l.Split('\t').ToList()).ToList();
    }

    /// <summary>
    /// Reads commands until the input ends or "quit". The game's handler sees each command first; the ones it
    /// leaves are the player's input common to all games.
    /// </summary>
    public static int Loop(Func<string[], bool> game)
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            if (w[0] == "quit") break;
            Console.WriteLine("> " + line.Trim());
            if (!game(w) && !Common(w)) Console.WriteLine("unknown command: " + w[0]);
        }
        return 0;
    }

    static float Arg(string[] w, int i, float fallback)
    {
        return w.Length > i ? float.Parse(w[i], System.Globalization.CultureInfo.InvariantCulture) : fallback;
    }

    static bool Common(string[] w)
    {
        switch (w[0])
        {
            case "frame": EngineHost.Frames((int)Arg(w, 1, 1), Dt); return true;
            case "wait": EngineHost.RunFor(Arg(w, 1, 1), Dt); return true;
            case "mouse": Input.SetMousePosition(new Vector3(Arg(w, 1, 0), Arg(w, 2, 0), 0)); return true;
            case "press": Input.SetMouseButton(0, true); EngineHost.Frame(Dt); return true;
            case "release": Input.SetMouseButton(0, false); EngineHost.Frame(Dt); return true;
            case "drag": Drag(Arg(w, 1, 0)); return true;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); EngineHost.Frame(Dt); return true;
            case "seed": UnityEngine.Random.InitState((int)Arg(w, 1, 0)); return true;
        }
        return false;
    }

    /// <summary>Press, move the mouse dx to the right on the next frame, then release.</summary>
    public static void Drag(float dx)
    {
        Input.SetMouseButton(0, true);
        EngineHost.Frame(Dt);
        Input.SetMousePosition(Input.mousePosition + new Vector3(dx, 0, 0));
        EngineHost.Frame(Dt);
        Input.SetMouseButton(0, false);
        EngineHost.Frame(Dt);
    }
}

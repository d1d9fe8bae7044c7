using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the prefabs and scenes, loads "Start", and plays a player's typed
/// commands (click, tap, drag, key, wait, show), one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Begin();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Run(line);
            if (output != "")
            {
                Console.WriteLine(output);
            }
        }
    }

    public static void Begin()
    {
        Prefabs.Register();
        Scenes.Register();
        Player.LoadScene("Start");
        Player.Frame();
    }

    public static string Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return "";
        }
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "click":
                Button button = Player.Scene<Button>().FirstOrDefault(b => b.name == w[1]);
                if (button == null)
                {
                    return "no active button " + w[1];
                }
                Player.Frame(button.onClick.Invoke);
                return "";
            case "tap":
                Press(F(1), F(2));
                Release();
                return "";
            case "drag":
                Press(F(1), F(2));
                for (int i = 0; i < 10; i++)
                {
                    Input.MoveMouse(new Vector2(F(3) / 10, F(4) / 10));
                    Player.Frame();
                }
                Release();
                return "";
            case "key":
                Input.PressKeys(w.Skip(1).Select(k => Enum.Parse<KeyCode>(k, true)).ToArray());
                Player.Frame();
                return "";
            case "wait":
                Player.Advance(F(1));
                return "";
            case "show":
                return Show();
            default:
                return "unknown command " + w[0];
        }
    }

    // The world point (x, z) as a screen point: the camera looks straight down.
    static void Press(float x, float z)
    {
        Vector3 cam = Camera.main.transform.position;
        Input.PressMouse(new Vector2(x - cam.x, z - cam.z));
        Player.Frame();
    }

    static void Release()
    {
        Input.ReleaseMouse();
        Player.Frame();
    }

    // Every active Text that no zero scale hides as "name: text", with its colour after it when that
    // isn't white; then every active object with a collider, and the main camera, as "name (x, z)".
    public static string Show()
    {
        List<string> lines = new List<string>();
        foreach (Text t in Player.Scene<Text>().Where(t => !Hidden(t.transform)))
        {
            lines.Add(t.name + ": " + t.text + (t.color == Color.white ? "" : " " + t.color));
        }
        foreach (UnityEngine.Collider c in Player.Scene<UnityEngine.Collider>())
        {
            lines.Add(At(c.transform));
        }
        if (Camera.main != null)
        {
            lines.Add(At(Camera.main.transform));
        }
        return string.Join("\n", lines);
    }

    static string At(Transform t)
    {
        Vector3 p = t.position;
        return string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##})", t.name, Math.Round(p.x, 2) + 0.0, Math.Round(p.z, 2) + 0.0);
    }

    // A zero scale on the label or any of its parents hides it.
    static bool Hidden(Transform t) => t != null && (t.localScale.x == 0 || t.localScale.y == 0 || Hidden(t.parent));
}

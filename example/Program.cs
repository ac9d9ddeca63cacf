using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the five scenes in build order, played frame by frame from an input script.
/// </summary>
public static class Program
{
    /// <summary>The scenes by build index, as LoadScene numbers them.</summary>
    public static readonly List<Action> Scenes = new List<Action>
    {
        () => { AddCamera(); Add<Splash>(); },
        () => { AddCamera(); Add<MainMenu>(); },
        () => { AddCamera(); Add<Line>(); Add<Player>(); Add<EnergyItem>(); Add<PainItem>(); Add<Background>(); },
        () => { AddCamera(); Add<HowTo>(); },
        () =>
        {
            AddCamera();
            new GameObject("Name").AddComponent<InputField>();
            new GameObject("Submit").AddComponent<Button>();
            Add<Leaderboard>();
        },
    };

    /// <summary>Plays the script named as the first argument, else standard input.</summary>
    public static void Main(string[] args)
    {
        // With the invariant culture, float.Parse reads a dot as the decimal mark and Format
        // prints one, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Select passes each build index, so loading scene 2 prints "scene 2" before the scene's
        // objects are built.
        Engine.scenes = Scenes.Select((build, index) => (Action)(() => { Console.WriteLine("scene " + index); build(); })).ToList();
        Engine.Load(0);
        TextReader script = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        string line;
        // Engine.quit is checked before each line is read, so no command after a quit runs.
        while ((line = script.ReadLine()) != null && !Engine.quit)
        {
            // Text after '#' is dropped, and the line splits into at most two parts, the command
            // and the rest: "hold right 40 # run" gives "hold" and the text "right 40".
            string[] words = line.Split('#')[0].Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                // A blank or comment-only line yields no words and is skipped.
                Run(words[0], words.Length > 1 ? words[1] : "");
            }
        }
    }

    private static void Run(string command, string rest)
    {
        // The rest is split again for numeric arguments; "type" and "button" use the whole rest,
        // so text and names may contain spaces.
        string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (command)
        {
            case "wait":
                Play(int.Parse(words[0]));
                break;
            // A press lasts only until Input.EndFrame, so exactly one frame is played for the
            // scripts to see it.
            case "key":
                Input.Press(words[0]);
                Play(1);
                break;
            // "hold right 40" holds the key for 40 frames, then releases it.
            case "hold":
                Input.Hold(words[0], true);
                Play(int.Parse(words[1]));
                Input.Hold(words[0], false);
                break;
            // Only moves the pointer; no frame is played, and the next "click" uses this position.
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[0]), float.Parse(words[1]));
                break;
            case "click":
                Input.Click();
                Play(1);
                break;
            // Appends to the focused InputField without playing a frame, and does nothing if no
            // field has focus.
            case "type":
                Input.Type(rest);
                break;
            case "button":
                // Invokes the listeners of the first object named exactly as given, with no frame;
                // First throws if no object has that name.
                Engine.objects.First(o => o.name == rest).GetComponent<Button>().onClick.Invoke();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command " + command);
                break;
        }
    }

    /// <summary>
    /// Stops at the frame that sets Engine.quit, so "quit" is printed only once.
    /// </summary>
    private static void Play(int frames)
    {
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Frame();
            if (Engine.quit)
            {
                Console.WriteLine("quit");
            }
        }
    }

    /// <summary>One line per object that draws something.</summary>
    private static void Show()
    {
        foreach (GameObject shown in Engine.objects)
        {
            SpriteRenderer sprite = shown.GetComponent<SpriteRenderer>();
            TextMesh text = shown.GetComponent<TextMesh>();
            LineRenderer line = shown.GetComponent<LineRenderer>();
            MeshFilter mesh = shown.GetComponent<MeshFilter>();
            // The first matching kind wins: sprite, text (CRLF shown as " | "), line (point count
            // and ends), mesh (triangle count). Anything else is null and stays unprinted.
            string what =
                sprite?.sprite != null ? "sprite " + sprite.sprite.name :
                text != null ? "text \"" + text.text.Replace("\r\n", " | ") + "\"" :
                line != null && line.positionCount > 0 ? "line " + line.positionCount + " points " + Format(line.GetPosition(0)) + " .. " + Format(line.GetPosition(line.positionCount - 1)) :
                mesh != null && mesh.mesh.triangles.Length > 0 ? "mesh " + mesh.mesh.triangles.Length / 3 + " triangles" : null;
            if (what != null)
            {
                Console.WriteLine(shown.name + " " + Format(shown.transform.position) + " " + what);
            }
        }
    }

    private static string Format(Vector3 v)
    {
        // At most two decimals, trailing zeros dropped: (1.5, -3, 0).
        return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
    }

    private static void AddCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
    }

    private static void Add<T>() where T : MonoBehaviour, new()
    {
        // The object takes the script's type name, such as "Player". AddComponent calls Awake at
        // once; Start waits for the first Frame.
        new GameObject(typeof(T).Name).AddComponent<T>();
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Opens a scene of the example's list on a fresh engine, in a 1280 x 720 window unless asked
/// otherwise, with empty PlayerPrefs, and plays it through the stand-in's input and frames.
/// </summary>
internal static class Game
{
    private static StringWriter output;

    /// <summary>What the frames printed: sounds and exceptions.</summary>
    public static string Output => output.ToString();

    public static void Open(int scene, int width = 1280, int height = 720)
    {
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        PlayerPrefs.DeleteAll();
        output = new StringWriter();
        Console.SetOut(output);
        Engine.scenes = Program.Scenes;
        Engine.Load(scene);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    public static void Key(string name)
    {
        Input.Press(name);
        Engine.Frame();
    }

    public static void Hold(string name, int frames)
    {
        Input.Hold(name, true);
        Frames(frames);
        Input.Hold(name, false);
    }

    public static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        Input.Click();
        Engine.Frame();
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    public static int Printed(string line)
    {
        return Regex.Matches(Output, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;
    }

    /// <summary>Plays until a token or trap is in the list, and returns it; fails after five seconds.</summary>
    public static GameObject Spawned(List<GameObject> items)
    {
        for (int frame = 0; items.Count == 0; frame++)
        {
            Assert.True(frame < 5 * 60, "no token or trap spawned within five seconds of play");
            Engine.Frame();
        }
        return items[items.Count - 1];
    }

    /// <summary>Puts an item at an offset from the runner, as it will stand in the next frame.</summary>
    public static void Beside(GameObject item, float dx, float dy)
    {
        Vector3 runner = Find<Player>().player.transform.position;
        item.transform.position = new Vector3(runner.x + dx + Time.deltaTime * Find<Line>().Speed, runner.y + dy);
    }
}

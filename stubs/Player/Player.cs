// Stand-in for Unity's player, not Unity itself: it does the host's part for one TicTacToeStepN script, as Play mode would.
// It creates the script, fills its Inspector fields as a scene would, calls Main once, then runs one frame (Update, then OnGUI)
// for each line of standard input: a line "x y" is a left click at that screen point for that frame, an empty line no click.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class Player
{
    // Blank placeholder art for each texture field: how many textures, and their width and height
    static readonly Dictionary<string, (int count, int width, int height)> art = new Dictionary<string, (int count, int width, int height)>
    {
        ["backGround"] = (1, 320, 480),
        ["boardButton"] = (3, 96, 96),
        ["xScoreLeftDigits"] = (10, 20, 40),
        ["xScoreRightDigits"] = (10, 20, 40),
        ["xTurnImage"] = (2, 70, 60),
        ["oTurnImage"] = (2, 70, 60),
        ["resetImage"] = (2, 90, 80),
    };

    readonly MonoBehaviour script;
    int frame;

    public Player(string scriptName)
    {
        script = (MonoBehaviour)Activator.CreateInstance(typeof(TicTacToeStep1).Assembly.GetType(scriptName, true));
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            field.SetValue(script, Inspector(field));
        }
        Call("Main");
    }

    static object Inspector(FieldInfo field)
    {
        if (field.FieldType == typeof(GUISkin))
        {
            return new GUISkin();
        }
        if (field.FieldType == typeof(AudioSource))
        {
            return new AudioSource { name = field.Name };
        }
        var (count, width, height) = art[field.Name];
        if (field.FieldType == typeof(Texture2D))
        {
            return new Texture2D(width, height) { name = field.Name };
        }
        Texture2D[] textures = new Texture2D[count];
        for (int i = 0; i < count; i++)
        {
            textures[i] = new Texture2D(width, height) { name = field.Name + "[" + i + "]" };
        }
        return textures;
    }

    public void Frame(float time, string line)
    {
        Console.WriteLine("frame " + ++frame);
        Time.time = time;
        string[] point = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Event.current = point.Length == 2
            ? new Event { mousePosition = (float.Parse(point[0], CultureInfo.InvariantCulture), float.Parse(point[1], CultureInfo.InvariantCulture)) }
            : null;
        Call("Update");
        // OnGUI runs once per frame here, whereas Unity calls it once per GUI event, so at least
        // twice a frame.
        Call("OnGUI");
    }

    // Unity calls a script's messages by name, private ones too
    void Call(string message)
    {
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
    }

    static void Main(string[] args)
    {
        Player player = new Player(args[0]);
        Stopwatch clock = Stopwatch.StartNew();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            player.Frame((float)clock.Elapsed.TotalSeconds, line);
        }
    }
}

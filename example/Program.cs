// The start: builds the scene, runs the splash until loading hands over, then takes typed commands
// (click NAME [N], toggle NAME, press NAME, release NAME, wait SECONDS, key NAME, touch A B [N],
// ads watch|skip) from the terminal or a piped file, printing after each what the screen shows.
// When the input ends, or the scripts ask to quit (Application.Quit), the app closes
// (OnApplicationQuit), as the engine does.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        SceneBuilder.Build(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
        Driver.Frame();
        Console.Write(Driver.Describe());
        for (int i = 0; i < 300 && Driver.ShownLayer() is SplashLayer; i++) Driver.Frame();
        Console.Write(Driver.Describe());
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            if (!Run(words)) Console.WriteLine("? " + line.Trim());
            Console.Write(Driver.Describe());
        }
        // The input has ended or the scripts asked to quit: the app closes, as the engine tells the scripts.
        Host.Broadcast("OnApplicationQuit");
    }

    static bool Run(string[] w)
    {
        string arg = w.Length > 1 ? w[1] : "";
        switch (w[0])
        {
            case "click": return Driver.Click(arg, w.Length > 2 && int.TryParse(w[2], out int n) ? n : -1);
            case "toggle": return Driver.Toggle(arg);
            case "press": return Driver.Press(arg);
            case "release": return Driver.Release(arg);
            case "key": return Driver.Key(arg);
            case "touch": return w.Length > 2 && Driver.Touch(arg, w[2], w.Length > 3 && int.TryParse(w[3], out int k) ? k : 0);
            case "wait":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return false;
                Driver.Wait(seconds);
                return true;
            case "ads":
                if (arg != "watch" && arg != "skip") return false;
                Driver.Ads(arg == "watch");
                return true;
            default: return false;
        }
    }
}

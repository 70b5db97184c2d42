// The start: loads the splash screen, then plays the game from typed commands, one a line, until
// quit or the end of input, and saves the stored progress as it ends, as the engine does on quit.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Commands
{
    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    public static void Run(TextReader input, TextWriter output)
    {
        Scenes.Start();

        for (string line; (line = input.ReadLine()) != null && line.Trim() != "quit";)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                if (!Do(words, line.Trim().Substring(words[0].Length).Trim(), output))
                    output.WriteLine("No active object by that name: " + line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                output.WriteLine("Unknown command: " + line);
            }
        }

        PlayerPrefs.Save();
    }

    static bool Do(string[] words, string rest, TextWriter output)
    {
        switch (words[0])
        {
            case "tap": return Host.Tap(rest);
            case "press": return Host.Press(rest);
            case "release": return Host.Release(rest);
            case "drag": return Host.Drag(Name(words, 2), Number(words[^2]), Number(words[^1]));
            case "set": return Host.Set(Name(words, 1), words[^1]);
            case "swipe":
                Host.Swipe(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])));
                return true;
            case "wait":
                Host.Run(Number(words[1]));
                return true;
            case "screen":
                output.Write(Host.Show());
                return true;
        }
        throw new FormatException();
    }

    /// <summary>
    /// The words between the command and the last few.
    /// </summary>
    static string Name(string[] words, int after)
    {
        return string.Join(" ", words, 1, words.Length - 1 - after);
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}

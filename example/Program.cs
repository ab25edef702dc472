/*
 * Reads a player's actions from standard input, one a line, and turns each into a change of the
 * engine's input state or a call on LightDarkScene, printing any reply. Act parses one line's
 * words and returns a message, or null when there is nothing to print. Touch and stick values stay
 * set across later lines until another action changes them.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

// The start: builds the scene, then takes a player's actions typed on standard input, one a line.
public static class Program
{
    public static void Main()
    {
        LightDarkScene.Build();
        LightDarkScene.Wait(1);
        Console.WriteLine("LightDark. Actions: click NAME, touch X Y, release, stick X Y, colorstick X Y, wait N, show");
        Console.Write(LightDarkScene.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting with RemoveEmptyEntries lets extra spaces pass: "  touch  10 20 " gives
            // three words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            string answer = Act(words);
            if (answer != null)
                Console.WriteLine(answer);
        }
    }

    static string Act(string[] words)
    {
        float x = 0f, y = 0f;
        int frames = 0;
        // True only for exactly three words whose last two parse as invariant-culture numbers, so
        // "touch 1.5 2" passes but "touch 1,5 2" does not.
        bool twoNumbers = words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                          && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
        switch (words[0])
        {
            case "click":
                return words.Length == 2 ? LightDarkScene.Click(words[1]) : "Say: click NAME";
            case "touch":
                if (!twoNumbers)
                    return "Say: touch X Y (screen pixels)";
                Input.mouseButtonHeld = true;
                Input.mousePosition = new Vector3(x, y, 0f);
                return null;
            case "release":
                Input.mouseButtonHeld = false;
                return null;
            case "stick":
            case "colorstick":
                if (!twoNumbers)
                    return "Say: " + words[0] + " X Y (-1 to 1)";
                // stick sets Horizontal and Vertical, and colorstick sets Horizontal_Color and
                // Vertical_Color.
                string suffix = words[0] == "stick" ? "" : "_Color";
                CrossPlatformInputManager.SetAxis("Horizontal" + suffix, x);
                CrossPlatformInputManager.SetAxis("Vertical" + suffix, y);
                return null;
            case "wait":
                if (words.Length != 2 || !int.TryParse(words[1], out frames) || frames < 0)
                    return "Say: wait N (frames, 50 a second)";
                LightDarkScene.Wait(frames);
                return null;
            case "show":
                // Trimmed because WriteLine adds its own line end.
                return LightDarkScene.Show().TrimEnd();
            default:
                return "Unknown action: " + words[0];
        }
    }
}

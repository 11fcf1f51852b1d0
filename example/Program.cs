/*
 * Runs the game from standard input. It registers the scene builders, loads the menu, then turns
 * each typed command into host frames and prints the screen after every accepted one. The printed
 * screen shows the scene and its time, what OnGUI drew in the last frame, and each live object's
 * text, transform and colours.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: opens the menu and plays the game from typed commands, printing the screen after
/// each one.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Invariant culture makes float.TryParse accept "0.5" and makes ToString("F2") print a
        // point, whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Host.Start("menu");
        Host.Frame();
        PrintScreen();
        string line;
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            // Split(' ') keeps empty words, so a double space makes hold or wait fail their word
            // count.
            string[] words = line.Trim().Split(' ');
            // "click Start Game" gives the text "Start Game", with its inner space kept.
            string text = line.Trim().Substring(words[0].Length).Trim();
            KeyCode key;
            float seconds;
            if (words[0] == "click" && text.Length > 0)
            {
                Host.Click(text);
                // This runs two frames (0.04 s). In the first, OnGUI sees the click and any scene
                // it asks for loads at the end of that frame; the second frame draws that scene.
                Host.Run(2 * Time.deltaTime);
            }
            else if (words[0] == "hold" && words.Length == 3 && float.TryParse(words[2], out seconds))
            {
                // TryParse also accepts numbers such as "42", and IsDefined rejects those.
                if (!Enum.TryParse(words[1], out key) || !Enum.IsDefined(key))
                {
                    Console.WriteLine("Unknown key: " + words[1]);
                    continue;
                }
                Host.Held.Add(key);
                Host.Run(seconds);
                Host.Held.Remove(key);
            }
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out seconds))
            {
                Host.Run(seconds);
            }
            else
            {
                Console.WriteLine("Unknown command: " + line);
                continue;
            }
            PrintScreen();
        }
        if (Host.Quit)
        {
            Console.WriteLine("Quit");
        }
    }

    private static void PrintScreen()
    {
        Console.WriteLine("== " + Host.Scene + " at " + Time.timeSinceLevelLoad.ToString("F2") + " s");
        Host.Drawn.ForEach(Console.WriteLine);
        foreach (GameObject obj in Host.Objects)
        {
            GUIText guiText = obj.GetComponent<GUIText>();
            Renderer renderer = obj.GetComponent<Renderer>();
            if (guiText)
            {
                Console.WriteLine("text " + guiText.text);
            }
            if (renderer)
            {
                Console.WriteLine(obj.name + " position " + obj.transform.position + " rotation " + obj.transform.eulerAngles
                    + " scale " + obj.transform.localScale + " colour " + renderer.material.color
                    + string.Concat(renderer.material.NamedColors.Select(pair => " " + pair.Key + " " + pair.Value)));
            }
        }
    }
}

using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the main scene from typed commands, one a line: tap, press X Y, move X Y,
/// release (screen pixels, 1080 × 1920, origin at the bottom left), wait SECONDS.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerPrefs.UseFile(Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
        MainScene.Build();
        Host.Frame();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            switch (w[0])
            {
                case "tap":
                    // The intro page is one button that takes the tap.
                    if (StartPage._self.gameObject.activeSelf) StartPage._self.OnScreenClick();
                    Press(true);
                    Press(false);
                    break;
                case "press":
                case "move":
                    Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0f);
                    Press(w[0] == "press" || Input.mouseHeld);
                    break;
                case "release":
                    Press(false);
                    break;
                case "wait":
                    Host.Wait(float.Parse(w[1]));
                    break;
                default:
                    Console.WriteLine("commands: tap | press X Y | move X Y | release | wait SECONDS");
                    continue;
            }
            Console.WriteLine(Status());
        }
    }

    static void Press(bool held)
    {
        Input.mouseHeld = held;
        Host.Frame();
    }

    /// <summary>One line of what the screen shows.</summary>
    public static string Status()
    {
        StartPage page = StartPage._self;
        string food = "none";
        if (MainCtrl.nowFood)
        {
            bool held = MainCtrl.nowFood._base.GetComponent<CharacterJoint>() != null;
            food = (held ? "held at " : "free at ") + MainCtrl.nowFood.baseRigi.position;
        }
        return "> level " + page.lvNum.GetComponent<TMP_Text>().text + " " + page.lvTitle.GetComponent<Text>().text.Replace("\n", " ")
            + " | intro " + (page.gameObject.activeSelf ? "shown" : "hidden")
            + " | " + (MainCtrl.ifGaming ? "playing" : "not playing")
            + " | food " + food;
    }
}

using System;
using System.Globalization;
using UnityEngine;

// Builds the scene, runs the player loop and plays one command a line from standard input;
// each command but wait and show is followed by one frame, as a player's actions are.
Scene scene = Scene.Build();
PlayerLoop.RunFrame();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    Console.WriteLine("> " + string.Join(" ", words));
    string arg = words.Length > 1 ? words[1] : null;
    switch (words[0])
    {
        case "click" when arg != null:
            scene.Click(arg);
            break;
        case "drag" when arg != null:
            scene.Drag(arg, words.Length > 2 ? words[2] : null);
            break;
        case "key" when Enum.TryParse(arg, true, out KeyCode key):
            PlayerLoop.Press(key);
            break;
        case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
            PlayerLoop.Run(seconds);
            continue;
        case "show":
            Console.WriteLine(scene.Show());
            continue;
        default:
            Console.WriteLine("commands: click NAME, drag FROM [TO], key KEY, wait SECONDS, show");
            continue;
    }
    PlayerLoop.RunFrame();
}

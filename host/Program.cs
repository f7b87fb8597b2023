using System;
using System.Globalization;
using System.IO;
using UnityEngine;

Commands.Run(Console.In, Console.Out);

// The program's start: loads Menu, then runs frames and takes input on typed commands, one a line,
// until the input ends or the game quits.
public static class Commands
{
    public static void Run(TextReader input, TextWriter output) {
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Register();
        Engine.Load("Menu");
        string line;
        while (!quit && (line = input.ReadLine()) != null) {
            string[] words = (line.Trim() + " ").Split(' ', 2);
            string argument = words[1].Trim();
            if (words[0] == "frames" && int.TryParse(argument, out int frames)) {
                for (int i = 0; i < frames && !quit; i++) {
                    Engine.Frame();
                }
            } else if (words[0] == "axis" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float axis)) {
                Input.horizontal = Mathf.Clamp(axis, -1f, 1f);
            } else if (words[0] == "key" && Enum.TryParse(argument, out KeyCode key)) {
                Input.Press(key);
            } else if (words[0] == "click") {
                output.Write(Scenes.Click(argument) ? "" : "no active button named " + argument + "\n");
            } else if (words[0] == "show") {
                output.Write(Scenes.Show());
            } else if (words[0] != "") {
                output.WriteLine("unknown: " + line + " (frames N, axis V, key Escape, click NAME, show)");
            }
        }
    }
}

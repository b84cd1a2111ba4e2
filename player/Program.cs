using System;
using UnityEngine;

/// <summary>
/// The start: plays the game from commands on standard input, one a line, printing the screen after
/// each. Options: --prefs FILE (where progress is kept, prefs.txt by default), --screen WIDTHxHEIGHT
/// (1136x640 by default), --offline, --log (Debug messages, analytics and ads to standard error).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length)
                PlayerPrefs.FilePath = args[++i];
            else if (args[i] == "--screen" && i + 1 < args.Length && args[i + 1].Contains("x"))
            {
                string[] size = args[++i].Split('x');
                Screen.width = int.Parse(size[0]);
                Screen.height = int.Parse(size[1]);
            }
            else if (args[i] == "--offline")
                Application.internetReachability = NetworkReachability.NotReachable;
            else if (args[i] == "--log")
                Engine.Log = Console.Error;
            else
            {
                Console.Error.WriteLine("usage: player [--prefs FILE] [--screen WIDTHxHEIGHT] [--offline] [--log]");
                return 2;
            }
        }

        GamePlayer player = new GamePlayer();
        Console.Write(player.Screen());
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "" || line.TrimStart().StartsWith("#"))
                continue;
            Console.WriteLine("> " + line.Trim());
            string error = player.Run(line);
            if (error != null)
                Console.WriteLine(error);
            Console.Write(player.Screen());
        }
        if (!Engine.HasQuit)
            Application.Quit();
        return 0;
    }
}

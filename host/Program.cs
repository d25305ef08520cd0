// The start: does what Unity's player does for the game. It keeps PlayerPrefs and the database in the
// working folder, registers the scenes, loads "Main Menu" and turns typed lines into a player's taps.
using System;
using System.IO;
using StandIn;

public static class Program
{
    public static void Main()
    {
        Engine.PrefsPath = Path.GetFullPath("game.prefs");
        Engine.DatabasePath = Path.GetFullPath("game.db.json");
        Scenes.Register();
        Engine.LoadScene("Main Menu");
        Engine.Frame();
        Console.WriteLine(Commands.Screen());

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            Commands.Execute(line);
            Console.WriteLine(Commands.Screen());
        }
    }
}

using System;
using UnityEngine;

namespace Host
{
    // Starts the game on scene 0 and plays the commands read from standard input.
    public static class Program
    {
        public static void Main()
        {
            PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "playerprefs.txt";
            Engine.SceneBuilder = Scenes.Build;
            Engine.LoadScene(0);
            Engine.RunFrame();
            string line;
            while (!Commands.Quit && !Engine.QuitRequested && (line = Console.ReadLine()) != null)
                Commands.Run(line);
        }
    }
}

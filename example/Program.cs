using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// Plays the engine's part for two runs of the game: the first goes through the tutorial, the
// second starts from the saved progress.
public static class Program
{
    public static void Main()
    {
        Application.DataPath = Path.Combine(Path.GetTempPath(), "shooter-example-" + Guid.NewGuid().ToString("N"));
        SceneManager.sceneLoaded += (scene, mode) => Say("scene loaded: " + scene.name);
        for (int run = 1; run <= 2; run++)
        {
            Say("run " + run);
            Host.Restart();
            Scenes.RegisterAll();
            SceneManager.LoadScene(Scenes.Loading);
            Host.RunUntil(() => Host.CurrentScene != Scenes.Loading && Host.CurrentScene != "", 500);
        }
        Directory.Delete(Application.DataPath, true);
    }

    static void Say(string what)
    {
        Console.WriteLine("> " + what);
    }
}

// The start: does Unity's part and no more. Registers the two scene builders, loads scene 0 and runs
// the frame loop in real time until Application.Quit; the game's Debug output goes to the console.
//   http_proxy=http://127.0.0.1:PORT dotnet run --project player
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Application.dataPath = Path.GetFullPath("Assets");
        Application.streamingAssetsPath = Path.Combine(Application.dataPath, "StreamingAssets");
        PlayerPrefs.FilePath = Path.GetFullPath("playerprefs.txt");
        Scenes.Register();
        SceneManager.LoadSceneAsync(0);
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (!Application.HasQuit)
        {
            Thread.Sleep(16);
            double now = clock.Elapsed.TotalSeconds;
            Engine.Step((float)(now - last));
            last = now;
        }
    }
}

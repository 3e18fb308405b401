using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the game as a player would: the server stand-in in process on a free loopback port, the
/// system proxy pointed at it, the start's scenes booted, frames stepped with a fixed delta.
/// </summary>
public static class Play
{
    public static readonly GameServer.Server Server = new GameServer.Server();
    static readonly int port = Server.Start(0);
    static int devices;

    static Play()
    {
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        string log = Environment.GetEnvironmentVariable("GAME_LOG");
        Debug.Output = log == null ? TextWriter.Null : new StreamWriter(log) { AutoFlush = true };
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Path.GetRandomFileName());
        Scenes.Register();
    }

    public static GameServer.Player Player => Server.Players[SystemInfo.deviceUniqueIdentifier];

    /// <summary>Starts the program afresh (a new device unless one is named) up to the start screen.</summary>
    public static void Boot(string device = null, bool toStartScreen = true)
    {
        Assert.True(GameGlobalController.GamePlay, "an earlier test left the game paused");
        GameGlobalController.CanOperationPanel = true;
        Engine.Reset();
        Engine.Errors.Clear();
        Application.HasQuit = false;
        SystemInfo.deviceUniqueIdentifier = device ?? "device-" + Interlocked.Increment(ref devices);
        SceneManager.LoadSceneAsync(0);
        Step();
        if (toStartScreen) Until(() => LevelSelectPanel.Instance && LevelSelectPanel.Instance.currentRows > 0);
    }

    /// <summary>Boots a player whose saved progress is the given level.</summary>
    public static void BootAt(int level)
    {
        Boot();
        Player.level = level;
        Boot(SystemInfo.deviceUniqueIdentifier);
    }

    public static LevelElement Grid(int levelID) =>
        Field<System.Collections.Generic.Dictionary<int, LevelElement>>(LevelSelectPanel.Instance, "dicLevelElement")[levelID];

    /// <summary>Opens a level from the level select grid, as a player does.</summary>
    public static GameObject Open(int levelID)
    {
        Click(Field<Button>(CommonPanel.Instance, "btnLevelSelect"));
        Click(Grid(levelID));
        return UnityEngine.Object.FindObjectOfType<GameLoader>().currentGame;
    }

    public static void Step(int frames = 1, float dt = 0.02f)
    {
        for (int i = 0; i < frames; i++) Engine.Step(dt);
    }

    public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / 0.02f));

    /// <summary>Steps frames until the condition holds, waiting out web requests in flight.</summary>
    public static void Until(Func<bool> condition, float gameSeconds = 30)
    {
        for (float t = 0; t < gameSeconds; t += 0.02f)
        {
            if (condition()) return;
            while (UnityWebRequest.InFlight > 0) Thread.Sleep(1);
            Engine.Step(0.02f);
        }
        Assert.True(condition(), "condition not met in " + gameSeconds + " s of game time");
    }

    /// <summary>Lets the requests in flight come back and their answers be handled.</summary>
    public static void Settle()
    {
        Until(() => UnityWebRequest.InFlight == 0, 5);
        Step(2);
    }

    public static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(o);

    public static void Click(Component c)
    {
        Pointer.Tap(c.gameObject);
        Step();
        Settle();
        Settle();
    }
}

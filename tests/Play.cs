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
        Input.touches = new Touch[0];
        Input.acceleration = Vector3.zero;
        Input.gyro.gravity = Vector3.zero;
        Input.gyro.userAcceleration = Vector3.zero;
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

    static readonly System.Collections.Generic.Dictionary<int, int> levels = new System.Collections.Generic.Dictionary<int, int>();

    /// <summary>The level number (grid position) of a GameID, as the table orders them.</summary>
    public static int LevelOf(int gameID)
    {
        if (levels.Count == 0)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(Scenes.LevelTable());
            foreach (System.Xml.XmlElement row in doc.SelectNodes("/List/Data"))
                if (int.TryParse(row.GetAttribute("GameID"), out int id)) levels[id] = int.Parse(row.GetAttribute("level"));
        }
        return levels[gameID];
    }

    /// <summary>
    /// Boots a player for whom this level is the next one and starts it; returns the level object.
    /// A design is applied to the level's prefab first, as a level designer would.
    /// </summary>
    public static GameObject Level(int gameID, Action<GameObject> design = null)
    {
        BootAt(LevelOf(gameID) - 1);
        design?.Invoke(UnityEngine.Object.FindObjectOfType<GameLoader>().littleGamesPre.Find(p => p.name == DataManager.Instance.GetGameData(gameID).PreGameName));
        Click(UnityEngine.Object.FindObjectOfType<StartPanel>().btnStart);
        Assert.Equal(gameID, GameLoader.currentGameID);
        return UnityEngine.Object.FindObjectOfType<GameLoader>().currentGame;
    }

    /// <summary>How often a sound was played: clip_Correct and clip_Wrong are the judge's marks.</summary>
    public static int Sounds(string clip) =>
        System.Linq.Enumerable.Count(Field<AudioSource>(AudioManager.Instance, "audioOtherSound").Played, c => c.name == clip);

    public static int Wrongs => Sounds("clip_Wrong");

    /// <summary>The correct mark, then the settlement with the level's end words, and the pass at the server.</summary>
    public static void Won(int gameID, int correctMarks = 1)
    {
        Until(() => Field<GameObject>(SettlementPanel.Instance, "rootPanel").activeSelf);
        Assert.Equal(correctMarks, Sounds("clip_Correct"));
        Assert.Equal(DataManager.Instance.GetGameData(gameID).EndWords, Field<Text>(SettlementPanel.Instance, "content").text);
        Until(() => Player.level == LevelOf(gameID));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Level design: a new object under parent, with an Image and the given parts.</summary>
    public static GameObject Add(GameObject parent, string name, params Type[] parts)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.AddComponent<Image>();
        foreach (Type t in parts) go.AddComponent(t);
        return go;
    }

    /// <summary>Gives an object a box collider of size pixels (a trigger when asked), and a body.</summary>
    public static GameObject Box(GameObject go, float size = 50, bool trigger = false, bool body = true)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = trigger;
        if (body) go.AddComponent<Rigidbody2D>();
        return go;
    }

    /// <summary>Drags go by the given screen offset in steps and lets go over dropOn.</summary>
    public static void Drag(GameObject go, Vector2 by, GameObject dropOn = null, int steps = 5)
    {
        Step();
        Pointer p = Pointer.Press(go);
        p.MoveTo(Pointer.ScreenPoint(go) + by, steps).Release(dropOn);
        Step();
        Settle();
    }

    /// <summary>Drags go onto target, holds a moment so they touch, and lets go over it.</summary>
    public static void DragOnto(GameObject go, GameObject target)
    {
        Step();
        Pointer p = Pointer.Press(go);
        p.MoveTo(Pointer.ScreenPoint(target), 5);
        Step(2);
        p.Release(target);
        Step();
        Settle();
    }

    /// <summary>Two fingers on the screen's middle row, moved in steps from one distance apart to another, then lifted.</summary>
    public static void Pinch(float fromApart, float toApart, int steps = 5)
    {
        for (int i = 0; i <= steps; i++)
        {
            float half = (fromApart + (toApart - fromApart) * i / steps) / 2;
            TouchPhase phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved;
            Input.touches = new[] { new Touch { phase = phase, position = new Vector2(540 - half, 960) }, new Touch { phase = phase, position = new Vector2(540 + half, 960) } };
            Step();
        }
        Input.touches = new Touch[0];
    }

    /// <summary>Shakes the device upward the given number of times while tilted sideways.</summary>
    public static void Shake(int times, float jolt = 0.4f)
    {
        Input.gyro.gravity = new Vector3(0.6f, 0, 0);
        for (int i = 0; i < times; i++)
        {
            Input.acceleration = Vector3.zero;
            Step();
            Input.acceleration = new Vector3(0, jolt, 0);
            Step();
        }
        Input.acceleration = Vector3.zero;
        Step();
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

    public static void Set(object o, string name, object value) =>
        o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(o, value);

    public static bool Settled => Field<GameObject>(SettlementPanel.Instance, "rootPanel").activeSelf;

    public static void Tap(GameObject go) => Click(go.transform);

    public static void Click(Component c)
    {
        Step();
        Pointer.Tap(c.gameObject);
        Step();
        Settle();
        Settle();
    }
}

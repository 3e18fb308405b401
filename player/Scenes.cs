// The start's scene builders, Unity's part: scene 0 (login) and scene 1 (the main scene), each
// built under inactive roots, its fields wired with blank placeholders (missing art is blank), then
// activated, so every Awake sees wired fields. The objects a level's player touches are level
// design, added by a test or a run on top.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The level table, as it ships in the game.</summary>
    public static string LevelTable()
    {
        using (Stream s = typeof(DataManager).Assembly.GetManifestResourceStream("LevelTable.xml"))
        using (StreamReader r = new StreamReader(s))
            return r.ReadToEnd();
    }

    public static void Register()
    {
        SceneManager.Builders[0] = BuildLogin;
        SceneManager.Builders[1] = BuildMain;
    }

    static GameObject Root(string name, float scale = 1)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.localScale = new Vector3(scale, scale, scale);
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>A component on a new child, wired; the named fields' objects start hidden.</summary>
    static T Add<T>(GameObject parent, params string[] hidden) where T : Component => Add<T>(parent, null, hidden);

    static T Add<T>(GameObject parent, Action<T> set, params string[] hidden) where T : Component
    {
        T c = Child(parent, typeof(T).Name).AddComponent<T>();
        set?.Invoke(c);
        Wire(c, hidden);
        return c;
    }

    /// <summary>Sets a serialized field, public or not, as the editor does.</summary>
    static void Set(object c, string field, object value)
    {
        c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, value);
    }

    /// <summary>
    /// Fills every empty serialized engine-typed field with a blank placeholder: a child object (with
    /// an Image unless the field is a graphic itself) carrying the field's component, a blank sprite,
    /// ten blank sprites for a sprite array (digits are indexed), a blank clip or font.
    /// </summary>
    public static void Wire(Component c, params string[] hidden)
    {
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type ft = f.FieldType;
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || ft.Assembly != typeof(GameObject).Assembly) continue;
                object v = f.GetValue(c);
                if (ft == typeof(Sprite[]) && ((Array)v).Length == 0)
                {
                    Sprite[] sps = new Sprite[10];
                    for (int i = 0; i < 10; i++) sps[i] = new Sprite { name = f.Name + i };
                    f.SetValue(c, sps);
                }
                if (v != null) continue;
                if (ft == typeof(Sprite)) f.SetValue(c, new Sprite { name = f.Name });
                else if (ft == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
                else if (ft == typeof(Font)) f.SetValue(c, new Font { name = f.Name });
                else if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
                {
                    GameObject go = Child(c.gameObject, f.Name);
                    if (!typeof(Graphic).IsAssignableFrom(ft)) go.AddComponent<Image>();
                    if (typeof(Component).IsAssignableFrom(ft) && !typeof(Transform).IsAssignableFrom(ft) && go.GetComponent(ft) == null) go.AddComponent(ft);
                    f.SetValue(c, ft == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(ft) ? go.transform : (object)go.GetComponent(ft));
                    if (Array.IndexOf(hidden, f.Name) >= 0) go.SetActive(false);
                }
            }
    }

    static void BuildLogin()
    {
        GameObject net = Root("NetWorkManager");
        net.AddComponent<NetWorkManager>();
        Child(net, "AdAndroidCallBack").AddComponent<AdAndroidCallBack>();
        GameObject wrong = Root("WrongPanel", 0.01f);
        Wire(wrong.AddComponent<WrongPanel>(), "root");
        GameObject canvas = Root("Canvas", 0.01f);
        Add<LoadingPanel>(canvas);
        net.SetActive(true);
        wrong.SetActive(true);
        canvas.SetActive(true);
    }

    /// <summary>The prefabs live under an inactive holder, so they never wake.</summary>
    static GameObject Prefab<T>(GameObject holder, string name, Action<T> set = null) where T : Component
    {
        GameObject go = Child(holder, name);
        go.AddComponent<Image>();
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        Wire(c);
        return go;
    }

    static void BuildMain()
    {
        GameObject prefabs = Root("Prefabs");
        GameObject num = Child(prefabs, "Num");
        num.AddComponent<Image>();
        GameObject levelElement = Prefab<LevelElement>(prefabs, "LevelElement", e => e.preNum = num);
        GameObject correct = Prefab<TweenScale>(prefabs, "Correct");
        GameObject wrong = Prefab<TweenScale>(prefabs, "Wrong");
        GameObject achievement = Prefab<AchievelmentElement>(prefabs, "AchievelmentElement");

        XmlDocument table = new XmlDocument();
        table.LoadXml(LevelTable());
        List<GameObject> levels = new List<GameObject>();
        List<Sprite> tips = new List<Sprite>();
        foreach (XmlElement row in table.SelectNodes("/List/Data"))
        {
            Type type = typeof(DataManager).Assembly.GetType(row.GetAttribute("PreGameName"));
            if (type == null) continue;
            GameObject level = Child(prefabs, type.Name);
            level.AddComponent<Image>();
            Wire(level.AddComponent(type));
            if (type == typeof(LittleGame_30)) Wire(level.AddComponent<HitSendInfo>());
            levels.Add(level);
            if (row.GetAttribute("TipsImg") != "") tips.Add(new Sprite { name = row.GetAttribute("TipsImg") });
        }

        GameObject main = Root("Main");
        Add<DataManager>(main, c =>
        {
            c.tAsset = new TextAsset(LevelTable());
            c.tipsSprite = tips;
        });
        Add<AudioManager>(main);
        GameObject canvas = Child(main, "Canvas");
        canvas.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        Add<GameLoader>(canvas, c => c.littleGamesPre = levels);
        Add<StartPanel>(canvas);
        Add<CommonPanel>(canvas, c => Set(c, "preNum", num), "rootPanel", "goTimeRoot");
        LevelSelectPanel select = Add<LevelSelectPanel>(canvas, c => Set(c, "preLevelElement", levelElement), "rootPanel");
        select.transform.Find("rootContent").gameObject.AddComponent<GridLayoutGroup>();
        Add<SettlementPanel>(canvas, "rootPanel");
        Add<TipsPanel>(canvas, "rootBigPanel", "rootSmallPanel", "rootBigType01", "rootBigType02");
        Add<AchievementPanel>(canvas, c => c.preAchiElement = achievement, "rootPanel");
        LoginAwardPanel award = Add<LoginAwardPanel>(canvas, "rootPanel", "btn_Get", "numText");
        award.ani.gameObject.AddComponent<LoginAwardAniEnd>();
        award.ani.SetClip("Lipinhe_ani", 1f, "AniEnd");
        Add<RewardShowPanel>(canvas, "keyTranRoot", "healthTranRoot");
        Add<SetMrgPanel>(canvas, "rootPanel");
        Add<LoadMaskPanel>(canvas, "rootPanel", "defineClick");
        Add<JudgePanel>(canvas, c =>
        {
            Set(c, "preCorrect", correct);
            Set(c, "preWrong", wrong);
        });
        main.SetActive(true);
    }
}

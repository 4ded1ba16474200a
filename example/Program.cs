// The start: plays Unity's part for the scripts in src/. It builds the scenes, runs frames of 0.1 s
// and passes clicks and keys, one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part by hand: the scenes are built in code, and each command line, from Main or
/// from the tests, goes through Run.
/// </summary>
public static class Example
{
    static void Main()
    {
        Open();
        string line;
        // The quit flag is checked before each read, so once a script calls Application.Quit, no
        // further line is read.
        while (!Application.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    // Opens the main menu and runs its first frame.
    public static void Open()
    {
        Application.LoadLevel(0);
        Load();
        Frame();
    }

    public static void Run(string line)
    {
        // Words are split on single spaces, so two spaces in a row give an empty word. Every
        // command but show reads words[1].
        string[] words = line.Split(' ');
        if (words[0] == "click")
            Member(words[1], (m, target) => ((MethodInfo)m).Invoke(target, null));
        else if (words[0] == "key")
            Input.down = Enum.Parse<KeyCode>(words[1]);
        else if (words[0] == "frames")
            for (int i = int.Parse(words[1]); i > 0; i--)
                Frame();
        else if (words[0] == "set")
            Member(words[1], (m, target) =>
            {
                FieldInfo f = m as FieldInfo;
                PropertyInfo p = m as PropertyInfo;
                // The text is converted to the member's own type in the invariant culture, so "set
                // Time.timeScale 0" gives the float 0 and "set Gun.Zooming true" gives a bool.
                object value = Convert.ChangeType(words[2], f != null ? f.FieldType : p.PropertyType, CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(target, value); else p.SetValue(target, value);
            });
        else if (words[0] == "get")
            Member(words[1], (m, target) => Console.WriteLine(m is FieldInfo ? ((FieldInfo)m).GetValue(target) : ((PropertyInfo)m).GetValue(target)));
        else if (words[0] == "show")
            Show();
        else
            Console.WriteLine("unknown command: " + line);
    }

    // Finds TYPE.MEMBER in src/ or the stand-in, and the live component it belongs to unless static.
    static void Member(string name, Action<MemberInfo, object> use)
    {
        // The split is at the last dot, so "MainMenuScript.PlayButtonFunction" gives the type
        // "MainMenuScript" and the member "PlayButtonFunction".
        int dot = name.LastIndexOf('.');
        Assembly game = typeof(LockingLevel).Assembly;
        // When no type has the bare name, the name is tried again with "UnityEngine." in front, so
        // "Time.timeScale" reaches UnityEngine.Time.
        Type type = dot < 0 ? null : game.GetType(name.Substring(0, dot)) ?? game.GetType("UnityEngine." + name.Substring(0, dot));
        // GetMember with no flags sees only public members, and the first match of any kind is
        // taken.
        MemberInfo m = type == null ? null : type.GetMember(name.Substring(dot + 1)).FirstOrDefault();
        // The target is the first live component of the type in object-creation order. Components
        // on inactive objects are passed over.
        object target = type == null ? null : Components().FirstOrDefault(c => Live(c) && type.IsInstanceOfType(c));
        // A property's staticness is read from its getter. Anything that is neither a field nor a
        // property is treated as a method.
        bool isStatic = m is FieldInfo ? ((FieldInfo)m).IsStatic : m is PropertyInfo ? ((PropertyInfo)m).GetMethod.IsStatic : m != null && ((MethodInfo)m).IsStatic;
        if (m == null || target == null && !isStatic)
            Console.WriteLine("not found: " + name);
        else
            use(m, target);
    }

    /// <summary>
    /// A fresh snapshot over every object, inactive ones included, in creation order and then
    /// component order.
    /// </summary>
    static List<Component> Components() { return GameObject.objects.SelectMany(o => o.components).ToList(); }

    /// <summary>
    /// The objects-list check matters because a snapshot taken earlier in the frame can still hold
    /// components of an object destroyed since then.
    /// </summary>
    static bool Live(Component c) { return c.gameObject.activeSelf && GameObject.objects.Contains(c.gameObject); }

    // One frame: Start for new scripts, Update, due coroutines, OnGUI, due delayed Destroys, then the
    // load that a script asked for.
    static void Frame()
    {
        // Time moves before any script runs, so the first frame after Open sees 0.1 at timeScale
        // 1. At timeScale 0, no WaitForSeconds and no delayed Destroy ever falls due.
        Time.time += 0.1f * Time.timeScale;
        // Scripts added during this frame, for instance by a scene load, are not run until the
        // next frame.
        List<MonoBehaviour> scripts = Components().OfType<MonoBehaviour>().ToList();
        foreach (MonoBehaviour s in scripts.Where(s => !s.started && Live(s)))
        {
            // The flag is set before Start is sent, so Start runs once. A script that is inactive
            // at first gets Start in the first frame in which it is live.
            s.started = true;
            UnityEngine.Object.Send(s, "Start");
        }
        foreach (MonoBehaviour s in scripts.Where(Live))
            UnityEngine.Object.Send(s, "Update");
        foreach (MonoBehaviour s in scripts.Where(Live))
            foreach (KeyValuePair<System.Collections.IEnumerator, float> r in s.routines.FindAll(r => Due(r.Value)))
            {
                // The coroutine is removed before it is resumed, because Resume adds it back with
                // its next due time. FindAll hands over a copy, so the list can change during the
                // loop.
                s.routines.Remove(r);
                s.Resume(r.Key);
            }
        // Cleared just before OnGUI, so show lists only what the latest frame drew.
        GUI.drawn.Clear();
        foreach (MonoBehaviour s in scripts.Where(Live))
            UnityEngine.Object.Send(s, "OnGUI");
        foreach (KeyValuePair<GameObject, float> d in UnityEngine.Object.later.FindAll(d => Due(d.Value)))
        {
            UnityEngine.Object.later.Remove(d);
            UnityEngine.Object.Destroy(d.Key);
        }
        // Not cleared at the very end: Load runs after this line.
        Input.down = KeyCode.None;
        // Because the load runs last, a LoadLevel from a click or a message takes effect at the
        // end of the next frame, and the new scene's scripts get Start one frame after that. This
        // is why the tests run two frames after a load.
        Load();
    }

    // Sums of 0.1 s frames drift in float, so what falls due within a millisecond is due.
    static bool Due(float time) { return time <= Time.time + 0.001f; }

    // A scene load: every object that is not kept goes, then the scene is built. "MainMenu", the
    // only scene loaded by name, is scene 0.
    static void Load()
    {
        if (Application.next == null)
            return;
        int index = Application.next is int ? (int)Application.next : 0;
        // Cleared before the scene is built, so a LoadLevel called from an Awake during the build
        // waits for the next frame's end.
        Application.next = null;
        // Objects kept by DontDestroyOnLoad survive. The components of removed objects drop out of
        // every later snapshot.
        GameObject.objects.RemoveAll(o => !o.kept);
        Application.loadedLevel = index;
        // Every index other than 0 builds the same level scene; only loadedLevel tells the levels
        // apart.
        if (index == 0)
            Menu();
        else
            Level();
    }

    static void Menu()
    {
        GameObject sound = new GameObject("SoundEff") { tag = "ClickSound" };
        sound.AddComponent<AudioSource>();
        sound.AddComponent<ButtonClickSound>();
        sound.AddComponent<TraverseScreenScript>();
        // AddComponent sends Awake before Wire has run, so an Awake sees the script's GameObject
        // fields still null.
        MainMenuScript menu = Wire(new GameObject("MainMenu").AddComponent<MainMenuScript>());
        // The second grid container starts inactive, so the grid opens on its first container.
        menu.levels_container2.SetActive(false);
        menu.lockedLevels = new GameObject[12];
        for (int i = 0; i < 12; i++)
            menu.lockedLevels[i] = new GameObject("lock" + (i + 2));
    }

    static void Level()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<AudioSource>();
        HealthController health = player.AddComponent<HealthController>();
        new GameObject("Music") { tag = "Music" }.AddComponent<AudioSource>();
        new GameObject("OnFire") { tag = "OnFire" }.AddComponent<AudioSource>();
        for (int i = 1; i <= 3; i++)
            new GameObject("Enemy" + i) { tag = "Enemy" }.AddComponent<AudioSource>();
        // Because the clip is named "fire", playing it prints a line ending in " fire".
        new GameObject("FireSound").AddComponent<PlayOnFireSound>().onfire = new AudioClip { name = "fire" };
        PauseScrips pause = new GameObject("PauseMenu").AddComponent<PauseScrips>();
        pause.soundButton[0] = new GameObject("SoundMute");
        pause.soundButton[1] = new GameObject("SoundUnMute");
        new GameObject("MuzzleFlash").AddComponent<DestroyMuzzleFlash>();
        LockingLevel level = Wire(new GameObject("LockingLevel").AddComponent<LockingLevel>());
        // Wire has to run first: it creates PauseButton, enemyText and ShowHealth, which receive
        // these components.
        level.pauseImge = level.PauseButton.AddComponent<Image>();
        level.enemyText.AddComponent<Text>();
        level.enemyText.AddComponent<KillText>();
        ProgressBar bar = level.ShowHealth.AddComponent<ProgressBar>();
        bar.healthController = health;
        bar.backgroundTexture = MakeTexture("background", Color.white);
        bar.foregroundTexture = MakeTexture("foreground", Color.white);
        // A two-texel ramp from red to green. Sampled at 0.5, GetPixelBilinear gives x = 0.5·2 −
        // 0.5 = 0.5, and so RGBA(0.5, 0.5, 0, 1).
        bar.damageTexture = MakeTexture("damage", new Color(1f, 0f, 0f, 1f), new Color(0f, 1f, 0f, 1f));
    }

    // Gives each public GameObject field of the script an object of the field's name.
    static T Wire<T>(T script)
    {
        // DeclaredOnly keeps out the inherited public gameObject field, which would otherwise be
        // replaced by a new object.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            if (f.FieldType == typeof(GameObject))
                f.SetValue(script, new GameObject(f.Name));
        return script;
    }

    static Texture2D MakeTexture(string name, params Color[] pixels)
    {
        // A single row one texel wide per color given.
        Texture2D texture = new Texture2D(pixels.Length, 1) { name = name };
        texture.SetPixels(pixels);
        return texture;
    }

    static void Show()
    {
        List<GameObject> active = GameObject.objects.FindAll(o => o.activeSelf);
        Console.WriteLine("scene " + Application.loadedLevel + ", timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        Console.WriteLine("active: " + string.Join(", ", active));
        // PlayerPrefs.values is sorted, so keys print in order. With no prefs the line is just
        // "prefs: ".
        Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
        foreach (Text t in active.SelectMany(o => o.components).OfType<Text>())
            Console.WriteLine("text " + t.gameObject + ": " + t.text);
        // Lists the active objects that have at least one muted AudioSource, in creation order.
        Console.WriteLine("muted: " + string.Join(", ", active.Where(o => o.components.OfType<AudioSource>().Any(a => a.mute))));
        foreach (string d in GUI.drawn)
            Console.WriteLine("drew " + d);
    }
}

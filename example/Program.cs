// The start: plays the engine's part — the two scenes, the frame loop and the player's input — and reads commands.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameHost
{
    /// <summary>
    /// Length of one simulated frame, 1/60 s; Boot, Tap, Swipe, pause and resume each advance the
    /// engine by this step after acting.
    /// </summary>
    public const float Frame = 1 / 60f;

    static void Main()
    {
        Boot();
        // Two seconds pass before the first command is read, just as with the command "wait 2".
        Engine.Run(2);
        string line;
        // Reading stops at end of input or at a line that trims to "quit"; each reply already ends
        // in its own newline, and silent commands reply with an empty string.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(Command(line));
        }
    }

    /// <summary>A fresh boot: the world emptied, the scenes registered, "GameStart" loaded and its first frame run.</summary>
    public static void Boot()
    {
        Engine.Reset();
        // Each scene name is tied to the method that builds its objects, so the names passed to
        // LoadScene must match these exactly.
        Engine.RegisterScene("GameStart", BuildGameStart);
        Engine.RegisterScene("Level 1-1", BuildLevel);
        SceneManager.LoadScene("GameStart");
        Engine.Step(Frame);
    }

    static void BuildGameStart()
    {
        GameObject init = new GameObject("GameStart");
        init.AddComponent<TallavexInit>();
        init.AddComponent<GameCenter>();
        init.AddComponent<InitSuperSonic>();
    }

    static void BuildLevel()
    {
        // The MainCamera tag makes this the camera that Camera.main returns, which Show and
        // PointerSlicer use to map between screen and world.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 13.2f, -30);
        camera.AddComponent<Camera>();
        AddDisabled<FrostEffect>(camera);
        AddDisabled<UnderwaterEffect>(camera);

        // UserInterface looks this object up by the name "Player" and checks which controller
        // component it carries.
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<PlayerController>();
        player.AddComponent<ComboHandler>();
        player.AddComponent<PointerSlicer>();

        GameObject ui = new GameObject("GameUI");
        ui.AddComponent<Canvas>();
        // UserInterface.Awake finds these by name with transform.Find, so each must be a direct
        // child of GameUI, and all must exist before UserInterface is added below, since its Awake
        // runs during AddComponent.
        UiChild<Text>(ui, "Score", 80, 680);
        UiChild<Text>(ui, "BestScore", 80, 640);
        UiChild<Text>(ui, "Timer", 1200, 680).gameObject.AddComponent<AudioSource>();
        UiChild<Text>(ui, "Combo", 640, 600);
        // Both images share one position; InitialiseArcadeUI and InitialiseTimeUI show or hide
        // them together.
        UiChild<Image>(ui, "NextSpecial", 1200, 600);
        UiChild<Image>(ui, "NextSpecialTimer", 1200, 600);
        ui.AddComponent<UserInterface>();

        GameObject emojiLauncher = new GameObject("EmojiLauncher");
        emojiLauncher.transform.position = new Vector3(0, 7.5f, 0);
        AddDisabled<EmojiLauncher>(emojiLauncher);
        GameObject powerupLauncher = new GameObject("PowerupLauncher");
        powerupLauncher.transform.position = new Vector3(-10, 12, 0);
        AddDisabled<PowerupLauncher>(powerupLauncher);
        powerupLauncher.AddComponent<AudioSource>();
        foreach (string sound in new[] { "AudioSwoosh", "AudioSplat", "Gong" }) new GameObject(sound).AddComponent<AudioSource>();

        GameObject god = new GameObject("God");
        GameObject clouds = new GameObject("Clouds");
        clouds.transform.position = new Vector3(0, 18, 10);
        clouds.AddComponent<SurroundClouds>();
        GameObject cloud = new GameObject("Cloud");
        // Assigning transform.parent keeps Cloud's world position, so it stays at the origin, and
        // later moves of Clouds carry it along.
        cloud.transform.parent = clouds.transform;
        cloud.AddComponent<CloudDrift>();

        // Instantiate names the copy with a "(Clone)" suffix, so it is renamed to plain MenuUI.
        GameObject menu = UnityEngine.Object.Instantiate(Resources.Load("MenuUI") as GameObject);
        menu.name = "MenuUI";
    }

    /// <summary>A component that the scene holds disabled: it gets Awake but no OnEnable.</summary>
    static void AddDisabled<T>(GameObject g) where T : Behaviour
    {
        // On an inactive object, AddComponent holds back Awake; because the component is disabled
        // before reactivation, SetActive(true) then runs Awake but not OnEnable. The object is
        // always left active.
        g.SetActive(false);
        g.AddComponent<T>().enabled = false;
        g.SetActive(true);
    }

    static T UiChild<T>(GameObject parent, string name, float x, float y) where T : Component
    {
        GameObject child = new GameObject(name);
        // The component is returned so callers can add more to its object, as the Timer line does;
        // the position is set after parenting and is in world space.
        T part = child.AddComponent<T>();
        child.transform.parent = parent.transform;
        child.transform.position = new Vector3(x, y, 0);
        return part;
    }

    /// <summary>Runs one command line and returns what it prints.</summary>
    public static string Command(string line)
    {
        // Empty entries are dropped, so extra spaces are harmless; command words are matched
        // case-sensitively.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        switch (w[0])
        {
            case "tap":
                return Tap(w[1]) ? "" : "no button " + w[1] + " to tap\n";
            case "swipe":
                // Parsing uses the invariant culture, so decimals take a dot on any locale; "swipe
                // 100 200 700 200" drags from (100, 200) to (700, 200).
                float[] p = w.Skip(1).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                Swipe(new Vector2(p[0], p[1]), new Vector2(p[2], p[3]));
                return "";
            case "wait":
                Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                return "";
            case "show":
                return Show();
            case "pause":
            case "resume":
                Engine.ApplicationPause(w[0] == "pause");
                Engine.Step(Frame);
                return "";
            default:
                return "unknown command: " + w[0] + " (tap NAME, swipe X1 Y1 X2 Y2, wait SECONDS, show, pause, resume, quit)\n";
        }
    }

    /// <summary>Clicks the active, interactable button of that name on an enabled canvas, then runs a frame.</summary>
    public static bool Tap(string name)
    {
        // Objects are searched in the order Engine.Live gives them, and the first match wins, so
        // among buttons with the same name the earliest found is tapped.
        Button button = Engine.Live().Select(g => g.GetComponent<Button>())
            .FirstOrDefault(b => b != null && b.name == name && b.interactable && b.gameObject.activeInHierarchy && OnScreen(b.transform));
        if (button == null) return false;
        button.onClick.Invoke();
        Engine.Step(Frame);
        return true;
    }

    /// <summary>Drags the pointer from one screen point to another over 0.1 s, then lets go.</summary>
    public static void Swipe(Vector2 from, Vector2 to)
    {
        // Seven samples at fractions 0, 1/6, …, 1, each held for one frame; the six moves between
        // them take 6/60 = 0.1 s. From (0,0) to (600,0), the pointer moves 100 px per frame.
        for (int i = 0; i <= 6; i++)
        {
            Engine.SetPointer(from + (to - from) * (i / 6f), true);
            Engine.Step(Frame);
        }
        // Releasing the button makes PointerSlicer stop tracking and clear its set of pieces made
        // this stroke.
        Engine.SetPointer(to, false);
        Engine.Step(Frame);
    }

    /// <summary>
    /// The nearest Canvas above t decides, by its enabled flag alone; an object with no Canvas
    /// above it counts as off screen.
    /// </summary>
    static bool OnScreen(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null) return canvas.enabled;
        }
        return false;
    }

    /// <summary>The texts and buttons of enabled canvases, then each emoji with its screen position.</summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        // A canvas object prints as a header; on a single object a button takes precedence over a
        // text; empty texts are skipped.
        foreach (GameObject g in Engine.Live().Where(g => g.activeInHierarchy && OnScreen(g.transform)))
        {
            Text text = g.GetComponent<Text>();
            Button button = g.GetComponent<Button>();
            if (g.GetComponent<Canvas>() != null) s.Append("[" + g.name + "]\n");
            if (button != null) s.Append("  button " + g.name + (button.interactable ? "" : " (disabled)") + "\n");
            else if (text != null && text.text != "") s.Append("  " + g.name + ": " + text.text + "\n");
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Emoji"))
        {
            // Screen positions are truncated to whole pixels, so an x of 640.7 prints as 640.
            Vector3 at = Camera.main.WorldToScreenPoint(g.transform.position);
            s.Append("emoji " + g.name + " at " + (int)at.x + " " + (int)at.y + "\n");
        }
        return s.ToString();
    }
}

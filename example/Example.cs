// The host example: does the engine's part for the game's scripts. It lays out the scenes as in the
// editor, wakes and starts the scripts, opens each scene that is loaded, and reads commands, one a
// line: click PATH, drop PATH N, wait SECONDS, send OBJECT METHOD [ARG...], quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example
{
    /// <summary>
    /// The roots of the current layout in build order: managers, garage, play. Launch destroys
    /// these before building new ones, so an earlier layout drops out of GameObject.all.
    /// </summary>
    static GameObject[] roots = new GameObject[0];
    /// <summary>
    /// The two scene roots; Open shows the one it is given and hides the other.
    /// </summary>
    static GameObject garage, play;
    // Each object's active state as laid out, given back when a scene opens.
    static readonly Dictionary<GameObject, bool> laid = new Dictionary<GameObject, bool>();
    /// <summary>
    /// The x position for the next object Add makes: each object takes the next whole number, 1, 2,
    /// 3 and so on, so no two objects share a position. It is never reset, not even by Launch.
    /// </summary>
    static int placed;
    /// <summary>
    /// Set through Application.quitting; Main stops reading commands once it is true.
    /// </summary>
    static bool quit;

    /// <summary>
    /// A static constructor runs once, so these handlers are subscribed once however many times
    /// Launch runs.
    /// </summary>
    static Example()
    {
        // Any loaded scene not named as the garage opens the play layout, so both play scenes
        // share it. GameMgr.Instance is read at load time, so it belongs to the latest Launch.
        SceneManager.sceneLoaded += (scene, mode) => Open(scene.name == GameMgr.Instance.garageName ? garage : play);
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        Launch();
        Show();
        // The loop ends at end of input, on a line reading quit, or after the game calls
        // Application.Quit; quit is tested before reading, so no line is read after that.
        for (string line; !quit && (line = Console.ReadLine()) != null && line != "quit";)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // GetBaseException reaches past the TargetInvocationException that reflection
                // wraps around errors thrown through send, so the script's own message is printed.
                // The loop then goes on with the next line.
                Console.WriteLine("cannot: " + e.GetBaseException().Message);
            }
        }
    }

    /// <summary>
    /// Lays out the managers and both scenes, wakes every script, starts the managers and opens the
    /// garage.
    /// </summary>
    public static void Launch()
    {
        // Each old root and its children leave GameObject.all, so Find and FindObjectsOfType stop
        // seeing them.
        foreach (GameObject root in roots)
            Object.Destroy(root);
        // Without clearing, Open would go on resetting objects of the destroyed layout.
        laid.Clear();
        GameObject managers = Managers();
        // Managers is built first because Play needs it to hand the car, camera and mirror objects
        // to GameMgr and SetManager.
        roots = new[] { managers, garage = Garage(), play = Play(managers) };
        foreach (GameObject root in roots)
        {
            // Records each object's own active flag, hidden ones included, before any script runs;
            // Open restores exactly this.
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                laid[t.gameObject] = t.gameObject.activeSelf;
            // Awake is sent root by root after every field is filled, managers first. Their
            // Instance fields therefore exist before the scene scripts wake, and MapManager finds
            // mapList already set.
            Message(root, "Awake");
        }
        // Must come after the managers' Awake, which sets GameMgr.Instance. Index 0 is the garage,
        // so LoadScene(0) goes back to it.
        SceneManager.scenesInBuild = new[] { GameMgr.Instance.garageName, "Play1", "Play2" };
        // Managers get Start once, here; scene scripts get theirs from Open each time their scene
        // opens.
        Message(managers, "Start");
        // The first opening is direct, so no sceneLoaded fires and no scene line is printed for
        // it.
        Open(garage);
    }

    static void Open(GameObject scene)
    {
        // Every object, the managers' included, gets back its laid-out state, so panels and groups
        // changed during the last visit start over as in a freshly loaded scene.
        foreach (KeyValuePair<GameObject, bool> o in laid)
            o.Key.SetActive(o.Value);
        garage.SetActive(scene == garage);
        play.SetActive(scene == play);
        Message(scene, "Start");
    }

    static void Message(GameObject root, string method)
    {
        // Each MonoBehaviour under root, hidden ones too, gets the named parameterless method if
        // reflection finds it as a public or non-public instance method; scripts without it are
        // skipped.
        foreach (MonoBehaviour m in root.GetComponentsInChildren<MonoBehaviour>(true))
            m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, null);
    }

    /// <summary>
    /// Runs one command as a frame, then prints the open panels.
    /// </summary>
    public static void Run(string line)
    {
        // Repeated spaces count as one. An empty line leaves w empty, so w[0] throws and Main
        // reports it.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Stays 0 unless the command is wait. A zero-second frame still carries out a scene load
        // asked for during the command and runs Invokes already due.
        float seconds = 0;
        switch (w[0])
        {
            case "click":
                // Find needs an active object whose path ends with w[1]; a hidden one is not found
                // and the call throws.
                GameObject.Find(w[1]).GetComponent<Button>().onClick.Invoke();
                break;
            case "drop":
                // Setting the value it already holds fires nothing.
                GameObject.Find(w[1]).GetComponent<Dropdown>().value = int.Parse(w[2]);
                break;
            case "wait":
                seconds = float.Parse(w[1], CultureInfo.InvariantCulture);
                break;
            case "send":
                MethodInfo method = null;
                // Looks through objects named w[1], in layout order, and their children, and takes
                // the first script whose type has a public method named w[2]. method is assigned
                // inside First, so afterwards it holds that match; no match makes First throw.
                MonoBehaviour script = laid.Keys.Where(o => o.name == w[1])
                    .SelectMany(o => o.GetComponentsInChildren<MonoBehaviour>(true))
                    .First(m => (method = m.GetType().GetMethod(w[2])) != null);
                // Words after the method name are converted, in order, to the parameter types with
                // invariant culture. Extra words are left unused, and too few make w[3 + i] throw.
                method.Invoke(script, method.GetParameters()
                    .Select((p, i) => Convert.ChangeType(w[3 + i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
                break;
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
        // Every command ends as a frame: first a scene load asked for during it, then the clock
        // moves, then due Invokes run.
        Time.Pass(seconds);
        Show();
    }

    /// <summary>
    /// Prints each open panel with its texts, and the images and buttons shown.
    /// </summary>
    static void Show()
    {
        foreach (ViewMono v in Object.FindObjectsOfType<ViewMono>())
        {
            // One line per open panel: texts as name=text, images as name=sprite or the bare name
            // without a sprite, then button names, each only if active in the hierarchy.
            // FindObjectsOfType sees only active objects, so closed panels print nothing.
            Console.WriteLine(v.name + ": " + string.Join(" ", v.TextDict.Values.Where(Shown).Select(t => t.name + "=" + t.text)
                .Concat(v.ImgDict.Values.Where(Shown).Select(i => i.sprite == null ? i.name : i.name + "=" + i.sprite.name))
                .Concat(v.ButtonDict.Values.Where(Shown).Select(b => b.name))));
        }
    }

    static bool Shown(Component c)
    {
        // Uses activeInHierarchy, so a part inside a hidden group counts as not shown even when
        // its own flag is on.
        return c.gameObject.activeInHierarchy;
    }

    static GameObject Add(GameObject parent, string name, params Type[] components)
    {
        GameObject o = new GameObject(name, components);
        // A null parent leaves the object at the top level.
        o.transform.SetParent(parent?.transform);
        o.transform.position = new Vector3(++placed, 0, 0);
        return o;
    }

    /// <summary>
    /// A hidden panel with its presenter and view, and its parts by path, e.g. "imgType/btnPlay":
    /// btn a Button, img an Image, txt a Text, drop a Dropdown.
    /// </summary>
    static T Panel<T>(GameObject parent, string name, params string[] parts) where T : Component
    {
        // The view sits on the panel beside the presenter T, and ViewObject points it at the panel
        // itself.
        GameObject panel = Add(parent, name, typeof(T), typeof(ViewMono));
        panel.GetComponent<ViewMono>().ViewObject = panel;
        // Hidden before Launch records the layout, so the panel starts closed each time its scene
        // opens.
        panel.SetActive(false);
        foreach (string path in parts)
        {
            GameObject o = panel;
            // Each path step reuses a child of that name if the object above has one, so
            // imgScene/btnMap0 and imgScene/btnMap1 share one imgScene. A new step gets a
            // component by prefix: btn a Button, img an Image, txt a Text, anything else a
            // Dropdown.
            foreach (string part in path.Split('/'))
                o = o.transform.Find(part)?.gameObject ?? Add(o, part, part.StartsWith("btn") ? typeof(Button)
                    : part.StartsWith("img") ? typeof(Image) : part.StartsWith("txt") ? typeof(Text) : typeof(Dropdown));
        }
        return panel.GetComponent<T>();
    }

    static T Part<T>(Component panel, string name) where T : Component
    {
        // Searches depth-first, hidden objects included, for the first T on an object with that
        // name; finding none makes First throw.
        return panel.GetComponentsInChildren<T>(true).First(c => c.name == name);
    }

    static void Hide(Component panel, params string[] names)
    {
        foreach (string name in names)
            Part<Transform>(panel, name).gameObject.SetActive(false);
    }

    static Sprite[] Sprites(string name)
    {
        // The names end in the index 0 to 2 (icon0, icon1, icon2), so a picked sprite shows which
        // index was chosen.
        return Enumerable.Range(0, 3).Select(i => new Sprite { name = name + i }).ToArray();
    }

    static GameObject Managers()
    {
        GameObject m = Add(null, "Managers", typeof(GameMgr), typeof(MapManager), typeof(PlayerManager), typeof(SetManager), typeof(SoundManager));
        GameMgr game = m.GetComponent<GameMgr>();
        game.menuBack = true;
        game.garageName = "Garage";
        // Map 1 is open and free; map 2 is locked at a price of 500, below the player's 800 coins.
        m.GetComponent<MapManager>().mapList = new List<Map> { new Map { Id = 1 }, new Map { Id = 2, Price = 500, Locked = true } };
        m.GetComponent<PlayerManager>().player = new Player { Coins = 800, Score0 = 120, Score1 = 340, Score2 = 90 };
        m.GetComponent<SetManager>().UseMirrors = true;
        SoundManager sound = m.GetComponent<SoundManager>();
        // Music and Sound are children of the managers, so they are recorded in laid; an
        // AudioSource only sounds while its object is active in the hierarchy.
        sound.bgm = Add(m, "Music", typeof(AudioSource)).GetComponent<AudioSource>();
        sound.bgm.clip = new AudioClip { name = "music" };
        sound.bgm.loop = true;
        sound.sound = Add(m, "Sound", typeof(AudioSource)).GetComponent<AudioSource>();
        sound.clips = new[] { new AudioClip { name = "click" } };
        return m;
    }

    static GameObject Garage()
    {
        GameObject g = Add(null, "Garage");
        GameObject cars = Add(g, "CarContainer");
        Panel<MenuViewPresenter>(g, "Menu", "btnMore", "btnPlay", "btnExit", "btnRate", "btnShare", "btnRank", "btnLevel", "btnSet", "btnGetFree", "btnGame1");
        Panel<CarsViewPresenter>(g, "Cars", "btnNext");
        MapViewPresenter map = Panel<MapViewPresenter>(g, "Map", "txtPlayerCoin", "btnGetFree", "btnBack",
            "imgScene/imgMapbg", "imgScene/btnMap0", "imgScene/btnMap1", "imgScene/btnLocked0", "imgScene/btnLocked1",
            "imgScene/txtMapPrice0", "imgScene/txtMapPrice1", "imgScene/btnNext",
            "imgType/imgMapbg2", "imgType/btnType0", "imgType/btnType1", "imgType/btnType2", "imgType/btnType3",
            "imgType/txtTypeScore0", "imgType/txtTypeScore1", "imgType/txtTypeScore2", "imgType/btnBack1", "imgType/btnPlay");
        map.carContatiner = cars;
        // Nested in Map and shown, so it opens with the map panel; its own ViewMono keeps its
        // parts out of Map's dictionaries.
        PopularizeViewPresenter pop = Panel<PopularizeViewPresenter>(map.gameObject, "Popularize", "imgIcon", "imgBadge", "txtTgName", "btnGame3", "btnClose");
        pop.gameObject.SetActive(true);
        pop.TGIcon = Part<Image>(pop, "imgIcon");
        pop.TGXc = Part<Image>(pop, "imgBadge");
        pop.icons = Sprites("icon");
        pop.xcs = Sprites("badge");
        // Three names, matching the three icons and three badges.
        pop.tgNane = new[] { "Traffic Moto", "Moto Rider", "Drift Racer" };
        SetViewPresenter set = Panel<SetViewPresenter>(g, "Set", "imgSet/btnSound", "imgSet/txtSound", "imgSet/btnMirrors", "imgSet/txtMirrors",
            "imgSet/dropCamera", "imgSet/dropControl", "btnClose");
        set.carContiner = cars;
        // Dropdowns are handed over as fields, while buttons, images and texts are found by name
        // in the view.
        set.dropCamera = Part<Dropdown>(set, "dropCamera");
        set.dropControl = Part<Dropdown>(set, "dropControl");
        Panel<ShareViewPresenter>(g, "Share", "txtTitle", "btnLeft", "btnRight", "btnClose", "btnYes", "btnNo");
        Panel<TipViewPresenter>(g, "Tip", "txtMessage");
        return g;
    }

    static GameObject Play(GameObject managers)
    {
        GameObject p = Add(null, "Play");
        Panel<GameViewPresenter>(p, "Game", "btnPause");
        PauseViewPresenter pause = Panel<PauseViewPresenter>(p, "Pause", "txtScore", "txtDistance", "txtMiss", "txtHightSpeed",
            "btnResume", "btnShowQuit", "btnShowRestart", "btnShowSet", "btnTG", "btnLevel", "btnRank",
            "imgQuit/btnYesQuit", "imgQuit/btnNoQuit", "imgRestart/btnYesRestart", "imgRestart/btnNoRestart",
            "imgSet/btnMirrors", "imgSet/txtMirrors", "imgSet/btnSound", "imgSet/txtSound", "imgSet/dropCamera", "imgSet/dropControl", "imgSet/btnCloseSet");
        pause.dropCamera = Part<Dropdown>(pause, "dropCamera");
        pause.dropControl = Part<Dropdown>(pause, "dropControl");
        // Hidden before Launch records them, so these groups start closed in each opened run.
        Hide(pause, "imgQuit", "imgRestart", "imgSet");
        OverViewPresenter over = Panel<OverViewPresenter>(p, "Over", "imgBroken", "imgCrashed/btnCancel",
            "imgOver/txtScore", "imgOver/txtCoins", "imgOver/txtHightScore", "imgOver/txtDistance", "imgOver/txtMiss", "imgOver/txtHighSpeed",
            "imgOver/btnFree", "imgOver/btnRank", "imgOver/btnLevel", "imgOver/btnMenu", "imgOver/btnRestart", "imgOver/btnTG", "imgOver/btnRate", "imgOver/btnShare");
        Hide(over, "imgCrashed", "imgOver");
        GameObject controllers = Add(p, "Controllers", typeof(InputSystem));
        // In the order InputSystem's comment gives: tilt, buttons, wheel.
        controllers.GetComponent<InputSystem>().controllers = new[] { Add(controllers, "Tilt"), Add(controllers, "Buttons"), Add(controllers, "Wheel") };
        GameObject car = Add(p, "Car", typeof(LineCarControl));
        GameMgr game = managers.GetComponent<GameMgr>();
        game.lineCarControl = car.GetComponent<LineCarControl>();
        // Four anchors, Anchor0 to Anchor3; the camera itself is laid directly under the car.
        game.cameraParents = Enumerable.Range(0, 4).Select(i => Add(car, "Anchor" + i).transform).ToArray();
        game.mainCamera = Add(car, "Camera").transform;
        // The mirrors sit under the car, where SetUseMirrors shows or hides them.
        managers.GetComponent<SetManager>().mirrors = new[] { Add(car, "Mirrors") };
        return p;
    }
}

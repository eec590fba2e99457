// The engine's part, played on the stand-in of stubs/: it builds scene 0 (the menu) and scene 1
// (the game) from plain placeholder objects, as Unity builds them from their scene files, opens
// scene 0, runs the frames and hands on the player's commands, one a line from standard input:
//   click METHOD [ARG]   a UI button: that public method of the scene's MainMenue or Playmode
//   key KEY              presses and releases that KeyCode
//   wait SECONDS         runs frames of 0.1 s for that long
//   show                 prints the screen
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Menu and Game are the two scene builders; Open registers them, and every later command acts on
/// the scene Engine last built.
/// </summary>
public static class Example
{
    /// <summary>
    /// Index i is car i in both scenes: Menu makes a hidden object and Game a prefab per name, and
    /// Menu's six prices and features line up with them by index.
    /// </summary>
    static readonly string[] CarNames = { "CAR 0", "ROAD RUNNER", "DIVE BOMB", "FIRE BRAND", "BOOM BOOM", "FURIOSA" };

    /// <summary>
    /// Reads until standard input ends; a command that throws, such as one with a bad number or a
    /// missing word, prints its message and the next line is read.
    /// </summary>
    public static void Main()
    {
        Open(0);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot run '" + line + "': " + e.Message);
            }
        }
    }

    /// <summary>Registers both scenes, opens one and runs its first frame.</summary>
    public static void Open(int scene)
    {
        Engine.Scenes[0] = Menu;
        Engine.Scenes[1] = Game;
        SceneManager.LoadScene(scene);
        // Load builds the scene at once rather than at a frame's end, and Frame(0) gives its
        // behaviours Start and a first Update with no time passing.
        Engine.Load();
        Engine.Frame(0);
    }

    public static void Run(string line)
    {
        // At most three words, so a click argument may hold spaces; 'click X' leaves arg null.
        string[] word = line.Split(' ', 3);
        if (word[0] == "click")
            Click(word[1], word.Length > 2 ? word[2] : null);
        else if (word[0] == "key")
        {
            // Press only queues the key: the first frame makes it the down key, the second the up
            // key, so GetKeyDown and GetKeyUp each see it once.
            Engine.Press(Enum.Parse<KeyCode>(word[1]));
            Engine.Frame(0);
            Engine.Frame(0);
        }
        else if (word[0] == "wait")
        {
            // Seconds become 0.1 s frames, read with a dot whatever the locale: 'wait 0.3' runs 3,
            // 'wait 0.25' rounds 2.5 to the even 2, and zero or less runs none.
            for (int i = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) * 10); i > 0; i--)
                Engine.Frame(0.1f);
        }
        else if (word[0] == "show")
        {
            // Only objects active in the hierarchy are found, so texts and sliders in a hidden
            // panel are not printed.
            Console.WriteLine("scene " + Engine.Scene + ": " + string.Join(", ", Engine.Roots.Where(r => r.gameObject.activeSelf).Select(r => r.name)));
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
                Console.WriteLine(text.name + ": " + text.text);
            foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
                Console.WriteLine(slider.name + " = " + slider.value.ToString(CultureInfo.InvariantCulture));
        }
        else
            Console.WriteLine("unknown command: " + line);
    }

    /// <summary>Calls the method within one frame, as a UI button's click does, then runs the next frame.</summary>
    static void Click(string method, string arg)
    {
        // The menu holds a MainMenue and the game a Playmode, so the first found is the open
        // screen; with neither, GetType on null throws.
        MonoBehaviour screen = (MonoBehaviour)UnityEngine.Object.FindObjectOfType<MainMenue>() ?? UnityEngine.Object.FindObjectOfType<Playmode>();
        MethodInfo m = screen.GetType().GetMethod(method);
        if (m == null)
        {
            Console.WriteLine("unknown method: " + method);
            return;
        }
        // Only the first parameter is filled: int parses the argument, GameObject gets the active
        // object of that name or null, any other type the text; a method without parameters gets
        // no arguments.
        Type type = m.GetParameters().FirstOrDefault()?.ParameterType;
        object[] args = type == null ? null : new[] { type == typeof(int) ? int.Parse(arg) : type == typeof(GameObject) ? GameObject.Find(arg) : (object)arg };
        // Inside the frame the call runs after every Update, where a UI event falls, and its own
        // exception reaches the caller unwrapped; a scene it loads is built at that frame's end
        // and started by the next frame.
        Engine.Frame(0, () => m.Invoke(screen, BindingFlags.DoNotWrapExceptions, null, args, null));
        Engine.Frame(0);
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var o = new GameObject(name);
        if (parent)
            o.transform.SetParent(parent);
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>The parts that both screens hold under the same names.</summary>
    static void Shared(dynamic screen)
    {
        Obj("AdsManager").AddComponent<AdsManager>();
        GameObject settings = Obj("SettingsPanel", null, false);
        screen.SettingsPanel = settings;
        screen.LoadingPanel = Obj("LoadingPanel", null, false);
        screen.SoundsClips = new[] { new AudioClip { name = "Click" } };
        screen.MusicSlider = Add<Slider>("MusicSlider", settings.transform);
        screen.SoundSlider = Add<Slider>("SoundSlider", settings.transform);
        screen.SensitivitySlider = Add<Slider>("SensitivitySlider", settings.transform);
        screen.MusicAudioSorce = Add<AudioSource>("Music");
        screen.SoundAudioSorce = Add<AudioSource>("Sound");
    }

    static void Menu()
    {
        // The object is active, so if MainMenue has an Awake it runs at AddComponent with these
        // fields still empty; Start, in the first frame, sees them set.
        var menu = Obj("Menu").AddComponent<MainMenue>();
        Shared(menu);
        Obj("StartApp").AddComponent<StartAppBackPlugin>();
        menu.LevelManagerPanel = Obj("LevelManagerPanel", null, false);
        menu.CarSelectionPanel = Obj("CarSelectionPanel", null, false);
        menu.QuitePanel = Obj("QuitePanel", null, false);
        menu.NotEnoughPanel = Obj("NotEnoughPanel", null, false);
        menu.NetworkErrorPanel = Obj("NetworkErrorPanel", null, false);
        menu.PlayerCoinsText = new[] { Add<Text>("PlayerCoinsText"), Add<Text>("PlayerCoinsText2") };
        menu.PlayerCarName = Add<Text>("PlayerCarName");
        menu.CarpriceText = Add<Text>("CarpriceText");
        menu.PlayerRankText = Add<Text>("PlayerRankText");
        menu.PlayerCars = CarNames.Select(n => Obj(n, null, false)).ToArray();
        foreach (GameObject car in menu.PlayerCars)
            car.tag = "Player";
        menu.LevelLocks = Enumerable.Range(0, 10).Select(i => Obj("LevelLock" + i)).ToArray();
        menu.BuyButton = Obj("BuyButton");
        menu.PlayButton = Obj("PlayButton");
        // One array serves both fields, so a write through either shows in the other; cars 0 and 1
        // are free.
        menu.PlayerCarsPrices = menu.Carprice = new[] { 0, 0, 100, 200, 300, 400 };
        // Car i gets (40 + 10i, 50 + 8i, 30 + 12i, 60 + 5i): car 2 has (60, 66, 54, 70).
        menu.CarFeature = Enumerable.Range(0, 6).Select(i => new Vector4(40 + 10 * i, 50 + 8 * i, 30 + 12 * i, 60 + 5 * i)).ToArray();
        menu.CarFeatureText = Enumerable.Range(0, 6).Select(i => Add<Slider>("CarFeature" + i)).ToArray();
    }

    static void Game()
    {
        var game = Obj("Game");
        var play = game.AddComponent<Playmode>();
        game.AddComponent<TimeScript>().timer = Add<Text>("Timer");
        Shared(play);
        Obj("Effect").AddComponent<TimedObjectDestructor>();
        play.PausePanel = Obj("PausePanel", null, false);
        play.LevelFinishedPanel = Obj("LevelFinishedPanel", null, false);
        play.CongratulationsPanel = Obj("CongratulationsPanel", null, false);
        play.NewEnvironmentButton = Obj("NewEnvironmentButton", null, false);
        play.TaskPanel = Obj("TaskPanel");
        play.RCCCamera = Obj("RCCCamera");
        play.RCCCamera.AddComponent<RCC_Camera>();
        // These prefabs are in no scene; a car appears only as a clone from Instantiate, which
        // copies tag and components, so every opponent clone keeps its tag and AI controller.
        play.PlayerCars = CarNames.Select(Car).ToArray();
        play.ActivatedOpponentsCars = Enumerable.Range(1, 5).Select(i => Car("OPPONENT " + i)).ToArray();
        foreach (GameObject car in play.ActivatedOpponentsCars)
        {
            car.tag = "Opponent";
            car.AddComponent<RCC_AICarController>();
        }
        play.OpponentCarNames = new[] { "SMASHER", "WRECKER", "CRUSHER", "BASHER", "RAMMER" };
        // Indexed by level 1 to 8 with slot 0 unused, as are the nine-slot arrays below: level 1
        // has 3, level 6 has 8.
        play.CrashPerLevel = new[] { 0, 3, 4, 5, 6, 7, 8, 9, 10 };
        play.Grounds = new GameObject[9];
        play.PlayerPositionPerLevel = new GameObject[9];
        play.OpponentsPositionPerLevel = new GameObject[9];
        for (int level = 1; level <= 8; level++)
        {
            play.Grounds[level] = Obj("Ground" + level, null, false);
            play.PlayerPositionPerLevel[level] = Obj("PlayerPosition" + level, null, false);
            play.PlayerPositionPerLevel[level].transform.position = new Vector3(0, 0, level);
            play.OpponentsPositionPerLevel[level] = Obj("OpponentsPosition" + level, null, false);
            for (int i = 1; i <= 5; i++)
                Obj("SpawnPoint" + i, play.OpponentsPositionPerLevel[level].transform).transform.position = new Vector3(10 * i, 0, level);
        }
        play.Terrain = new[] { Obj("Terrain1", null, false), Obj("Terrain2", null, false) };
        play.TargetAssignmentdelay = 3;
        play.PlayerCoins = new[] { Add<Text>("PlayerCoins") };
        play.TotalCrash = new[] { Add<Text>("TotalCrash") };
        play.LevelCrash = new[] { Add<Text>("LevelCrash") };
        play.LevelObjectiveText = new[] { Add<Text>("LevelObjective") };
        play.GameTime = new[] { Add<Text>("GameTime") };
        play.PlayerRank = new[] { Add<Text>("PlayerRank") };
        play.CarPositions = Enumerable.Repeat("In Race", 6).ToArray();
        play.MissionPauseCarPositionsText = Board(play.PausePanel);
        play.MissionFinishedCarPositionsText = Board(play.LevelFinishedPanel);
    }

    /// <summary>A car prefab: its first child holds a model and the health bar, beside its audio sources.</summary>
    static GameObject Car(string name)
    {
        // The root is not in the scene, and each child, made as a root by Obj, leaves the root
        // list when parented; the health bar is the body's second child.
        var car = new GameObject(name, false);
        Transform body = Obj(name + " body", car.transform).transform;
        Obj("Model", body);
        Obj("HealthBar", body);
        Add<AudioSource>("All Audio Sources", car.transform);
        return car;
    }

    /// <summary>Six position texts in the panel.</summary>
    static Text[] Board(GameObject panel) => Enumerable.Range(1, 6).Select(i => Add<Text>(panel.name + " place " + i, panel.transform)).ToArray();
}

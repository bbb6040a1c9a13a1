// The game's four scenes, built in code as Unity would load them from its scene files: just the
// objects, components and field values that the scripts look up. No art: sprites and clips are
// blank placeholders with a name. World units are screen pixels (720 x 1280, origin at the centre).
using System;
using UnityEngine;

/// <summary>
/// Player.Load calls each builder with its building flag set. Awake and OnEnable therefore run only
/// after the whole scene exists, so they can reach any object in it whatever the order of the code
/// below.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The scene loaded last.
    /// </summary>
    public static string loaded;

    /// <summary>
    /// This order is the order of the prototypes under Prototypes. Each name starts with a
    /// different letter, which is what lets Host.Board tell them apart.
    /// </summary>
    public static readonly string[] fruitTypes = { "apple", "banana", "cherry", "grape", "lemon" };

    /// <summary>
    /// Registers the scenes in build order; each prints "loaded NAME" once it is built.
    /// </summary>
    public static void Register()
    {
        // Build indices follow this order: Splash 0, Boot 1, Menu 2, Game 3. Program loads index
        // 0. Player.AddScene replaces an entry that has the same name, so calling Register twice
        // adds no duplicates.
        Add("Splash", Splash);
        Add("Boot", Boot);
        Add("Menu", Menu);
        Add("Game", Game);
    }

    /// <summary>
    /// The name is recorded and printed once the builder returns but before Load wakes the new
    /// objects, so any output from their Awake comes after "loaded NAME".
    /// </summary>
    private static void Add(string name, Action build)
    {
        Player.AddScene(name, () =>
        {
            build();
            loaded = name;
            Console.WriteLine("loaded " + name);
        });
    }

    private static void Splash()
    {
        GameObject root = Make("Splash", null, 0, 0, 0);
        root.AddComponent<SplashScreen>();
        GameObject loading = Make("Loading", root.transform, 0, -400, -1);
        loading.AddComponent<Loading>();
        Sprite(Make("Spinner", loading.transform, 0, 60, 0), "spinner", 1f);
        Label(loading.transform, "Text", "Loading...", 0, -60, 0);
    }

    /// <summary>
    /// The overlay at z -50 lies in front of panels (-30) and buttons (-5). The camera's
    /// orthographicSize of 640 is half the 1280-pixel screen height. The audio clips carry only a
    /// name and a length.
    /// </summary>
    private static void Boot()
    {
        GameObject root = Make("Dalrilin", null, 0, 0, 0);
        root.AddComponent<Main>();
        DalrilinAudio audio = root.AddComponent<DalrilinAudio>();
        audio.listSound.Add(new AudioClip { name = "pop", length = 0.3f });
        audio.listSound.Add(new AudioClip { name = "hint", length = 0.5f });
        root.AddComponent<NormalModConfig>();
        Sprite(Make("Overlay", root.transform, 0, 0, -50), "overlay", 1f).color = Color.black;
        GameObject camera = Make("Camera", root.transform, 0, 0, -100);
        camera.AddComponent<Camera>().orthographicSize = 640;
        camera.AddComponent<DalrilinCamera>();
    }

    private static void Menu()
    {
        Transform root = Make("Menu", null, 0, 0, 0).transform;
        Button(root, "Play", "Play", 0, 250).AddComponent<PlayButton>().mod = "Game";
        Button(root, "Mode", "Classic mode", 0, 100).AddComponent<PlayMod>().mod = "Game";
        Label(root, "LevelLabel", "Level", -80, -50, -5);
        Label(root, "LevelsPassed", "0", 80, -50, -5).AddComponent<LevelsPassed>().mod = "Game";
        // Toggles get empty text, so Button adds no label to them.
        Toggle(Button(root, "Language", "", -200, -250)).AddComponent<LanguageButton>();
        Toggle(Button(root, "Sound", "", 0, -250)).AddComponent<SoundButton>();

        // Panels start off screen. x 1400 is past the 360-pixel half width, and the quit panel's y
        // -1800 is past the 640-pixel half height. Back and Help are given the same panel as
        // InfoText.
        Transform help = Panel(root, "HelpPanel", 1400, 0);
        Label(help, "Title", "Help", 0, 400, -1);
        Label(help, "Text", "Swap two neighbouring fruits\nto make a line of three.", 0, 100, -1);
        Button(help, "Back", "Back", 0, -400).AddComponent<BackButton>().InfoText = help;
        Button(root, "Help", "Help", 200, -250).AddComponent<InfoButton>().InfoText = help;

        Transform quit = Panel(root, "QuitPanel", 0, -1800);
        Label(quit, "Question", "Are you sure\nyou want to\nquit?", 0, 150, -1);
        MenuQuitUI quitUI = quit.gameObject.AddComponent<MenuQuitUI>();
        quitUI.yesButton = Button(quit, "Yes", "Yes", -150, -100).GetComponent<tk2dUIItem>();
        quitUI.noButton = Button(quit, "No", "No", 150, -100).GetComponent<tk2dUIItem>();
    }

    private static void Game()
    {
        Transform root = Make("Game", null, 0, 0, 0).transform;
        Transform grid = Make("Grid", root, 0, 0, 0).transform;
        // This builds an 8 x 6 grid of empty markers 110 pixels apart, each named by its row digit
        // then its column digit. For example, "00" is top left at (-275, 385) and "75" is bottom
        // right at (275, -385).
        for (int row = 0; row < 8; row++)
        {
            for (int col = 0; col < 6; col++)
            {
                Make(row.ToString() + col.ToString(), grid, -275 + 110 * col, 385 - 110 * row, 0);
            }
        }
        GameObject board = Make("Board", root, 0, 0, 0);
        FruitSpawner spawner = board.AddComponent<FruitSpawner>();
        FruitAnihilator anihilator = board.AddComponent<FruitAnihilator>();
        ScrambleFruits scramble = board.AddComponent<ScrambleFruits>();
        LevelEnd levelEnd = board.AddComponent<LevelEnd>();

        GameObject cursor = Make("Cursor", root, 0, 0, 0);
        Sprite(cursor, "cursor", 1f);
        cursor.AddComponent<MarkSelectedFruit>();
        GameObject hintCursor = Make("HintCursor", root, 1200, 0, -10);
        Sprite(hintCursor, "hint", 1f);
        hintCursor.AddComponent<Blink>();

        // The prototypes sit off screen at x 2000 and carry every component and reference a fruit
        // needs. When Instantiate copies one, references to objects inside the copied tree are
        // remapped to the copies, and references to scene objects such as the grid and cursor stay
        // shared.
        Transform prototypes = Make("Prototypes", root, 2000, 0, 0).transform;
        for (int i = 0; i < fruitTypes.Length; i++)
        {
            GameObject fruit = Make(fruitTypes[i], prototypes, 0, 110 * i, -3);
            fruit.AddComponent<Fruit>().type = fruitTypes[i];
            Sprite(fruit, fruitTypes[i], 1f);
            fruit.AddComponent<tk2dUIItem>();
            // A 100-pixel box in a 110-pixel cell leaves a gap between neighbours, so one click
            // ray never meets two fruits.
            fruit.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
            SwapFruits swap = fruit.AddComponent<SwapFruits>();
            swap.Grid = grid;
            swap.cursor = cursor.transform;
            swap.fruitSpawner = spawner;
            swap.fruitAnihliator = anihilator;
            fruit.AddComponent<tk2dSpriteAnimator>();
            fruit.AddComponent<FruitAnimation>().animationTimer = 6f;
        }
        Transform fruits = Make("Fruits", root, 0, 0, 0).transform;
        GameObject good = Make("GOOD", root, 3000, 0, -20);
        good.AddComponent<tk2dTextMesh>().text = "GOOD";
        GameObject awesome = Make("AWESOME", root, 3000, 100, -20);
        awesome.AddComponent<tk2dTextMesh>().text = "AWESOME";

        // References are set only once all the parts exist, because the spawner, anihilator,
        // scramble and levelEnd point at one another.
        spawner.Grid = grid;
        spawner.FruitsPrototypes = prototypes;
        spawner.FruitsParent = fruits;
        spawner.fruitAnihiliator = anihilator;
        anihilator.Grid = grid;
        anihilator.fruitSpawner = spawner;
        anihilator.scrambleFruits = scramble;
        anihilator.levelEnd = levelEnd;
        anihilator.Good = good.transform;
        anihilator.Awesome = awesome.transform;
        scramble.fruitSpawner = spawner;
        scramble.hintCursor = hintCursor.transform;

        GameObject bar = Make("ScoreBar", root, 0, 560, -5);
        levelEnd.ScoreBar = bar.AddComponent<tk2dClippedSprite>();
        Label(root, "ScoreLabel", "Score", -100, 480, -5);
        levelEnd.totalScore = Label(root, "TotalScore", "0", 100, 480, -5).GetComponent<tk2dTextMesh>();
        Transform win = Panel(root, "WinMenu", 1400, 0);
        Label(win, "Title", "Level complete", 0, 400, -1);
        Label(win, "ScoreLabel", "Your score", 0, 250, -1);
        levelEnd.winCurrScore = Label(win, "CurrentScore", "0", 0, 150, -1).GetComponent<tk2dTextMesh>();
        levelEnd.winTotalScore = Label(win, "TotalScore", "0", 0, 50, -1).GetComponent<tk2dTextMesh>();
        levelEnd.WinMenu = win;
        Button(win, "Next", "Next", 0, -150).AddComponent<LoadNextLevel>().fruitSpawner = spawner;
        Button(win, "Retry", "Retry", 0, -300).AddComponent<RetryButton>();
        Button(win, "Menu", "Quit", 0, -450).AddComponent<BackToMenuButton>();

        HintButton hint = Button(root, "Hint", "Hint", -200, -560).AddComponent<HintButton>();
        hint.fruitSpawner = spawner;
        hint.hintCursor = hintCursor.transform;
        hint.fruitAnihliator = anihilator;
        Transform pause = Panel(root, "PauseMenu", 1400, 0);
        Label(pause, "Title", "Paused", 0, 400, -1);
        Button(pause, "Back", "Back", 0, -150).AddComponent<BackButton>().InfoText = pause;
        Button(pause, "Menu", "Quit", 0, -300).AddComponent<BackToMenuButton>();
        Button(root, "Pause", "", 280, 560).AddComponent<PauseButton>().PauseMenu = pause;
    }

    /// <summary>
    /// The parent is set first so the coordinates are local to it. The parent setter keeps world
    /// position, which for a new object is zero, and the next line then replaces the local value.
    /// </summary>
    private static GameObject Make(string name, Transform parent, float x, float y, float z)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    private static tk2dSprite Sprite(GameObject go, string name, float alpha)
    {
        tk2dSprite sprite = go.AddComponent<tk2dSprite>();
        sprite.SetSprite(name);
        sprite.color = new Color(1, 1, 1, alpha);
        return sprite;
    }

    /// <summary>
    /// A text; one whose text is a key of Localization carries ChangeTextLanguage.
    /// </summary>
    private static GameObject Label(Transform parent, string name, string text, float x, float y, float z)
    {
        GameObject go = Make(name, parent, x, y, z);
        go.AddComponent<tk2dTextMesh>().text = text;
        // Only texts that are keys of Localization.languages get ChangeTextLanguage; any other
        // text stays as written.
        if (Localization.languages.ContainsKey(text))
        {
            go.AddComponent<ChangeTextLanguage>();
        }
        return go;
    }

    /// <summary>
    /// A clickable sprite in front of the board, with its label (none when the text is empty).
    /// </summary>
    private static GameObject Button(Transform parent, string name, string text, float x, float y)
    {
        // Buttons sit at local z -5 with a 200 x 100 box, so a ray from the viewer reaches them
        // before the grid at 0 or the fruit prototypes at -3.
        GameObject go = Make(name, parent, x, y, -5);
        Sprite(go, "button", 1f);
        go.AddComponent<tk2dUIItem>();
        go.AddComponent<BoxCollider>().size = new Vector3(200, 100, 1);
        if (text.Length > 0)
        {
            Label(go.transform, "Label", text, 0, 0, -1);
        }
        return go;
    }

    private static GameObject Toggle(GameObject button)
    {
        button.AddComponent<tk2dUIToggleButton>().uiItem = button.GetComponent<tk2dUIItem>();
        return button;
    }

    /// <summary>
    /// A panel parked off screen, in front of everything, with a background that lets the scene
    /// show through once faded in.
    /// </summary>
    private static Transform Panel(Transform parent, string name, float x, float y)
    {
        // At z -30, a panel's buttons end up at world z -35, in front of the menu buttons at -5,
        // so they catch clicks first once the panel is on screen. The background sprite gets no
        // collider.
        Transform panel = Make(name, parent, x, y, -30).transform;
        Sprite(Make("Background", panel, 0, 0, 0), "background", 1f);
        return panel;
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: builds the scenes in code, runs frames from input lines and prints what
/// changed on the screen after each.
/// </summary>
public static class Game
{
    /// <summary>
    /// The last printed screen; it is empty at first, so the first Show prints every line as added.
    /// </summary>
    private static List<string> _screen = new();

    public static void Main(string[] args)
    {
        Register();
        Engine.Start(args.Length > 0 ? args[0] : "MainMenu");
        // Runs one frame before the first screen is printed, so Start methods have already acted.
        Engine.Frame();
        Show();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Step(line);
            Show();
        }
    }

    private static void Show()
    {
        var screen = Engine.Describe();
        // Set difference: lines that vanished print before new ones, so going from [a, b] to [b,
        // c] prints - a then + c. Describe already folds repeats into one counted line, so no line
        // is lost.
        foreach (var gone in _screen.Except(screen))
        {
            Console.WriteLine("  - " + gone);
        }

        foreach (var shown in screen.Except(_screen))
        {
            Console.WriteLine("  + " + shown);
        }

        _screen = screen;
    }

    /// <summary>
    /// Runs one input line, `FRAMES TOKEN...`: that many frames holding the named keys, with
    /// MouseX=V and MouseY=V as the axes, and click=NAME and pick=NAME:N done before the first.
    /// </summary>
    public static void Step(string line)
    {
        // Such lines run no frame and keep the last keys and axes. A # after leading spaces is not
        // skipped and fails as a key name.
        if (line.Trim() == "" || line.StartsWith('#'))
        {
            return;
        }

        var frames = 1;
        // Keys and axes are reset for each line, so a key is held only during that line's frames.
        // Engine.Frame keeps the last frame's keys as the previous set, so a key named on two
        // lines in a row gives GetKeyDown only once; a line without it must run in between.
        Engine.Keys.Clear();
        Engine.MouseX = Engine.MouseY = 0;
        foreach (var token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            var parts = token.Split('=', ':');
            switch (parts[0])
            {
                case "MouseX":
                    Engine.MouseX = float.Parse(parts[1], CultureInfo.InvariantCulture);
                    break;
                case "MouseY":
                    Engine.MouseY = float.Parse(parts[1], CultureInfo.InvariantCulture);
                    break;
                case "click":
                    // Runs while parsing, before the line's first frame. A name not found among
                    // active scene objects, or an object without a Button, does nothing.
                    GameObject.Find(parts[1])?.GetComponent<Button>()?.onClick.Invoke();
                    break;
                case "pick":
                    // Unlike click, a missing object, dropdown or index after the colon throws.
                    GameObject.Find(parts[1]).GetComponent<TMP_Dropdown>().value = int.Parse(parts[2]);
                    break;
                default:
                    // The last bare number sets the frame count, and zero or less runs no frame,
                    // though clicks and picks still apply. Any other token must be an exact
                    // KeyCode name, or Enum.Parse throws.
                    if (int.TryParse(token, out var count))
                    {
                        frames = count;
                    }
                    else
                    {
                        Engine.Keys.Add(Enum.Parse<KeyCode>(token));
                    }

                    break;
            }
        }

        for (var i = 0; i < frames && !Engine.Quit; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// The scenes in build order, each with its serialized fields set as the scene sets them.
    /// </summary>
    public static void Register()
    {
        // The order of these calls gives the build indices, MainMenu 0 through DropdownSample 3,
        // that SceneManager.LoadScene(int) uses. AddComponent wakes a script at once, so its Awake
        // and OnEnable run before the Set calls chained after it; only Start, in the first frame,
        // sees those fields set.
        Engine.AddScene("MainMenu", () =>
        {
            var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
            ButtonOf("ArcherRange").onClick.AddListener(menu.PlayArcherRange);
            ButtonOf("Level1").onClick.AddListener(menu.PlayLevel1);
            ButtonOf("Quit").onClick.AddListener(menu.QuitGame);
        });
        Engine.AddScene("Tutorial", () =>
        {
            var gameLoop = Range();
            var target = Make("Target", y: 1.6f, z: 10, scale: new Vector3(2, 2, 0.1f));
            target.AddComponent<BoxCollider>();
            target.AddComponent<TargetOnHit>().Set("gameLoopManager", gameLoop);
            // Center's local z of -0.5 is scaled by the target's 0.1 z scale, so it sits at world
            // z 9.95, on the target's near face.
            Make("Center", target, z: -0.5f);
            var zone = Make("TutorialZone", y: 1, scale: new Vector3(10, 2, 10));
            zone.AddComponent<BoxCollider>().isTrigger = true;
            zone.AddComponent<TutorialZone>().Set("gameLoopManager", gameLoop);
            var board = new GameObject("Scoreboard");
            board.AddComponent<ScoreboardUI>()
                .Set("scoreText1", TextOf("Scores1", "", board))
                .Set("scoreText2", TextOf("Scores2", "", board));
        });
        Engine.AddScene("Level1", () =>
        {
            Range();
            // A prefab is kept out of the scene, so the scripts added below are not woken or
            // updated here. Each clone made from it by Instantiate is woken there.
            var enemy = Engine.Prefab("Enemy");
            enemy.transform.localScale = new Vector3(1, 2, 1);
            var agent = enemy.AddComponent<NavMeshAgent>();
            enemy.AddComponent<BoxCollider>();
            enemy.AddComponent<EnemyAI>()
                .Set("enemyAgent", agent)
                .Set("sphereAttackMaterial", new Material { color = new Color(1, 0, 0, 0.2f) });
            var health = enemy.AddComponent<EnemyHealth>();
            var head = Make("Head", enemy, y: 0.6f, scale: new Vector3(0.8f, 0.2f, 0.8f));
            head.AddComponent<BoxCollider>();
            head.AddComponent<HeadshotDetection>().Set("enemyHealth", health);
            var hearts = Make("Hearts", enemy, y: 0.8f);
            var full = new Sprite { name = "heart_full" };
            // Heart i sits at x = 0.3 i - 0.9, which is about -0.6, -0.3, 0, 0.3 and 0.6 for the
            // five hearts.
            var icons = Enumerable.Range(1, 5).Select(i => Make("Heart" + i, hearts, x: i * 0.3f - 0.9f)).ToArray();
            Array.ForEach(icons, icon => icon.AddComponent<SpriteRenderer>().sprite = full);
            hearts.AddComponent<OrientToCamera>();
            health.Set("healthUI", hearts.AddComponent<EnemyUI>()
                .Set("hearts", icons)
                .Set("heartFull", full)
                .Set("heartHalf", new Sprite { name = "heart_half" }));
            Make("SpawnPoint", y: 1, z: 15).AddComponent<SpawnPoint>()
                .Set("enemyPrefab", enemy)
                .Set("timeSpawnInterval", 5f);
        });
        Engine.AddScene("DropdownSample", () =>
        {
            var sample = new GameObject("DropdownSample").AddComponent<DropdownSample>()
                .Set("text", TextOf("Text", ""))
                .Set("dropdownWithoutPlaceholder", DropdownOf("Dropdown", 0))
                .Set("dropdownWithPlaceholder", DropdownOf("DropdownWithPlaceholder", -1));
            ButtonOf("Submit").onClick.AddListener(sample.OnButtonClick);
        });
    }

    /// <summary>
    /// What the tutorial and Level1 share: ground, player, bow, HUD, menus, arrow box and arrow.
    /// </summary>
    private static GameLoopManager Range()
    {
        Make("Ground", y: -0.5f, scale: new Vector3(100, 1, 100)).AddComponent<BoxCollider>();

        var arrow = Engine.Prefab("Arrow");
        arrow.transform.localScale = new Vector3(0.05f, 1, 0.05f);
        arrow.AddComponent<Rigidbody>();
        arrow.AddComponent<BoxCollider>();
        var flight = arrow.AddComponent<ArrowFlight>();
        arrow.AddComponent<AutoDestroy>();
        Make("Tip", arrow, y: 0.5f);

        var player = Make("Player", y: 1);
        player.tag = "Player";
        player.AddComponent<Movement>().Set("charController", player.AddComponent<CharacterController>());
        player.AddComponent<MouseLook>().Set("axes", 1);
        player.AddComponent<PlayerHealth>();
        player.AddComponent<StartingConfig>();
        // Camera, Bow and ArrowSpawn nest in that order, so the spawn point turns with both the
        // player and the camera. Unturned, it is at world y 1.6, z 1.1.
        var view = Make("Camera", player, y: 0.6f);
        view.tag = "MainCamera";
        view.AddComponent<Camera>();
        view.AddComponent<MouseLook>().Set("axes", 2);
        var bow = Make("Bow", view, z: 0.5f);
        var spawn = Make("ArrowSpawn", bow, z: 0.6f);
        spawn.AddComponent<DrawForwardRaycast>();
        var shoot = bow.AddComponent<BowShoot>()
            .Set("arrowPrefab", flight)
            .Set("arrowSpawnPoint", spawn.transform)
            .Set("animator", bow.AddComponent<Animator>());

        var manager = new GameObject("GameManager");
        var gameLoop = manager.AddComponent<GameLoopManager>();
        manager.AddComponent<ScoreManager>();
        manager.AddComponent<StatsManagement>()
            .Set("points", TextOf("Points", ""))
            .Set("arrowsLeft", TextOf("ArrowsLeft", ""));

        var meter = new GameObject("DrawMeter");
        meter.AddComponent<ImpulsForceUI>()
            .Set("arrowImpulseForceAmount", shoot)
            .Set("fillImage", meter.AddComponent<Image>());

        var pause = new GameObject("PauseMenu");
        // The panel is the Paused text itself, and the Restart and MainMenu buttons are its
        // children, so hiding the panel also drops them from Describe.
        var pausePanel = TextOf("PausePanel", "Paused", pause).gameObject;
        var pauseMenu = pause.AddComponent<PauseMenu>()
            .Set("pauseMenu", pausePanel)
            .Set("restartButton", ButtonOf("Restart", pausePanel))
            .Set("mainMenuButton", ButtonOf("MainMenu", pausePanel));

        var over = new GameObject("GameOverMenu");
        var overPanel = TextOf("GameOverPanel", "Game Over", over).gameObject;
        ButtonOf("Retry", overPanel).onClick.AddListener(GameOverMenu.RestartLevel);
        ButtonOf("Menu", overPanel).onClick.AddListener(GameOverMenu.ReturnToMainMenu);
        // The inner Set returns the GameOverMenu, which becomes gameLoop's gameOverMenu; the outer
        // Set then gives gameLoop the same PauseMenu.
        gameLoop.Set("gameOverMenu", over.AddComponent<GameOverMenu>()
                .Set("gameOverMenu", overPanel)
                .Set("pauseMenu", pauseMenu))
            .Set("pauseMenu", pauseMenu);

        var box = Make("ArrowBox", x: 3, y: 1, scale: new Vector3(2, 2, 2));
        box.AddComponent<BoxCollider>().isTrigger = true;
        box.AddComponent<ArrowBox>().arrowHint =
            TextOf("ArrowHint", "Press E to take arrows", box).gameObject.AddComponent<Canvas>();
        return gameLoop;
    }

    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0,
        Vector3? scale = null)
    {
        var go = new GameObject(name);
        // With worldPositionStays false, the given position and scale stay local to the parent; a
        // null parent leaves the object at the root.
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localScale = scale ?? Vector3.one;
        return go;
    }

    private static TextMeshProUGUI TextOf(string name, string text, GameObject parent = null)
    {
        var label = Make(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    private static Button ButtonOf(string name, GameObject parent = null) => Make(name, parent).AddComponent<Button>();

    private static TMP_Dropdown DropdownOf(string name, int value)
    {
        var dropdown = Make(name).AddComponent<TMP_Dropdown>();
        dropdown.value = value;
        return dropdown;
    }
}

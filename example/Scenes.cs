// The game's scenes, built as a saved Unity scene holds them: objects, components and the fields set in
// the inspector. Art and sound are blank placeholders that carry only a name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // The root of the scene's uGUI: its children are the screens.
    public static GameObject Canvas { get; private set; }

    /// <summary>
    /// A new dictionary is built on each read, and each action builds its scene only when called;
    /// each level's first argument names the scene its end leads to, so Fase1, Fase2 and Fase3 lead
    /// in turn back to Menu.
    /// </summary>
    public static Dictionary<string, Action> All => new Dictionary<string, Action>
    {
        ["Menu"] = Menu,
        // Rows from the top of the map: R the robot, 2 the second robot, # an obstacle, G the goal,
        // D where the second robot makes the goal.
        ["Fase1"] = () => Level("Fase2", false, Player.PlayerLookDirection.up,
            "..G.",
            "....",
            ".#..",
            "R..#"),
        ["Fase2"] = () => Level("Fase3", true, Player.PlayerLookDirection.right,
            ".....",
            "#...G",
            "....#",
            "#....",
            "R.#.."),
        ["Fase3"] = () => Level("Menu", false, Player.PlayerLookDirection.up,
            "....",
            ".D..",
            "...#",
            "..#.",
            "R2.."),
    };

    static T Named<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>
    /// The parent is set before SetActive, so a child made under an inactive panel is outside the
    /// active hierarchy from its start; a null parent leaves the object at the scene's root.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject UIButton(string label, GameObject parent)
    {
        var o = Obj(label, parent);
        o.AddComponent<Button>();
        Label("Label", o, label);
        return o;
    }

    /// <summary>
    /// Every slot appends its Count label, and its Button when a list is given, to the caller's
    /// shared lists, while the images come back in a new list; calling it for Main (10), F1 (5) and
    /// F2 (5) with the same lists puts F1's entries at 10 to 14 and F2's at 15 to 19, which the
    /// caller matches by appending the images in the same order.
    /// </summary>
    static List<Image> Slots(string name, GameObject parent, int count, List<Text> counts, List<Button> buttons = null)
    {
        var group = Obj(name, parent);
        Label("Name", group, name + ":");
        var images = new List<Image>();
        for (int i = 0; i < count; i++)
        {
            var slot = Obj(name + i, group);
            buttons?.Add(slot.AddComponent<Button>());
            images.Add(slot.AddComponent<Image>());
            counts.Add(Label("Count", slot, string.Empty));
        }
        return images;
    }

    /// <summary>
    /// Returns the camera so that a level can add CameraFollowPlayer to it; the music clip goes on
    /// the AudioSource that SoundManager plays, and botao is its click sound.
    /// </summary>
    static GameObject Common(string music)
    {
        var camera = Obj("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 10, -5);
        var sound = Obj("SoundManager");
        sound.AddComponent<AudioSource>().clip = Named<AudioClip>(music);
        sound.AddComponent<SoundManager>().botao = Named<AudioClip>("button");
        return camera;
    }

    /// <summary>
    /// Builds the start menu twice over: GUIStartMenu draws the IMGUI menu, and MainMenu switches
    /// among three uGUI panels, of which only the main panel starts active.
    /// </summary>
    static void Menu()
    {
        Common("menu music");
        Obj("InputUser").AddComponent<InputUser>();
        var gui = Obj("GUIStartMenu").AddComponent<GUIStartMenu>();
        gui.usarFadeTransicao = true;
        gui.dialogoFundoPreto = Named<Texture2D>("black");
        gui.dialogoLoadIcon = Named<Texture2D>("loading");
        gui.startButton = new GUIStartMenuStartButton { sceneToLoad = "Fase1", stages = new GUIStartMenuEachStage[0] };
        gui.optionsButton = new GUIStartMenuOptions { showSFX = true, showMusic = true, showQuality = true, showInputManager = true };

        // Canvas is replaced by each scene build; here it is the MainMenu root itself, which owns
        // the panels.
        Canvas = Obj("MainMenu");
        var menu = Canvas.AddComponent<MainMenu>();
        menu.firstScene = "Fase1";
        menu.objMain = Obj("MainPanel", Canvas);
        Label("Title", menu.objMain, "Robô Programador");
        foreach (var b in new[] { "Start", "Levels", "Credits" }) UIButton(b, menu.objMain);
        menu.objCredits = Obj("CreditsPanel", Canvas, false);
        Label("Credits", menu.objCredits, "Créditos: a equipe do jogo");
        UIButton("Back", menu.objCredits);
        menu.objFases = Obj("LevelsPanel", Canvas, false);
        foreach (var b in new[] { "Fase1", "Fase2", "Fase3", "Back" }) UIButton(b, menu.objFases);
    }

    /// <summary>
    /// Places the screen under the current Canvas, so Canvas must be set first, and stores the same
    /// on value in isOn, because MenuScreensManager's Awake sets the object's activity from isOn.
    /// </summary>
    static T NewScreen<T>(string name, bool on = false) where T : MenuScreensManager, new()
    {
        var screen = Obj(name, Canvas, on).AddComponent<T>();
        screen.isOn = on;
        return screen;
    }

    /// <summary>
    /// Children are the given buttons in order and then For, so a caller can reach button k as
    /// GetChild(k); the For group holds the minus button, the Count label that starts at 1 and the
    /// plus button.
    /// </summary>
    static ActionsSelection Selection(string name, ActionPanel panel, params string[] buttons)
    {
        var selection = NewScreen<ActionsSelection>(name);
        selection.actionPanel = panel;
        foreach (var b in buttons) UIButton(b, selection.gameObject);
        selection.objFor = Obj("For", selection.gameObject);
        UIButton("-", selection.objFor);
        selection.forLoopText = Label("Count", selection.objFor, "1");
        UIButton("+", selection.objFor);
        return selection;
    }

    /// <summary>
    /// Canvas and the GameManager come first because every screen below is parented to Canvas and
    /// stored in game or panel fields; allScreens is gathered last, once every screen exists.
    /// </summary>
    static void Level(string next, bool functions, Player.PlayerLookDirection look, params string[] rows)
    {
        var camera = Common("level music");
        Canvas = Obj("Canvas");
        var game = Obj("GameManager").AddComponent<GameManager>();
        game.menuScene = "Menu";
        game.nextScene = next;
        game.errorSound = Named<AudioClip>("error");
        game.successSound = Named<AudioClip>("success");
        camera.AddComponent<CameraFollowPlayer>();
        var gui = Obj("GUIInGame").AddComponent<GUIInGame>();
        gui.startMenuScene = "Menu";
        gui.usarFadeTransicao = true;
        gui.activeBackground = Named<Texture2D>("menu background");
        gui.dialogoFundoPreto = Named<Texture2D>("black");
        gui.dialogoLoadIcon = Named<Texture2D>("loading");

        // The map as MapManager's generator saved it: its tiles and the robot.
        var map = game.map = Obj("Map").AddComponent<MapManager>();
        // Width comes from the first row, so every row must be at least that long; a shorter row
        // throws when it is indexed below.
        map.width = rows[0].Length;
        map.height = rows.Length;
        map.playerLook = look;
        map.tiles = new List<MapManagerTile>();
        GameManagerPlayer2 second = null;
        // Stays (0, 0) when the rows have no D.
        var destiny = new Vector2();
        for (int y = 0; y < map.height; y++)
            for (int x = 0; x < map.width; x++)
            {
                // Rows run from the top but y grows upward, so y = 0 reads the last row: in Fase1,
                // height 4, y = 0 reads "R..#" and puts the robot at (0, 0), and the G in the
                // first row lands at (2, 3).
                char c = rows[map.height - 1 - y][x];
                var tile = Obj("Tile " + x + "," + y, map.gameObject);
                tile.transform.position = new Vector3(x, 0, y);
                tile.AddComponent<Renderer>();
                var content = tile.AddComponent<MapManagerTile>();
                content.posX = x;
                content.posY = y;
                map.tiles.Add(content);
                // The second robot's cell counts as an obstacle, R as the player and G as the
                // interactable object; D and every other character become clean.
                content.content = c == '#' || c == '2' ? MapManagerTile.TileContent.obstacle : c == 'G' ? MapManagerTile.TileContent.interactableObject
                    : c == 'R' ? MapManagerTile.TileContent.player : MapManagerTile.TileContent.clean;
                if (c == 'R')
                {
                    // If several R appear, the last one scanned sets both the start location and
                    // the robot.
                    map.playerStartLocation = new Vector2(x, y);
                    map.player = Robot("Robot", x, y, look);
                }
                if (c == '2')
                {
                    second = Obj("GameManagerPlayer2").AddComponent<GameManagerPlayer2>();
                    second.map = map;
                    second.player = Robot("Robot2", x, y, look);
                }
                if (c == 'D')
                    destiny = new Vector2(x, y);
            }
        // Set after the scan because D may come later than 2 in scan order: in Fase3, 2 is at (1,
        // 0) and D at (1, 3).
        if (second != null)
            second.interactableDestiny = destiny;

        // Only the action panel starts on; every other screen is made off.
        var panel = NewScreen<ActionPanel>("ActionPanel", true);
        panel.imgWalk = Named<Sprite>("walk");
        panel.imgLeft = Named<Sprite>("left");
        panel.imgRight = Named<Sprite>("right");
        panel.imgActivate = Named<Sprite>("activate");
        panel.imgF1 = Named<Sprite>("F1");
        panel.imgF2 = Named<Sprite>("F2");
        panel.allActionsButtons = new List<Button>();
        panel.allTextForValues = new List<Text>();
        // The three Slots calls share one buttons list and one text list, so all three give 20
        // entries in step with allImages.
        panel.allImages = Slots("Main", panel.gameObject, 10, panel.allTextForValues, panel.allActionsButtons);
        panel.allImages.AddRange(Slots("F1", panel.gameObject, 5, panel.allTextForValues, panel.allActionsButtons));
        panel.allImages.AddRange(Slots("F2", panel.gameObject, 5, panel.allTextForValues, panel.allActionsButtons));
        panel.runButton = UIButton("Run", panel.gameObject).GetComponent<Button>();
        UIButton("Close", panel.gameObject);

        // After Walk, Left, Right and Activate, the F1 and F2 buttons are children 4 and 5, the
        // objects the two function fields get.
        var selection = panel.actionsPanel = Selection("ActionsSelection", panel, "Walk", "Left", "Right", "Activate", "F1", "F2", "Ok");
        selection.objFunction1 = selection.transform.GetChild(4).gameObject;
        selection.objFunction2 = selection.transform.GetChild(5).gameObject;
        // One flag turns both function choices on or off together; of the three levels only Fase2
        // passes true.
        selection.enableFunction1 = selection.enableFunction2 = functions;
        selection.screenWalk = Selection("WalkScreen", panel, "Walk", "Confirm");
        selection.screenLeft = Selection("LeftScreen", panel, "Left", "Confirm");
        selection.screenRight = Selection("RightScreen", panel, "Right", "Confirm");
        selection.screenF1 = Selection("F1Screen", panel, "F1", "Confirm");
        selection.screenF2 = Selection("F2Screen", panel, "F2", "Confirm");

        // The running panel shows the same sprites as the action panel; its slots get no buttons,
        // as no list is passed.
        var running = game.runningPanel = NewScreen<RunningPanel>("RunningPanel");
        running.imgWalk = panel.imgWalk;
        running.imgLeft = panel.imgLeft;
        running.imgRight = panel.imgRight;
        running.imgActivate = panel.imgActivate;
        running.imgF1 = panel.imgF1;
        running.imgF2 = panel.imgF2;
        running.txtMainActions = new List<Text>();
        running.txtFunction1 = new List<Text>();
        running.txtFunction2 = new List<Text>();
        running.imgsMainActions = Slots("Main", running.gameObject, 10, running.txtMainActions);
        running.imgsFunction1 = Slots("F1", running.gameObject, 5, running.txtFunction1);
        running.imgsFunction2 = Slots("F2", running.gameObject, 5, running.txtFunction2);

        var popup = game.popup = NewScreen<PopupMessages>("Popup");
        popup.txtTitle = Label("Title", popup.gameObject, string.Empty);
        popup.txtMessage = Label("Message", popup.gameObject, string.Empty);
        var custom = UIButton("CustomButton", popup.gameObject);
        popup.customButton = custom.GetComponent<Button>();
        // The custom button's only Text is its Label child, so index 0 finds it; includeInactive
        // is true because the popup was made off.
        popup.txtButton = custom.GetComponentsInChildren<Text>(true)[0];
        popup.txtButton.text = string.Empty;
        UIButton("Menu", popup.gameObject);

        var lesson = game.lessons = NewScreen<Tutorials>("Lesson");
        Label("Text", lesson.gameObject, "Lição: um programa é uma sequência de ações que o robô segue em ordem.");
        UIButton("Continue", lesson.gameObject);

        // Renamed after creation, so the object is MenuButton while its label text still reads
        // Home.
        var home = UIButton("Home", Canvas);
        home.name = "MenuButton";
        home.AddComponent<MenuButton>().menuScene = "Menu";

        // includeInactive is needed because every screen but ActionPanel starts inactive; the list
        // takes each MenuScreensManager under Canvas, including the five choice screens.
        game.allScreens = Canvas.GetComponentsInChildren<MenuScreensManager>(true).ToList<MenuScreensManager>();
    }

    static Player Robot(string name, int x, int y, Player.PlayerLookDirection look)
    {
        var robot = Obj(name).AddComponent<Player>();
        robot.posX = x;
        robot.posY = y;
        robot.lookDirection = look;
        robot.transform.position = new Vector3(x, 0, y);
        // Facing maps to a yaw through the enum's order (up, down, left, right): up 0, down 180,
        // left 270, right 90; Fase2 passes right, index 3, so its robot turns to 90.
        robot.transform.localEulerAngles = new Vector3(0, new[] { 0, 180, 270, 90 }[(int)look], 0);
        Obj("Model", robot.gameObject).AddComponent<Animator>();
        return robot;
    }
}

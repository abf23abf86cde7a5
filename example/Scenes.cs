// The host's part that the Unity editor does: lays out the game's five scenes in code and wires every
// public field that the scripts use, as the editor would.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each key must match the name a script passes to Application.LoadLevel, which prints and
    /// ignores names it cannot find. Player.Load clears the previous scene's objects and then runs
    /// the builder.
    /// </summary>
    public static void Register()
    {
        Player.scenes["Splash"] = () => Obj("SplashController").AddComponent<SplashController>();
        Player.scenes["Main Menu"] = MainMenuScene;
        Player.scenes["Level1"] = Level1;
        Player.scenes["FreeMode"] = FreeMode;
        Player.scenes["Game Over"] = GameOverScene;
    }

    /// <summary>
    /// The constructor already lists the object with the player. No object is enabled during a
    /// build, and afterwards only the active roots are. So an object made with active false gets
    /// Awake and OnEnable only when a script later activates it.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    static Text Txt(string name, GameObject parent = null)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    // A script on its own root object, beside the AudioSource that plays its clips.
    static T Script<T>(string name, bool active = true) where T : MonoBehaviour, new()
    {
        // Each script sits on its own root object, so a field pointing at a script's gameObject
        // switches that script on and off as a whole.
        GameObject o = Obj(name, null, active);
        o.AddComponent<AudioSource>();
        return o.AddComponent<T>();
    }

    static void MainMenuScene()
    {
        Obj("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
        // One inactive loading overlay is shared by the menu, mode, level and map scripts.
        GameObject loading = Obj("Loading", null, false);
        GameObject menuPanel = Obj("MainMenuPanel");
        GameObject vehiclePanel = Obj("VehicleSelectionPanel", null, false);
        GameObject modePanel = Obj("ModeSelectionPanel", null, false);
        GameObject levelPanel = Obj("LevelSelectionPanel", null, false);
        GameObject mapPanel = Obj("MaholSelectionPanel", null, false);
        // Only the main menu script starts active. The others wake when an earlier step activates
        // their objects, as VehicleSelection does for mode selection.
        MainMenu menu = Script<MainMenu>("MainMenuScript");
        VehicleSelection vehicles = Script<VehicleSelection>("VehicleSelectionScript", false);
        ModeSelection modes = Script<ModeSelection>("ModeSelectionScript", false);
        LevelSelection levels = Script<LevelSelection>("LevelSelectionScript", false);
        EnvironmentSelectionScript maps = Script<EnvironmentSelectionScript>("MaholSelectionScript", false);

        menu.exitDialog = Obj("ExitDialog", null, false);
        menu.click = Clip("click");
        menu.SettingsClick = Clip("settings click");
        menu.Loading = loading;
        menu.mainMenuPanel = menuPanel;
        menu.vehicleSelectionPanel = vehiclePanel;
        menu.mainMenuScript = menu.gameObject;
        menu.levelSelectionScript = levels.gameObject;
        menu.vehicleSelectionScript = vehicles.gameObject;

        vehicles.vehicleSelectionPanel = vehiclePanel;
        vehicles.vehicleSelectionScript = vehicles.gameObject;
        vehicles.ModeSelectionScript = modes.gameObject;
        vehicles.ModeSelectionPanel = modePanel;

        modes.loading = loading;
        modes.vehcicleselectionPanel = vehiclePanel;
        modes.vehicleSelectionScript = vehicles.gameObject;
        modes.LevelSelectionScript = levels.gameObject;
        modes.LevelSelectionPanel = levelPanel;
        modes.ModeSelectionScript = modes.gameObject;
        modes.ModeSelectionPanel = modePanel;
        modes.MaholSelectionScript = maps.gameObject;
        modes.MaholSelectionPanel = mapPanel;

        levels.click = Clip("click");
        // Range(1, 20) makes Level1 to Level20, so levelButton[i] holds the button for level i +
        // 1.
        levels.levelButton = Enumerable.Range(1, 20).Select(i => LevelButton(i, levelPanel)).ToArray();
        levels.loading = loading;
        levels.lockDialog = Obj("LockDialog", null, false);
        levels.levelSelectionPanel = levelPanel;
        levels.levelSelectionScript = levels.gameObject;
        levels.VSelectionPanel = vehiclePanel;
        levels.VSelectionScript = vehicles.gameObject;

        maps.loading = loading;
    }

    // A level button with its lock image and the collider that LevelSelection raycasts for.
    static Button LevelButton(int level, GameObject panel)
    {
        // As a child of the level panel, the button and its collider stay inactive, and so are
        // missed by raycasts, until the panel is active.
        GameObject button = Obj("Level" + level, panel);
        // Buttons sit 10 units apart on x with boxes 8 wide, so they never overlap. Level3 is at
        // (30, 100, 0), and a touch at x 35 falls in neither it nor Level4, since |35 - 30| * 2 =
        // 10 is not under 8.
        button.transform.position = new Vector3(level * 10, 100, 0);
        button.AddComponent<Collider>().size = new Vector3(8, 8, 1);
        Obj("Lock" + level, button).AddComponent<Image>();
        return button.AddComponent<Button>();
    }

    /// <summary>
    /// What both driving scenes hold: the outside camera, the pause menu, the loading overlay, spawn
    /// points facing different ways with a parking point straight ahead of each, and 3 vehicles,
    /// inactive until the scene's script picks one.
    /// </summary>
    static (GameObject camera, GameObject pause, GameObject loading, GameObject spawns, GameObject parks, GameObject[] cars) Drive(int points)
    {
        GameObject camera = Obj("OutSideCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<SmoothFollowCSharp>();
        GameObject spawns = Obj("SpawnPoints");
        GameObject parks = Obj("ParkingPoints");
        for (int i = 1; i <= points; i++)
        {
            Transform spawn = Obj("Spawn" + i, spawns).transform;
            // Spawn i stands at (100 i, 0, 0), turned 30 i degrees about y, and its parking point
            // lies 20 units along its forward. For example, Spawn3, turned 90 degrees, faces (1,
            // 0, 0) and gets Parking3 at (320, 0, 0).
            spawn.position = new Vector3(i * 100, 0, 0);
            spawn.rotation = Quaternion.Euler(0, i * 30, 0);
            GameObject park = Obj("Parking" + i, parks);
            park.transform.position = spawn.position + spawn.forward * 20;
            // The physics step tests only trigger colliders. It sends OnTriggerEnter to both
            // objects when a rigidbody's box first overlaps one.
            Collider trigger = park.AddComponent<Collider>();
            trigger.size = new Vector3(4, 4, 4);
            trigger.isTrigger = true;
        }
        GameObject[] cars = new GameObject[3];
        for (int i = 0; i < cars.Length; i++)
        {
            // Vehicle1 to Vehicle3 take indices 0 to 2, matching the one-based Vehicle pref minus
            // one. While inactive they are neither updated nor simulated.
            cars[i] = Obj("Vehicle" + (i + 1), null, false);
            cars[i].AddComponent<RCC_CarControllerV3>();
            cars[i].AddComponent<Rigidbody>();
            // The overlap test adds both sizes, so against the 4-unit trigger a car counts as
            // inside when its centre is within 3 units on x and y and 4 on z.
            cars[i].AddComponent<Collider>().size = new Vector3(2, 2, 4);
        }
        return (camera, Obj("PauseMenu", null, false), Obj("Loading", null, false), spawns, parks, cars);
    }

    static void Level1()
    {
        HudCameraScript hud = Script<HudCameraScript>("HudCameraScript");
        // The career builds 20 spawn and parking points; free mode builds only 3.
        var drive = Drive(20);
        hud.pauseMenu = drive.pause;
        hud.OutSideCamera = drive.camera;
        hud.Loading = drive.loading;
        hud.parkingPoint = drive.parks;
        hud.loaderspawnobj = drive.spawns;
        hud.LoaderList = drive.cars;
        hud.timeRemaning = Txt("TimeRemaining");
        hud.click = Clip("click");
        hud.SkipLevelDialog = Obj("SkipLevelDialog", null, false);
        hud.raceButton = Obj("BoostButton").AddComponent<Image>();
        hud.forceValue = 10;
        // This runs after Drive, so every parking child gets a ParkingPoint tied to this HUD, and
        // any trigger entry at any point sets its endPosition.
        for (int i = 0; i < drive.parks.transform.childCount; i++)
        {
            drive.parks.transform.GetChild(i).gameObject.AddComponent<ParkingPoint>().hud = hud;
        }
    }

    static void FreeMode()
    {
        FreeModeScript free = Script<FreeModeScript>("FreeModeScript");
        // Here the parking points get no ParkingPoint, so reaching one calls no script on the
        // point itself.
        var drive = Drive(3);
        free.pauseMenu = drive.pause;
        free.OutSideCamera = drive.camera;
        free.Loading = drive.loading;
        free.parkingPoint = drive.parks;
        free.loaderspawnobj = drive.spawns;
        free.LoaderList = drive.cars;
        free.click = Clip("click");
    }

    static void GameOverScene()
    {
        GameOver over = Script<GameOver>("GameOver");
        over.crash = Obj("CrashPanel", null, false);
        over.timeUp = Obj("TimeUpPanel", null, false);
        over.levelComplete = Obj("LevelCompletePanel", null, false);
        over.loading = Obj("Loading", null, false);
        // GameOver takes these as GameObjects, each carrying a Text created here.
        over.earningTxt = Txt("Earning").gameObject;
        over.totalEarningTxt = Txt("TotalEarning").gameObject;
        over.timeTxt = Txt("Time").gameObject;
        over.dialog = Obj("RateUsDialog", null, false);
        over.levelCompleteClip = Clip("level complete");
        over.CrashClip = Clip("crash");
        over.levelSkippedDialog = Obj("LevelSkippedDialog", null, false);
        // Parented to the inactive skipped-level dialog, the text stays hidden until the dialog is
        // shown.
        over.skippedLevelText = Txt("SkippedLevelText", over.levelSkippedDialog);
    }
}

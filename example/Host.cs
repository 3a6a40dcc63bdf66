// The start: does the host's part that the Unity editor and player would do. It builds the menu,
// garage and race scenes in code, as they would be set up in the editor, and turns typed commands
// into the player's clicks and the physics' trigger events, running one frame after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;

public static class Host
{
    /// <summary>
    /// Setup must come first, because the first Frame looks the queued scene name up among the
    /// registered builders. The loop ends when standard input closes, and each line read is one
    /// command.
    /// </summary>
    public static void Main()
    {
        Setup();
        Application.LoadLevel("menu");
        // LoadLevel only queues the name. This frame builds the menu and runs its Awake and Start,
        // so the first typed command already finds MenuController.
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    public static void Setup()
    {
        Engine.Register("menu", Menu);
        Engine.Register("garage", Garage);
        Engine.Register("game", Race);
    }

    /// <summary>
    /// Runs one command: click OBJECT METHOD [NUMBER], enter OBJECT TRIGGER, exit OBJECT TRIGGER,
    /// wait SECONDS or show; then one frame (wait runs its own frames).
    /// </summary>
    public static void Run(string line)
    {
        // Words are split on single spaces after trimming, so "click Shop SetColor 2" gives click,
        // Shop, SetColor and 2. An empty line gives one empty word and is reported as unknown.
        string[] words = line.Trim().Split(' ');
        switch (words[0])
        {
            case "click":
                // Words after the method name are passed as strings, and Engine converts each one
                // to its parameter's type, so SetColor receives the number 2. The object must be
                // active in the loaded scene, since Find sees nothing else.
                Engine.Send(GameObject.Find(words[1]), words[2], words.Skip(3).ToArray<object>());
                break;
            case "enter":
            case "exit":
                // While paused (timeScale 0) no physics step runs to raise trigger events, so the
                // command does nothing but the frame below.
                if (Time.timeScale > 0)
                {
                    // The trigger's name is every word after the mover, so it may contain spaces.
                    // For example, "enter Bot1 Waypoint 003" sends OnTriggerEnter to Waypoint 003
                    // with Bot1's first collider, the one on its Body child.
                    Engine.Send(GameObject.Find(string.Join(" ", words.Skip(2))), words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit",
                        GameObject.Find(words[1]).GetComponentInChildren<Collider>());
                }
                break;
            case "wait":
                // One frame stands for 0.02 seconds at time scale 1, so wait 1.7 runs 85 frames
                // and wait 0.2 runs 10. The number is read with a dot as the decimal mark whatever
                // the machine's culture. While paused, these frames still run but with deltaTime
                // 0. It returns without the extra frame below.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / 0.02f); i > 0; i--) Engine.Frame();
                return;
            case "show":
                Show();
                break;
            default:
                Console.Error.WriteLine("unknown command: " + line);
                break;
        }
        Engine.Frame();
    }

    /// <summary>
    /// Disabled Text is left out, so labels built with shown false print nothing. Renderer lines
    /// carry the root's name, because every car's renderer sits on a child named Body, e.g.
    /// Car(Clone)/Body: Vehicle_Car01_Red.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene: " + Application.loadedLevelName);
        foreach (GameObject g in Engine.Live())
        {
            Text text = g.GetComponent<Text>();
            if (text != null && text.enabled) Console.WriteLine(g.name + ": " + text.text);
            Slider slider = g.GetComponent<Slider>();
            if (slider != null) Console.WriteLine(g.name + ": " + slider.value);
            Image image = g.GetComponent<Image>();
            if (image != null) Console.WriteLine(g.name + ": " + image.color);
            Renderer renderer = g.GetComponent<Renderer>();
            if (renderer != null) Console.WriteLine(g.transform.root.name + "/" + g.name + ": " + renderer.material);
        }
        Engine.Gui();
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    /// <summary>A label, button or panel: an object with a Text caption.</summary>
    static Text Label(string name, string caption, Transform parent = null, bool active = true, bool shown = true)
    {
        // When active is false, the object drops out of Find and the frame loop. When shown is
        // false, the object stays live but its Text is disabled, which Show then leaves out. The
        // tests tell visible buttons from hidden ones by whether Find returns them.
        Text text = Obj(name, parent, active).AddComponent<Text>();
        text.text = caption;
        text.enabled = shown;
        return text;
    }

    static void Menu()
    {
        Label("MenuController", "Game").gameObject.AddComponent<MenuController>();
    }

    /// <summary>
    /// Paint names pick both materials and colours. The car named Car gets the Vehicle_Car01_
    /// materials and the info name DefaultCar, and every other car gets the Vehicle_Ute_ materials.
    /// Red, Blue and Green map to their colours, and any other name maps to yellow.
    /// </summary>
    static GameObject Car(string name, Transform parent, int value, int speed, int brake, params string[] paints)
    {
        GameObject car = Obj(name, parent);
        car.AddComponent<Rigidbody>();
        CarInfo info = car.AddComponent<CarInfo>();
        info.Name = name == "Car" ? "DefaultCar" : name;
        info.Value = value;
        info.Speed = speed;
        info.Brake = brake;
        info.material = paints.Select(p => new Material((name == "Car" ? "Vehicle_Car01_" : "Vehicle_Ute_") + p)).ToArray();
        info.Colors = paints.Select(p => p == "Red" ? Color.red : p == "Blue" ? Color.blue : p == "Green" ? Color.green : Color.yellow).ToList();
        car.AddComponent<CarHelper>();
        car.AddComponent<CarController>();
        car.AddComponent<CarAIControl>();
        car.AddComponent<WaypointProgressTracker>();
        car.AddComponent<RCCCarControllerV2>();
        GameObject body = Obj("Body", car.transform);
        body.AddComponent<MeshRenderer>();
        // The collider sits on the Body child, which is why trigger commands search children for
        // it and why bots are tagged on Body.
        body.AddComponent<Collider>();
        Obj("Target", car.transform);
        return car;
    }

    /// <summary>The five cars in the order of Shop's keys, kept under an inactive holder.</summary>
    static GameObject[] Prefabs()
    {
        // The holder is inactive, so these cars run no Awake, Start or Update and Find misses
        // them. Instantiate copies a car with its own active flag and no parent, so the copies are
        // live.
        Transform holder = Obj("Prefabs", null, false).transform;
        GameObject[] cars =
        {
            Car("Car", holder, 0, 60, 50, "Red", "Blue", "Yellow"),
            Car("Truck_A", holder, 500, 55, 70, "Green", "Red", "Blue"),
            Car("Truck_B", holder, 800, 65, 60, "Blue", "Yellow", "Red"),
            Car("Taxi", holder, 1200, 70, 60, "Yellow", "Green", "Red"),
            Car("Cop", holder, 2000, 90, 80, "Blue", "Red", "Green"),
        };
        // Removes the Cop's second and third colours, leaving only Blue while its three materials
        // stay; the garage tests use it as the single-colour car.
        cars[4].GetComponent<CarInfo>().Colors.RemoveRange(1, 2);
        return cars;
    }

    static void Garage()
    {
        GameObject shopObject = Obj("Shop");
        Shop shop = shopObject.AddComponent<Shop>();
        shopObject.AddComponent<ShowAd>();
        shop.Cars = Prefabs();
        shop.MoneyLabel = Label("MoneyLabel", "");
        shop.InfoPanel = Label("InfoPanel", "Car").gameObject;
        shop.CarNameLabel = Label("CarNameLabel", "", shop.InfoPanel.transform);
        shop.SpeedSlider = Obj("SpeedSlider", shop.InfoPanel.transform).AddComponent<Slider>();
        shop.BrakeSlider = Obj("BrakeSlider", shop.InfoPanel.transform).AddComponent<Slider>();
        shop.LockPanel = Label("LockPanel", "Locked").gameObject;
        shop.CostLabel = Label("CostLabel", "", shop.LockPanel.transform);
        shop.PurchaceBtn = Label("PurchaceBtn", "Buy", shop.LockPanel.transform).gameObject;
        shop.PlayBtn = Label("PlayBtn", "Play").gameObject;
        // The field ColorPanel holds the object named PaintPanel. The separate object named
        // ColorPanel, built below, carries the ColoPanel script and the swatches.
        shop.ColorPanel = Label("PaintPanel", "Paint").gameObject;
        shop.BuyColorBtn = Label("BuyColorBtn", "Buy colour: 100", shop.ColorPanel.transform).gameObject;
        shop.Spawner = Obj("Spawner");
        shop.Spawner.transform.position = new Vector3(0, 0, -10);
        Obj("GarageTrigger").AddComponent<GarageTrigger>();
        Transform swatches = Obj("ColorPanel").AddComponent<ColoPanel>().transform;
        for (int i = 0; i < 3; i++) Obj("Swatch " + i, swatches).AddComponent<Image>();
    }

    static void Race()
    {
        GameObject[] prefabs = Prefabs();
        GameObject route = Obj("WayPoints");
        WaypointCircuit circuit = route.AddComponent<WaypointCircuit>();
        route.AddComponent<WayPointFather>();
        route.AddComponent<WayPointChecker>();
        for (int i = 0; i < 49; i++)
        {
            GameObject point = Obj("Waypoint " + i.ToString("000"), route.transform);
            // Places 49 points evenly on a circle of radius 40 round the origin, each one turned
            // toward the next. Point 0 sits at (0, 0, 40) with yaw 90, facing +x toward point 1
            // near (5.1, 0, 39.7).
            float angle = i * 2 * MathF.PI / 49;
            point.transform.position = new Vector3(40 * MathF.Sin(angle), 0, 40 * MathF.Cos(angle));
            point.transform.rotation = Quaternion.Euler(0, i * 360f / 49 + 90, 0);
            point.AddComponent<WayPoint>();
            point.AddComponent<Collider>();
        }
        GameObject spawn = Obj("PlayerSpawn");
        // The player starts 5 units before point 0 on the same heading, so the first waypoint lies
        // straight ahead.
        spawn.transform.position = new Vector3(-5, 0, 40);
        spawn.transform.rotation = Quaternion.Euler(0, 90, 0);
        spawn.AddComponent<EmptySpace>();

        Transform[] bots = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject bot = Car("Bot" + (i + 1), null, 0, 60, 50, "Green", "Blue", "Red");
            bot.transform.position = new Vector3(-8 - 3 * i, 0, 38);
            bot.transform.rotation = Quaternion.Euler(0, 90, 0);
            bot.transform.Find("Body").tag = "CarBot";
            bot.GetComponent<WaypointProgressTracker>().circuit = circuit;
            bot.GetComponent<CarHelper>().LastWaypoint = route.transform.GetChild(0).gameObject;
            bots[i] = bot.transform;
        }

        GameObject control = Obj("GameController");
        GameController game = control.AddComponent<GameController>();
        RaceRanking ranking = control.AddComponent<RaceRanking>();
        control.AddComponent<ShowAd>();
        game.Cars = prefabs;
        game.PlayerSpawn = spawn;
        // PausePanel and the Replay, Menu, Back and Next buttons start inactive, hidden from Find.
        // The pause, win and lose texts are live but have their Text disabled.
        game.PausePanel = Label("PausePanel", "Paused", null, false).gameObject;
        game.pauseText = Label("PauseText", "Pause", null, true, false);
        game.pauseTextShadow = Label("PauseTextShadow", "Pause", null, true, false);
        game.youWinText = Label("YouWinText", "", null, true, false);
        game.youLoseText = Label("YouLoseText", "", null, true, false);
        game.youLoseShadowText = Label("YouLoseShadowText", "", null, true, false);
        game.ReplayButton = Label("ReplayButton", "Replay", null, false).gameObject;
        game.MenuButton = Label("MenuButton", "Menu", null, false).gameObject;
        game.BackButton = Label("BackButton", "Back", null, false).gameObject;
        game.NextButton = Label("NextButton", "Next", null, false).gameObject;
        game.PauseButton = Label("PauseButton", "Pause").gameObject;
        game.MobileInputs = Obj("Dashboard").AddComponent<RCCDashboardInputs>();
        game.RPM = Obj("RPMNeedle").AddComponent<RectTransform>();
        game.KMH = Obj("KMHNeedle").AddComponent<RectTransform>();
        game.GasPedal = Obj("GasPedal").AddComponent<RCCUIController>();
        game.BrakePedal = Obj("BrakePedal").AddComponent<RCCUIController>();
        game.LeftArrow = Obj("LeftArrow").AddComponent<RCCUIController>();
        game.RightArrow = Obj("RightArrow").AddComponent<RCCUIController>();
        game.HandBrake = Obj("HandBrake").AddComponent<RCCUIController>();
        ranking.Target = bots;
        ranking.RewardPanel = Label("RewardPanel", "Prize").gameObject;
        ranking.RewardLabel = Label("RewardLabel", "", ranking.RewardPanel.transform);
        Label("RewardShadow", "", ranking.RewardLabel.transform).gameObject.AddComponent<ShadowLabel>();
        // The inner call builds CarRankingLabel and the outer call builds its shadow as a child;
        // LapLabel is built the same way.
        Label("CarRankingShadow", "", Label("CarRankingLabel", "").transform);
        Label("LapShadow", "", Label("LapLabel", "").transform);

        Obj("MainCamera").AddComponent<SmoothFollow>();
        GameObject map = Obj("MiniMap");
        map.transform.position = new Vector3(0, 100, 0);
        Camera mapCamera = map.AddComponent<Camera>();
        // The mini map fills the top-right corner, x 0.75 to 1 and y 0.7 to 1. From (0, 100, 0)
        // with size 50 it sees x and z from -50 to 50, so the track fits: point 0 at (0, 0, 40)
        // maps to viewport (0.5, 0.9).
        mapCamera.rect = new Rect(0.75f, 0.7f, 0.25f, 0.3f);
        mapCamera.orthographicSize = 50;
        MiniMap miniMap = map.AddComponent<MiniMap>();
        miniMap.meArrow = new Texture2D("meArrow");
        miniMap.CarsIcons = bots.Select(b => new Texture2D(b.name + "Icon")).ToArray();
        miniMap.Cars = bots.Select(b => b.gameObject).ToArray();

        GameObject barrier = Obj("Barrier");
        barrier.AddComponent<Collider>();
        barrier.AddComponent<Carriere>().gameC = game;
    }
}

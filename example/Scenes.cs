using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The plainest set-up of each scene, built in code as the Unity scenes would hold it: objects,
/// their scripts, tags and wired fields. The ground is y = 0; x runs right and z forward.
/// </summary>
public static class Scenes
{
    /// <summary>The current scene's root of screen objects.</summary>
    public static GameObject screen;

    public static void Register()
    {
        Engine.Scenes[0] = ("MainMenu", () => Menu(0));
        Engine.Scenes[1] = ("LevelSelect", () => Menu(1));
        Engine.Scenes[2] = ("Test_Level01", () => Level(1));
        Engine.Scenes[3] = ("Test_Level02", () => Level(2));
        Engine.Scenes[4] = ("Test_Level03", () => Level(3));
        Engine.Scenes[5] = ("Credits", () => Menu(5));
        Engine.Scenes[6] = ("EndScene", End);
    }

    static GameObject Obj(string name, float x = 0, float z = 0, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, 0, z);
        go.SetActive(active);
        return go;
    }

    static Collider Trigger(GameObject go, float radius)
    {
        var trigger = go.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = radius;
        return trigger;
    }

    static Button Button(string name, GameObject parent, Action onClick, bool interactable = true)
    {
        var button = Obj(name, parent: parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        button.interactable = interactable;
        return button;
    }

    static AudioSource Sound(GameObject go, string clip, bool loop = false)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        source.loop = loop;
        return source;
    }

    /// <summary>
    /// Every scene has an AudioManager; the first survives and the others destroy themselves.
    /// </summary>
    static void Audio(int theme)
    {
        // A scene starts at normal speed, though a frozen end screen loaded it.
        Obj("Time").AddComponent<TimeAjuster>();
        var audio = Obj("Audio manager").AddComponent<AudioManager>();
        audio.i = theme;
        audio.sounds = new[] { "ThemeGameplay", "ThemePolice", "ThemeMenu", "Ressource", "Victoire", "Défaite" }
            .Select(name => new Sounds
            {
                name = name,
                clip = new AudioClip { name = name, length = 2 },
                volume = 1,
                pitch = 1,
                loop = name.StartsWith("Theme"),
                mute = name.StartsWith("Theme"),
            }).ToArray();
    }

    /// <summary>Main menu (0), level select (1) and credits (5).</summary>
    static void Menu(int scene)
    {
        Audio(3);
        Obj("Game manager", tag: "Manager").AddComponent<GameManager>();
        screen = Obj("Screen");
        var menu = Obj("Menu", parent: screen).AddComponent<MainMenu>();
        var levels = Obj("Levels", parent: screen, active: scene == 1);
        Button("Level 1", levels, menu.levelOne);
        menu.Level2Button = Button("Level 2", levels, menu.levelTwo, false);
        menu.level2Img = menu.Level2Button.gameObject.AddComponent<Image>();
        menu.Level3Button = Button("Level 3", levels, menu.levelThree, false);
        menu.Level3Img = menu.Level3Button.gameObject.AddComponent<Image>();
        menu.level2Img.color = menu.Level3Img.color = new Color(0.5f, 0.5f, 0.5f);

        var cheat = Obj("Cheat").AddComponent<CheatForDevs>();
        cheat.lvl2Button = menu.Level2Button;
        cheat.lvl3Button = menu.Level3Button;
        cheat.lvl2Img = menu.level2Img;
        cheat.lvl3Img = menu.Level3Img;

        if (scene == 0)
        {
            Button("Play", screen, menu.levelSelect);
            Button("Credits", screen, menu.goToCredit);
            Button("Quit", screen, menu.exitGame);
            return;
        }
        Button("Back", screen, menu.goTomainMenu);
        if (scene == 5)
        {
            Obj("Credits text", parent: screen).AddComponent<Text>().text = "Made by the bunker team";
            // The rigidbody walker, alone here with the axes.
            var walker = Obj("Walker", 0, 0, tag: "Player");
            var mouvement = walker.AddComponent<PlayerMouvement>();
            mouvement.rb = walker.AddComponent<Rigidbody>();
            mouvement.speed = 8;
            walker.AddComponent<CapsuleCollider>().height = 2.18f;
        }
    }

    /// <summary>A crate with its stats; crates are also the dev keys' prefabs.</summary>
    static GameObject Crate(string name, float x, float z, int food, int drink, int fuel)
    {
        var crate = Obj(name, x, z, tag: "Box");
        crate.AddComponent<Rigidbody>();
        Trigger(crate, 1);
        var stats = crate.AddComponent<CratesStats>();
        stats.foodStat = food;
        stats.drinkStat = drink;
        stats.fuelStat = fuel;
        crate.AddComponent<Outline>();
        crate.AddComponent<Interact>().iconControl = Obj(name + " icon", parent: crate, active: false);
        return crate;
    }

    /// <summary>A yard distraction or switch: a trigger in reach, an outline, an icon and a spot to stand.</summary>
    static T Distraction<T>(string name, float x, float z, string clip, out Transform standPos) where T : GPIBehavior
    {
        var go = Obj(name, x, z);
        Trigger(go, 1.5f);
        go.AddComponent<Outline>();
        Sound(go, clip, loop: typeof(T) != typeof(Interrupteur));
        standPos = Obj(name + " spot", 1.5f, 0, go).transform;
        return go.AddComponent<T>();
    }

    static void Level(int level)
    {
        Audio(0);
        screen = Obj("Screen");
        var camera = Obj("Main Camera", 0, -10, tag: "MainCamera");

        // The player, beside the bunker.
        var joe = Obj("Joe", 0, 5, tag: "Player");
        var joeAnim = joe.AddComponent<Animator>();
        joeAnim.clipEvents["isDefeated"] = (2f, "OnDeath");
        var controller = joe.AddComponent<CharacterController>();
        var thirdPerson = joe.AddComponent<ThirdPersonController>();
        thirdPerson.controller = controller;
        thirdPerson.cam = camera.transform;
        thirdPerson.heightIdle = 2;
        thirdPerson.joeAnim = joeAnim;
        var pickUp = joe.AddComponent<PickUp>();
        pickUp.joeAnim = joeAnim;
        pickUp.objectPos = Obj("Hand", 0, 1, joe).transform;
        pickUp.objectPos.localPosition += Vector3.up;
        var view = Obj("Joe view", parent: joe).AddComponent<FieldOfView>();
        view.targetTag = "Box";
        view.viewRadius = 2.5f;
        view.viewAngle = 120;
        var stats = joe.AddComponent<PlayerStats>();
        stats.playerAnim = joeAnim;
        stats.fadeOut = Obj("Fade out", parent: screen);
        stats.confusionVFX = Obj("Confusion", parent: joe, active: false);
        stats.playerBunkerPos = Obj("Bunker entrance", 0, 5).transform;
        joe.AddComponent<DefeatAnimation>();
        var model = Obj("Joe model", parent: joe);

        // The bunker, its door and the supply gauges.
        var bunker = Obj("Bunker", 0, 0, tag: "Bunker");
        Trigger(bunker, 5);
        var crates = bunker.AddComponent<BunkerCrateManager>();
        crates.minFood = crates.minDrink = crates.minFuel = 3;
        crates.maxFood = crates.maxDrink = crates.maxFuel = 6;
        var hud = Obj("Gauges", parent: screen).AddComponent<JaugeManager>();
        (hud.jaugeFood, hud.jaugeDrink, hud.jaugeRess) = (Gauge("Food", hud), Gauge("Drink", hud), Gauge("Fuel", hud));
        hud.lightFood = Obj("Food light", parent: hud.gameObject, active: false);
        hud.lightDrink = Obj("Drink light", parent: hud.gameObject, active: false);
        hud.lightRess = Obj("Fuel light", parent: hud.gameObject, active: false);
        crates.jaugesHUD = hud;
        var motor = bunker.AddComponent<JaugesMotor>();
        motor.bunkerPrefab = bunker;
        motor.jaugesHUD = hud;
        Obj("Bunker label", 0, -1, bunker).AddComponent<Billboard>();
        var door = Obj("Bunker door", 0, 2, bunker);
        Trigger(door, 1);
        var doorAnim = door.AddComponent<Animator>();
        doorAnim.clipEvents["isClosing"] = (1.5f, "OnEnd");
        door.AddComponent<BunkerDoor>();

        var game = Obj("Game manager", tag: "Manager").AddComponent<GameManager>();
        game.doorBunker = doorAnim;
        game.visuelPlayer = model;
        game.glowBunker = Obj("Bunker glow", parent: bunker);
        game.glowDoor = Obj("Door glow", parent: door, active: false);
        game.heart1 = Obj("Lost heart 1", parent: screen, active: false);
        game.heart2 = Obj("Lost heart 2", parent: screen, active: false);
        game.heart3 = Obj("Lost heart 3", parent: screen, active: false);
        game.canvasVictory = EndCanvas("Victory", level, true);
        game.canvasDefeat = EndCanvas("Defeat", level, false);

        Crate("Food crate", 0, 10, 3, 0, 0);
        Crate("Drink crate", 0, 13, 0, 3, 0);
        Crate("Fuel crate", 0, 16, 0, 0, 3);

        // The resident looks towards the crates, its distractions behind it.
        var bbq = Distraction<BbqBehavior>("BBQ", -16, 10, "BBQ sizzle", out Transform bbqPos);
        bbq.closeBBQPos = bbqPos;
        bbq.iconControl = Obj("BBQ icon", parent: bbq.gameObject, active: false);
        bbq.vfxSmoke = Obj("Smoke", parent: bbq.gameObject, active: false);
        var mower = Distraction<LawnMoerBehavior>("Lawnmower", -16, 14, "Mower engine", out Transform mowerPos);
        mower.closeLawnMoerPos = mowerPos;
        mower.iconControl = Obj("Lawnmower icon", parent: mower.gameObject, active: false);
        mower.vfxGazon = Obj("Grass", parent: mower.gameObject, active: false);
        var lamp = Distraction<SwitchBehavior>("Lamp post", -16, 6, "Lamp hum", out Transform lampPos);
        lamp.closeSwitchPos = lampPos;
        lamp.iconControl = Obj("Lamp post icon", parent: lamp.gameObject, active: false);
        lamp.gameObject.AddComponent<Light>();
        var gate = Obj("Garden door", 9, 10);
        Trigger(gate, 1.5f);
        gate.AddComponent<Animator>();
        gate.AddComponent<Outline>();
        Sound(gate, "Door creak");
        var openDoor = gate.AddComponent<OpenDoor>();
        openDoor.OpenTxt = Obj("Door text", parent: screen).AddComponent<Text>();
        openDoor.closeDoorPos = Obj("Garden door spot", 0, 1.5f, gate).transform;
        openDoor.iconControl = Obj("Garden door icon", parent: gate, active: false);

        var resident = Obj("Resident", -12, 10, tag: "Habitant");
        resident.transform.rotation = Quaternion.Euler(0, 90, 0);
        resident.AddComponent<Collider>();
        resident.AddComponent<NavMeshAgent>().speed = 3;
        resident.AddComponent<Habitant>().distractions = new GPIBehavior[] { bbq, mower, lamp, openDoor };
        var residentView = Obj("Resident view", parent: resident).AddComponent<FieldOfView>();
        residentView.viewRadius = 8;
        residentView.viewAngle = 60;

        foreach (var (name, z, isLamp) in new[] { ("Lamp switch", 4f, true), ("Mower switch", 0f, false) })
        {
            var remote = Distraction<Interrupteur>(name, 6, z, "Switch click", out Transform remotePos);
            remote.closeSwitchPos = remotePos;
            remote.iconControl = Obj(name + " icon", parent: remote.gameObject, active: false);
            (remote.isLampadaire, remote.isLawnMower) = (isLamp, !isLamp);
            (remote.Lampadaire, remote.lawnMower) = (lamp.gameObject, mower.gameObject);
        }

        // The police: station, prefab, home and exit.
        var police = PolicePrefab();
        var station = Obj("Police station", 14, 10, tag: "PoliceStation");
        var manager = station.AddComponent<PoliceManager>();
        manager.policePrefab = police;
        manager.policeStationSpawnPoint = station.transform;
        var exit = Obj("Police exit", 18, 10, tag: "Home");
        Trigger(exit, 1);
        exit.AddComponent<PoliceExit>().policeGameObject = police;

        var pause = Obj("Pause").AddComponent<PauseMenu>();
        pause.pauseMenu = Obj("Pause menu", parent: screen);
        Button("Resume", pause.pauseMenu, pause.resume);
        Button("Retry 1", pause.pauseMenu, pause.retryLevel1);
        Button("Retry 2", pause.pauseMenu, pause.retryLevel2);
        Button("Retry 3", pause.pauseMenu, pause.retryLevel3);
        Button("Main menu", pause.pauseMenu, pause.goToMainMenu);
        Button("Quit", pause.pauseMenu, pause.ExitGame);

        var dev = Obj("Dev keys").AddComponent<GyManager>();
        dev.Police = police;
        dev.policeSpawnPos = Obj("Dev police spot", 10, 4).transform;
        dev.crateSpawnPos = Obj("Dev crate spot", 3, 8).transform;
        dev.FoodCrates = Crate("Food crate", 0, 0, 3, 0, 0).AsPrefab();
        dev.WaterCrates = Crate("Drink crate", 0, 0, 0, 3, 0).AsPrefab();
        dev.SupplyCrates = Crate("Fuel crate", 0, 0, 0, 0, 3).AsPrefab();

        // Hint zones.
        var bunkerHint = Obj("Bunker hint zone", 0, 5);
        Trigger(bunkerHint, 2);
        bunkerHint.AddComponent<CanvasManager>().canvas = Obj("Bunker hint", parent: screen);
        var crouchHint = Obj("Crouch hint zone", -5, 4);
        Trigger(crouchHint, 2);
        crouchHint.AddComponent<CrouchTutoManager>().crouchPanel = Obj("Crouch hint", parent: screen, active: false);
        var arrowZone = Obj("Crates zone", 0, 10);
        Trigger(arrowZone, 2);
        arrowZone.AddComponent<ArrowTuto>().arrow = Obj("Crates arrow", 0, 11);

        if (level == 1)
        {
            var tuto = Obj("Tutorial").AddComponent<TutorielManager>();
            tuto.tutorielCanvas = Obj("Tutorial canvas", parent: screen, active: false);
            tuto.goalPanel = Obj("Goal panel", parent: tuto.tutorielCanvas);
            tuto.voisinPanel = Obj("Neighbour panel", parent: tuto.tutorielCanvas, active: false);
            tuto.policierPanel = Obj("Police panel", parent: tuto.tutorielCanvas, active: false);
            tuto.goalButton = Button("Goal next", tuto.tutorielCanvas, tuto.goToVoisinPanel).gameObject;
            tuto.voisinButton = Button("Neighbour next", tuto.tutorielCanvas, tuto.goToPolicierPanel).gameObject;
            tuto.voisinButton.SetActive(false);
            Button("Skip", tuto.tutorielCanvas, tuto.goToSkipTuto);
        }
        if (level == 2)
        {
            var tuto = Obj("Tutorial").AddComponent<TutoNiveau2>();
            tuto.tutorielCanvas = Obj("Tutorial canvas", parent: screen, active: false);
            tuto.switchPanel = Obj("Switch panel", parent: tuto.tutorielCanvas);
            tuto.gpiPanel = Obj("Distractions panel", parent: tuto.tutorielCanvas, active: false);
            tuto.switchButton = Button("Switch next", tuto.tutorielCanvas, tuto.goToGpiPanel).gameObject;
            Button("Skip", tuto.tutorielCanvas, tuto.goToSkipTuto);
        }
    }

    static Slider Gauge(string name, JaugeManager hud)
    {
        return Obj(name + " gauge", parent: hud.gameObject).AddComponent<Slider>();
    }

    /// <summary>The victory or defeat screen with its WinLoseMenu buttons.</summary>
    static GameObject EndCanvas(string name, int level, bool victory)
    {
        var canvas = Obj(name + " canvas", parent: screen, active: false);
        var menu = canvas.AddComponent<WinLoseMenu>();
        Button("Main menu", canvas, menu.goToMainMenu);
        Button("Retry", canvas, level == 1 ? menu.retryLevel : level == 2 ? menu.retryLevel2 : menu.retryLevel3);
        if (victory) Button("End scene", canvas, menu.goToEndScene);
        Button("Quit", canvas, menu.QuitGame);
        return canvas;
    }

    static GameObject PolicePrefab()
    {
        var police = Obj("Police", tag: "Police");
        police.AddComponent<Collider>();
        police.AddComponent<NavMeshAgent>().speed = 4;
        var behavior = police.AddComponent<PoliceBehavior>();
        behavior.policeAnim = police.AddComponent<Animator>();
        behavior.punchAudio = Sound(Obj("Punch", parent: police), "Punch");
        behavior.whistleAudio = Sound(Obj("Whistle", parent: police), "Whistle");
        behavior.chasePoliceSlider = Obj("Chase slider", parent: police).AddComponent<Slider>();
        behavior.chasePoliceSlider.maxValue = 5;
        var view = Obj("Police view", parent: police).AddComponent<FieldOfViewPolice>();
        view.viewRadius = 6;
        var reach = Obj("Catch range", parent: police).AddComponent<CaughtFieldOfViewPolice>();
        reach.viewRadius = 1.5f;
        reach.viewAngle = 360;
        var hands = Obj("Catch hands", parent: police);
        Trigger(hands, 1);
        hands.AddComponent<GetCaughtCollider>();
        return police.AsPrefab();
    }

    /// <summary>The end scene (6).</summary>
    static void End()
    {
        Audio(3);
        Obj("Game manager", tag: "Manager").AddComponent<GameManager>();
        screen = Obj("Screen");
        var joe = Obj("Joe");
        joe.AddComponent<DanceController>().joeAnim = joe.AddComponent<Animator>();
        var police = Obj("Police officer");
        police.AddComponent<SadController>().policeAnim = police.AddComponent<Animator>();
        var menu = Obj("End menu", parent: screen).AddComponent<WinLoseMenu>();
        Button("Main menu", screen, menu.goToMainMenu);
        Button("Quit", screen, menu.QuitGame);
    }
}

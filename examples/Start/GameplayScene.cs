using BelvaLia.Controllers;
using BelvaLia.InputModel;
using BelvaLia.PhysicsModel;
using BelvaLia.Radar;
using BelvaLia.Weapons;
using BelvaLia.Weapons.Alarm;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the gameplay scene from the game's own classes, as the engine would load it; empty
/// placeholders stand for the art.
/// </summary>
public static class GameplayScene
{
    public const int Index = 2;

    /// <summary>
    /// Registers the scene with levels 1 to levelCount, all laid out alike.
    /// </summary>
    public static void Register(int levelCount = 1)
    {
        SceneManager.AddScene(Index, () => Build(levelCount));
    }

    private static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    private static T Make<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    private static BoxCollider Box(GameObject go, Vector3 position, Vector3 size, bool isTrigger)
    {
        go.transform.position = position;
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>
    /// A dialog's text stands at GetChild(1).GetChild(0), where the game writes it.
    /// </summary>
    private static GameObject Dialog(string name, Transform parent)
    {
        var dialog = Make(name, parent, false);
        Make("Title", dialog.transform);
        Make<Text>("Text", Make("Panel", dialog.transform).transform);
        return dialog;
    }

    private static void Build(int levelCount)
    {
        if (SoundManager_Script._instance == null)
        {
            var sound = Make<SoundManager_Script>("SoundManager");
            sound.gpSound = new AudioClip {name = "Gameplay"};
            sound.levelFail = new AudioClip {name = "LevelFail"};
            sound.levelComplete = new AudioClip {name = "LevelComplete"};
            sound.buttonClick = new AudioClip {name = "Click"};
        }

        Box(Make("Ground"), new Vector3(0, -0.5f, 0), new Vector3(2000, 1, 2000), false);
        var input = Make<InputController>("InputController");
        input.InputModel = input.gameObject.AddComponent<HelicopterInputModel>();
        Make<FollowTargetCamera>("Camera");
        var radar = Make<RadarSystem>("Radar");

        var ui = Make<UIGameController>("HUD");
        ui.PlayerUI = Make("PlayerUI", ui.transform, false);
        var panel = ui.PlayerUI.transform;
        ui.GyroscopeView = Make<GyroscopeViewController>("Gyroscope", panel);
        ui.UpDragView = Make<Text>("Lift", panel);
        ui.HeigthUpView = Make<Text>("Ground", panel);
        ui.HeigthView = Make<Text>("Heigth", panel);
        ui.EngineForceView = Make<Text>("Engine", panel);
        ui.WeaponIcon = Make<Image>("WeaponIcon", panel);
        ui.BulletCount = Make<Text>("Ammo", panel);
        ui.ReloadProcess = Make<Image>("Reload", panel);
        ui.WeaponIcons = new Sprite[6];
        var iconNames = new[] {"Minigun", "MiniRocket", "Mortar", "Rocket", "Bomb", "Standard"};
        for (var i = 0; i < 6; i++)
        {
            ui.WeaponIcons[i] = new Sprite {name = iconNames[i]};
        }
        ui.EnemyRadarAlarm = Make("RadarAlarm", panel);
        ui.RocketAlarm = Make("RocketAlarm", panel);
        ui.Hpvalue = Make<Image>("HP", panel);
        ui.HpIcon = Make<Image>("HPIcon", panel);

        var settings = new HelicopterPhysicSettings();
        var model = GameObject.Prefab("HelicopterPhysicsModel").AddComponent<HelicopterPhysicsModel>();
        model.PhysicSettings = settings;

        var game = Make<GameController>("GameController");
        game.PlayerPrefab = Helicopter(model).transform;
        game.PlayerInstancePosition = Make("Spawn").transform;
        game.PlayerInstancePosition.position = new Vector3(0, 0.5f, 0);

        var gsh = Make<Gameplay_Script_Handler>("Gameplay_Script");
        var canvas = Make("Canvas").transform;
        gsh.loadingScreenObject = Dialog("Loading", canvas);
        gsh.objective_dailoug = Dialog("Objective", canvas);
        gsh.objective_dailoug_sec = Dialog("SecondaryObjective", canvas);
        gsh.pause_dailoug = Dialog("Pause", canvas);
        gsh.level_fail = Dialog("LevelFailed", canvas);
        gsh.level_complete = Dialog("LevelComplete", canvas);
        gsh.rate_us_dialoug = Dialog("RateUs", canvas);
        gsh.gp_1 = Make("Joystick", canvas, false);
        gsh.gp_2 = Make("FlightButtons", canvas, false);
        gsh.gp_3 = Make("PauseButton", canvas, false);
        gsh.sj = gsh.gp_1.AddComponent<SimpleJoystick>();
        gsh.interactButton = Make("InteractButton", canvas, false);
        gsh.weaponList = Make("WeaponList", canvas, false);
        gsh.fireButton = Make("FireButton", canvas, false);
        gsh.fade_in_outEffect = Make("Fade", canvas, false);
        gsh.fade_in_outEffect.AddComponent<Animator>();
        gsh.waterBar = Make<Slider>("WaterBar", canvas).gameObject;
        gsh.fireBar = Make<Slider>("FireBar", canvas).gameObject;
        gsh.directional_Light = Make("Light");
        gsh.water_fire_parent = Make("WaterFire", null, false);
        gsh.rain = Make("Rain", null, false);
        gsh.clock = Make("Clock", null, false);
        gsh.hps = settings;
        gsh.totalLevels = new GameObject[levelCount + 1];
        for (var i = 1; i <= levelCount; i++)
        {
            gsh.totalLevels[i] = Level(i, radar);
        }
    }

    /// <summary>
    /// The player prefab; its children are those the level scripts reach by index: the ladder at 5
    /// (the civilian at its child 3, the climb point at 4) and the water box at 6.
    /// </summary>
    private static GameObject Helicopter(HelicopterPhysicsModel model)
    {
        var heli = GameObject.Prefab("Helicopter");
        heli.tag = "Player";
        var body = heli.AddComponent<Rigidbody>();
        body.mass = 20;
        body.drag = 1;
        heli.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
        var player = heli.AddComponent<HelicopterPlayerController>();
        player.PhysicsModel = model;
        heli.AddComponent<WeaponAlarm>();
        heli.AddComponent<PlayerDamageManager>();
        heli.AddComponent<Helicopter_CheckpointHandler>();
        player.WeaponController = heli.AddComponent<WeaponController>();
        var minigun = heli.AddComponent<WeaponLauncher>();
        minigun.WeaponType = WeaponType.WeaponMinigun;
        var rocket = heli.AddComponent<WeaponLauncher>();
        rocket.WeaponType = WeaponType.WeaponRocket;
        rocket.Ammo = rocket.AmmoMax = 4;
        player.WeaponController.WeaponLaunchers = new[] {minigun, rocket};

        var parts = heli.transform;
        player.MainRotorController = Make<RotorController>("MainRotor", parts);
        player.SubRotorController = Make<RotorController>("TailRotor", parts);
        player.ExhaustController = Make<ExhaustController>("Exhaust", parts);
        player.ExhaustController.Exhaust = new[] {Make<ParticleSystem>("ExhaustAir", player.ExhaustController.transform)};
        player.HelicopterSound = Make<HelicopterSoundController>("Sound", parts);
        player.HelicopterSound.HelicopterSound = player.HelicopterSound.gameObject.AddComponent<AudioSource>();
        player.DustAirController = Make<DustAirController>("Dust", parts);
        player.DustAirController.Dust = Make<ParticleSystem>("DustAir", player.DustAirController.transform);

        var ladder = Make("Ladder", parts, false).transform;
        for (var i = 0; i < 3; i++)
        {
            Make("Rung", ladder);
        }
        var civilian = Make("Civilian", ladder, false);
        civilian.tag = "InDistress";
        civilian.AddComponent<Animator>();
        civilian.AddComponent<InDestress_NPC_Enabler>();
        civilian.AddComponent<Rigidbody>().useGravity = false;
        Box(civilian, new Vector3(4, -3, 0), new Vector3(0.5f, 1.8f, 0.5f), false);
        Box(Make("ClimbPoint", ladder), new Vector3(0, -3, 0), Vector3.one, true)
            .gameObject.AddComponent<Ladder_Anim_Detector>();

        var waterBox = Make("WaterBox", parts);
        waterBox.AddComponent<Animator>();
        for (var i = 0; i < 5; i++)
        {
            Make(i == 3 ? "WaterEmitter" : "Part", waterBox.transform, i < 3);
        }
        return heli;
    }

    /// <summary>
    /// Laid out as the level scripts read it: water at child 0, the checkpoint route at 4, the
    /// target zone at 5, and at 6 the part whose collider the route's end turns on.
    /// </summary>
    private static GameObject Level(int number, RadarSystem radar)
    {
        var level = Make("Level " + number, null, false).transform;
        Box(Make("Water", level), new Vector3(60, -1, 0), new Vector3(40, 6, 40), true)
            .gameObject.AddComponent<Helicopter_Water_Collision_Detector>();
        for (var i = 1; i < 4; i++)
        {
            Make("Part", level);
        }

        var route = Make("Route", level).transform;
        for (var i = 0; i < 2; i++)
        {
            var checkpoint = Make("Checkpoint", route, i == 0);
            checkpoint.tag = "Enemy";
            Box(checkpoint, new Vector3(0, 8, 25 + 25*i), new Vector3(12, 12, 12), true);
            radar.Targets.Add(checkpoint.AddComponent<AdventureBehaviour>());
        }

        var target = Make("Target", level, false);
        Box(target, new Vector3(0, 4, 80), new Vector3(20, 8, 20), true);
        target.AddComponent<LevelComplete_Handler>();
        radar.Targets.Add(target.AddComponent<AdventureBehaviour>());

        Box(Make("DropZone", level), new Vector3(0, 1, 80), new Vector3(6, 2, 6), true).enabled = false;
        for (var i = 7; i < 15; i++)
        {
            Make("Part", level);
        }
        return level.gameObject;
    }
}

// The drive scene (build index 3) as Unity's scene file would hold it: the host builds its objects and wires the public fields as the inspector would.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the handles the host needs after the build: both managers, the car UI controller, the bus
/// collider and the current level's stop zone and end point.
/// </summary>
public class DriveScene
{
    public GameManager GM;
    public UIManager UI;
    public UIController Controller;
    /// <summary>
    /// Stop and EndPoint come from the level whose number equals PlayerPrefs CurrentLevel (1 when
    /// unset); with a value outside 1 to 10 they stay null.
    /// </summary>
    public StopCollision Stop;
    public BoxCollider BusCollider, EndPoint;

    /// <summary>
    /// Engine.LoadScene calls Application.LoadLevel(3), which destroys the root objects not kept,
    /// then runs Build and wakes the scripts on active objects, so every field is set before Load
    /// returns.
    /// </summary>
    public static DriveScene Load()
    {
        DriveScene drive = new DriveScene();
        Engine.LoadScene(3, drive.Build);
        return drive;
    }

    /// <summary>
    /// Parents the object only when a live parent is given; an active child of an inactive parent
    /// still stays out of the active hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Every clip is one second long, and the first name becomes the Animation's default clip; at
    /// timeScale 1 a played clip stops after about 50 frames.
    /// </summary>
    static Animation Clips(GameObject go, params string[] names)
    {
        Animation anim = go.AddComponent<Animation>();
        foreach (string name in names) anim.AddClip(new AnimationClip { length = 1 }, name);
        return anim;
    }

    /// <summary>
    /// Tweens start disabled because an enabled UITweener steps its factor in every Update until it
    /// reaches its end and fires onFinished.
    /// </summary>
    static T Tween<T>(GameObject go) where T : UITweener, new()
    {
        T tween = go.AddComponent<T>();
        tween.enabled = false;
        return tween;
    }

    static AudioSource Sound(string name, GameObject parent = null)
    {
        AudioSource source = Make<AudioSource>(name, parent);
        source.clip = new AudioClip { length = 1 };
        return source;
    }

    void Build()
    {
        // A 1000 by 1000 box centred at y -0.5 with height 1, so its top face lies at y 0, where
        // downward raycasts from above stop.
        BoxCollider ground = Make<BoxCollider>("Ground");
        ground.size = new Vector3(1000, 1, 1000);
        ground.transform.position = new Vector3(0, -0.5f, 0);
        Make<AudioSource>("BtnTap");
        Make<callOtherAds>("callOtherAds");
        Make<CanMoveAnimal>("CanMove");
        GameObject sounds = Make("Sounds");
        Sound("StopTruck", sounds);
        Sound("GoTruck", sounds);
        Sound("Levelcompletesound", sounds);

        // The bus is built inactive, so the Wake pass in LoadScene skips its scripts and its
        // children stay out of the active hierarchy until it is switched on.
        GameObject bus = Make("Bus", null, false);
        bus.tag = "Player";
        bus.AddComponent<Rigidbody>();
        BusCollider = bus.AddComponent<BoxCollider>();
        bus.AddComponent<LiftObjectScript>();
        bus.AddComponent<TrafficCollision>();
        foreach (string name in new[] { "body", "RightDoor", "LeftDoor", "CamPos" }) Make(name, bus);
        Clips(Make("truck", bus), "close", "Door", "Liftup");
        foreach (string name in new[] { "CamTarget", "lights", "ReverseCam" }) Make(name, bus);
        Clips(Make("truck1", bus), "close");
        Clips(Make("truck2", bus), "close");
        GameObject animals = Make("Animals", bus), moving = Make("AnimalsMove", bus);
        Make("man", bus, false);
        Make("woman", bus, false);
        Make("engineidle", bus, false);

        GameObject managerObject = Make("GameManager");
        GM = managerObject.AddComponent<GameManager>();
        // The timer starts disabled and shows its countdown on a separate Timer object, which
        // Program reads for its status line.
        TimerScript timer = managerObject.AddComponent<TimerScript>();
        timer.enabled = false;
        timer.countDownText = Make<Text>("Timer");
        GM.ForkLifters = new[] { bus };
        GM.Levels = new GameObject[10];
        GM.pauseBriefings = new string[10];
        GM.truckColor = new GameObject[3];
        // Each pass builds one inactive level: START at y 1, a stop zone trigger at z 50 and an
        // EndPoint trigger at z 100, so Level3 sits at index 2 in GM.Levels.
        for (int i = 0; i < 10; i++)
        {
            // Both Animal groups get a child of the same name, told apart only by parent; the
            // moving one carries an Idle clip.
            Make("Animal" + (i + 1), animals, false);
            Clips(Make("Animal" + (i + 1), moving, false), "Idle");
            GM.pauseBriefings[i] = "Briefing " + (i + 1);
            GameObject level = GM.Levels[i] = Make("Level" + (i + 1), null, false);
            Make("START", level).transform.position = new Vector3(0, 1, 0);
            BoxCollider end = Make<BoxCollider>("EndPoint", level);
            end.tag = "EndPoint";
            end.isTrigger = true;
            end.transform.position = new Vector3(0, 1, 100);
            Make("120", level).tag = "time";
            Make("AnimalEnd", level, false);
            StopCollision stop = Make<StopCollision>("Stop", level);
            stop.transform.position = new Vector3(0, 1, 50);
            // The stop zone's trigger box keeps the default 1 by 1 by 1 size around (0, 1, 50).
            stop.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            stop.gameObject.AddComponent<Renderer>();
            Make("stopicon", stop.gameObject);
            Make("ground 16", stop.gameObject);
            GameObject dog = Make("Dog", stop.gameObject);
            dog.AddComponent<Rigidbody>().isKinematic = true;
            Clips(dog, "Track", "Idled");
            Tween<TweenRotation>(Make("Box002", Make("barrier", stop.gameObject))).to = new Vector3(0, 0, 90);
            Make("Campos", stop.gameObject);
            if (i + 1 == PlayerPrefs.GetInt("CurrentLevel", 1)) { Stop = stop; EndPoint = end; }
        }
        for (int i = 0; i < 3; i++) GM.truckColor[i] = Make("Color" + (i + 1), null, false);
        GM.CameraMain = Make("Main Camera");
        GM.CameraMain.AddComponent<Camera>();
        GM.SideCam = Make("SideCam");
        GM.SideCam.AddComponent<Camera>();
        GM.parkingImage = Make<Image>("ParkingBar", null, false).gameObject;
        GM.EngineSound = Make<AudioSource>("EngineSound");
        GM.AnimalCam = Make("AnimalCam", null, false);
        GM.Directional = Make<Light>("Sun");
        GM.Directional.intensity = 0.5f;
        GM.damageSlider = Make<Slider>("Damage");
        GM.damageSlider.value = 1;
        GM.Map = Make("Map");
        GM.dooropen = Make<AudioSource>("DoorOpen");
        GM.doorclose = Make<AudioSource>("DoorClose");
        GM.WarningText = Make("Warning", null, false);
        GM.controller = Make("Controller", null, false);
        GM.endingCam = Make("EndingCam", null, false);

        Controller = Make<UIController>("UIController");
        Controller.UI_GearHandle = Make<RectTransform>("GearHandle").gameObject;
        Controller.HUDImage = Make("HUD");
        Controller.bus = bus;

        UI = Make<UIManager>("UIManager");
        UI.liftupbtn = Make<RawImage>("LiftButton").gameObject;
        UI.liftText = new[] { new Texture(), new Texture() };
        UI.engineBtn = Make("EngineButton", null, false);
        // The engine button's scale tween is left enabled, so it runs for one second from the
        // first Update; with from and to both (1, 1, 1) the scale stays 1.
        Tween<TweenScale>(UI.engineBtn).enabled = true;
        UI.hornSound = Make<AudioSource>("Horn");
        UI.GameplayUI = Make("GameplayUI", null, false);
        UI.PausePanel = Tween<TweenPosition>(Make("PausePanel")).gameObject;
        Make<Text>("PauseText", UI.PausePanel);
        UI.LevelSuccessPanel = Tween<TweenPosition>(Make("SuccessPanel")).gameObject;
        Make("NextButton", UI.LevelSuccessPanel);
        Make("HomeButton", UI.LevelSuccessPanel);
        UI.LevelFailPanel = Tween<TweenPosition>(Make("FailPanel")).gameObject;
        UI.lightOn = new Texture();
        UI.lightOff = new Texture();
        UI.gameoverText = Make<Text>("GameOverText");
        UI.topBar = Tween<TweenPosition>(Make("TopBar")).gameObject;
        UI.bottomBar = Tween<TweenPosition>(Make("BottomBar")).gameObject;
        UI.loading = Make("Loading", null, false);
        // Every panel tweens to local y 100 and back to y 0, its default from value; Program.Show
        // treats y 100 as open.
        foreach (GameObject panel in new[] { UI.PausePanel, UI.LevelSuccessPanel, UI.LevelFailPanel, UI.topBar, UI.bottomBar })
            panel.GetComponent<TweenPosition>().to = new Vector3(0, 100, 0);
    }
}

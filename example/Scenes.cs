// The three scenes as the editor would hold them: their objects, in the order Unity wakes them, and
// the inspector values the scripts use. Art is blank; panels, popups, level roots and tutorials start
// hidden.
using System.Linq;
using System.Reflection;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Build(int index)
    {
        if (index == 0)
            Add<MyLoading>("Loading");
        else if (index == 1)
            Menu();
        else
            Gameplay();
    }

    static void Menu()
    {
        var ui = Add<UI_Manager>("UI_Manager");
        ui.audio = ui.gameObject.AddComponent<AudioSource>();
        ui.audioClip = Clips("click");
        ui.Refrence = Objects("Panel", 12);
        ui.Refrence[0].SetActive(true);
        ui.Levels = Objects("Cover", 20, true);
        ui.selection = new[] { New("LevelPage1"), New("LevelPage2", false) };
        ui.RightBtn = Button("RightBtn");
        ui.leftBtn = Button("leftBtn");
        ui.RightBtn.AddComponent<Animator>();
        ui.leftBtn.AddComponent<Animator>();
        ui.RewardCoins = new[] { Add<Text>("Coins"), Add<Text>("ShopCoins") };
        ui.buttons = Objects("InHouseAd", 2);
        ui.tilt_toggle = Button("tilt_toggle");
        ui.buttons_toggle = Button("buttons_toggle");
        ui.tiltBtn = Button("tiltBtn");
        ui.HandleBtn = Button("HandleBtn");
        Fill(ui);

        var store = Add<StoreHandler>("StoreHandler");
        store.CycleRend = new[] { Add<MeshRenderer>("CycleFrame"), Add<MeshRenderer>("CycleWheels") };
        store.Character = Textures("Character", 5);
        store.Cycle = Textures("Cycle", 5);
        store.CharacterPrice = new[] { 0, 500, 1000, 1500, 2000 };
        store.CyclePrice = new[] { 0, 400, 800, 1200, 1600 };
        store.Parent = new[] { New("CharacterParent", false), New("CycleParent", false) };
        store.BuyButton = new[] { Add<Button>("BuyCharacter"), Add<Button>("BuyCycle") };
        store.SelectButton = new[] { Add<Button>("SelectCharacter"), Add<Button>("SelectCycle") };
        store.NotEnough = new[] { New("NotEnoughCharacter", false), New("NotEnoughCycle", false) };
        store.DisplayPrice = new[] { Add<Text>("CharacterPrice"), Add<Text>("CyclePrice") };
        Fill(store, "CombinedObject");

        Add<MyButtonClick>("MyButtonClick");
        foreach (var qudao in new[] { "video", "libao", "moregame", "close", "yinsi", "gonggao", "kefu" })
            Add<MyShow>("MyShow_" + qudao).curqudao = qudao;
        GameObject.Find("MyShow_kefu").AddComponent<Text>();
        Add<RewardNode>("RewardNode");
        Add<MySetEnable>("MySetEnable");
    }

    static void Gameplay()
    {
        var game = Add<GameManager>("GameManager");
        var timer = Add<Timer>("Timer");
        var tutorial = Add<TutorialManager>("TutorialManager");
        var bike = New("rigid_bike");
        bike.tag = "Player";
        bike.AddComponent<bicycle_code>();
        bike.AddComponent<Rigidbody>();
        bike.AddComponent<Collider>();

        var mainCam = New("MainCam");
        mainCam.transform.position = new Vector3(0, 20, -40);
        var follow = mainCam.AddComponent<SmoothFollow>();
        follow.enabled = false;
        follow.hoodCam = bike.transform;
        follow._cameraOffset = new Vector3(0, 3, -8);
        var camPoint = New("CamPoint").transform;
        camPoint.position = follow._cameraOffset;
        mainCam.AddComponent<lerp_cam_main>().target = camPoint;
        var outerCam = Add<Camera>("OuterCam", false);
        var outerFollow = outerCam.gameObject.AddComponent<PlayerFollow>();
        outerFollow.PlayerTransform = bike.transform;
        outerFollow._cameraOffset = new Vector3(-6, -5, 12);

        game.audio = game.gameObject.AddComponent<AudioSource>();
        game.audioClip = Clips("bell", "effect", "coin", "jump", "clock");
        game.Refrence = Objects("Panel", 7);
        game.MainMeunu = Add<InputRig>("MainMeunu").gameObject;
        // One root per level, level 1 first; Next from level n loads the scene NextToLoad[n].
        game.Levels = Enumerable.Range(1, 20).Select(i => New("Level" + i, false)).ToArray();
        for (int i = 0; i < game.Levels.Length; i++)
            game.Levels[i].transform.position = new Vector3(0, 0, 150 + 50 * i);
        game.NextToLoad = Enumerable.Repeat(2, 20).ToArray();
        game.CameraView = new[] { mainCam.AddComponent<Camera>(), outerCam };
        game.CameraButtons = new[] { New("InnerViewBtn", false), New("OuterViewBtn") };
        game.minSpeedForGainScore = 1;
        game.Texts = new[] { Add<Text>("TotalCoins") };
        game.effectsPartical = Objects("Effect", 2);
        game.left_right = Objects("left_right", 4);
        game.stars = Objects("Star", 5);
        game.player = bike;
        game.player_ = bike.transform;
        game.MainCam = mainCam;
        game.slider = Add<Slider>("slider");
        game.slider_ = game.slider.gameObject;
        game.bonus = Objects("Bonus", 2, true);
        game.bonusObjects = Objects("BonusObject", 2, true);
        game.trail = Add<TrailRenderer>("trail").gameObject;
        game.HandleBtn = Button("HandleBtn");
        game.tiltBtn = Button("tiltBtn");
        game.Button = new[] { Button("ResumeBtn"), Button("RestartBtn"), Button("MenuBtn"), Button("NextBtn") };
        Fill(game, "gameplay", "hideText", "skiplevelBtn");

        timer.TotalTime = Enumerable.Range(0, 20).Select(i => 36 + 6 * i).ToArray();
        Fill(timer);
        tutorial.BlackScreen = Objects("BlackScreen", 1);
        tutorial.HandPointer = Objects("HandPointer", 2);
        tutorial.Disbale = new[] { New("Disbale0"), New("Disbale1", false) };
        Fill(tutorial);

        Add<CheckPoint>("CheckPoint").transform.position = new Vector3(0, 0, 60);
        var zone = Add<TrafficController>("TrafficZone");
        zone.cars = Add<TrafficCar>("TrafficCar");
        zone.cars.transform.position = new Vector3(3, 0, 80);
        zone.MaxSpeed = zone.cars.maximumSpeed = 8;
        Add<UpdateScoreBar>("UpdateScoreBar");
    }

    static GameObject New(string name, bool active = true)
    {
        var g = new GameObject(name);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, bool active = true) where T : Component => New(name, active).AddComponent<T>();

    static GameObject Button(string name) => Add<Button>(name).gameObject;

    static GameObject[] Objects(string name, int count, bool active = false) =>
        Enumerable.Range(0, count).Select(i => New(name + i, active)).ToArray();

    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();

    static Texture[] Textures(string name, int count) => Enumerable.Range(0, count).Select(i => new Texture { name = name + i }).ToArray();

    /// <summary>
    /// Fills each empty public field that only needs an object with a blank one named after it:
    /// a component on an active object, a plain object hidden unless it is named here.
    /// </summary>
    static void Fill(Component owner, params string[] shown)
    {
        foreach (var field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(owner) != null)
                continue;
            if (field.FieldType == typeof(GameObject))
                field.SetValue(owner, New(field.Name, shown.Contains(field.Name)));
            else if (field.FieldType == typeof(Transform))
                field.SetValue(owner, New(field.Name).transform);
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(owner, New(field.Name).AddComponent(field.FieldType));
        }
    }
}

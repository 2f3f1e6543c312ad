// The scenes, built in code as Unity would load them: 0 "Menu", 1 and 2 the races (tracks 0..11,
// straight along z, one every 100 units of x), and "Test". Objects are named after the field they
// fill; art is blank placeholders.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Scenes
{
    // The assets that the scenes share, as Unity keeps them across scene loads.
    static Material[] bodies;
    static Sprite[] icons;

    public static void Start()
    {
        bodies = new Material[6];
        for (int i = 0; i < bodies.Length; i++)
            bodies[i] = new Material("CarBody" + i);
        icons = Sprites("playerIcon", 4);
        Engine.AddScene(0, "Menu", Menu);
        Engine.AddScene(1, "Race1", Race);
        Engine.AddScene(2, "Race2", Race);
        Engine.AddScene(3, "Test", Test);
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static T[] Many<T>(string name, int count, GameObject parent) where T : Component
    {
        T[] all = new T[count];
        for (int i = 0; i < count; i++)
            all[i] = Add<T>(name + i, parent);
        return all;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Image[] Stars(string name, GameObject parent)
    {
        Image[] stars = Many<Image>(name, 5, parent);
        foreach (Image star in stars)
            star.color = new Color(0.3f, 0.3f, 0.3f);
        return stars;
    }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
            sprites[i] = new Sprite { name = name + i };
        return sprites;
    }

    static AudioClip Clip(string name)
    {
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    // Car i: model with its upgrade data and body; 4 levels each of acceleration, top speed,
    // handling and nitro.
    static GameObject CarModel(string name, int i)
    {
        GameObject car = Obj(name);
        CarUpgradeData data = car.AddComponent<CarUpgradeData>();
        data.carIndex = i;
        data.AcclerationUpgrades = new float[] { 3000 + 500 * i, 4000 + 500 * i, 5500 + 500 * i, 7000 + 500 * i };
        data.TopSpeedUpgrades = new float[] { 180 + 10 * i, 200 + 10 * i, 220 + 10 * i, 240 + 10 * i };
        data.HandlingUpgrades = new float[] { 0.4f, 0.55f, 0.7f, 0.85f };
        data.NitroUpgrades = new float[] { 10, 13, 16, 20 };
        Add<MeshRenderer>(name + "Body", car).sharedMaterial = bodies[i];
        return car;
    }

    static void Menu()
    {
        GameObject main = Obj("MainScreen"), stages = Obj("StageScreen", null, false);
        MainMenus m = Obj("MainMenus").AddComponent<MainMenus>();
        m.Screens = new[] { main, stages };
        m.GarageDetailsSliders = Many<Image>("GarageDetailsSliders", 4, main);
        m.UpgradeDetailsSliders = Many<Image>("UpgradeDetailsSliders", 4, main);
        m.AcclerationUpgradeButtons = Many<Button>("AcclerationUpgradeButtons", 4, main);
        m.TopSpeedUpgradeButtons = Many<Button>("TopSpeedUpgradeButtons", 4, main);
        m.HandelingUpgradeButtons = Many<Button>("HandelingUpgradeButtons", 4, main);
        m.NitroUpgradeButtons = Many<Button>("NitroUpgradeButtons", 4, main);
        m.LoadingScreens = Add<Image>("LoadingScreens", null).gameObject;
        m.LoadingScreens.SetActive(false);
        m.AvailableCash = Label("AvailableCash", main);
        m.PlayerStars = Label("PlayerStars", main);
        m.popup = Obj("popup", null, false);
        m.popupMessageText = Label("popupMessageText", m.popup);
        m.playerIconImage = Many<Image>("playerIconImage", 2, main);
        m.playerIconSprites = icons;
        m.StagesScrollbar = Add<Scrollbar>("StagesScrollbar", stages);
        m.StagesScrollbar.onValueChanged += value => m.onScrollValueChange();
        m.SeasonText = Label("SeasonText", stages, "Season 1 - Desert");
        m.scrollbarDots = Many<Image>("scrollbarDots", 3, stages);
        m.scrollbarDots[0].color = new Color(0f, 0.5f, 1f);
        m.controlButtons = Many<Image>("controlButtons", 2, main);
        m.controlButtonsSprites = Sprites("controlButton", 4);
        m.SelectBuyButtons = new[] { Add<Button>("BuyButton", main).gameObject, Add<Button>("SelectButton", main).gameObject };
        m.SelectBuyButtons[0].SetActive(false);
        Label("BuyButtonPrice", m.SelectBuyButtons[0]);
        m.upgradeButton = Add<Button>("upgradeButton", main);
        m.playerNameTextInStatus = Label("playerNameTextInStatus", main);
        m.playerStatus = Many<Text>("playerStatus", 7, main);
        m.carPaintColors = new[] { new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.3f, 0.8f), new Color(0.1f, 0.6f, 0.2f),
            new Color(0.9f, 0.8f, 0.1f), new Color(0.1f, 0.1f, 0.1f), new Color(0.9f, 0.9f, 0.9f) };
        m.CarBodyMaterials = bodies;
        m.carModels = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            m.carModels[i] = CarModel("carModels" + i, i);
            m.carModels[i].SetActive(false);
        }
        m.numberOfLevels = 12;
        m.MusicAudioSource = Obj("MusicAudioSource").AddComponent<AudioSource>();
        m.AdsPrefab = Obj("Ads");
        m.AdsPrefab.tag = "Ads";
        Ads ads = m.AdsPrefab.AddComponent<Ads>();
        ads.InterstitialAdID = "interstitial-ad-unit";
        ads.NativeAdUnitID = "native-ad-unit";
        Engine.Prefab(m.AdsPrefab);
        for (int i = 0; i < 12; i++)
        {
            GameObject level = Obj(i.ToString(), stages);
            stageLevelDetails details = level.AddComponent<stageLevelDetails>();
            details.starImages = Stars(i + ".starImages", level);
            details.lockPanel = Add<Image>(i + ".lockPanel", level).gameObject;
            details.lockPanel.SetActive(i > 0);
            level.AddComponent<Button>().interactable = i == 0;
        }
    }

    // The car parts that both kinds of race car have: controller, collider, chassis (child 0),
    // nitro particles (child 1, two particle systems), nitro effect (child 2) and a sound source.
    static GameObject Car(GameObject car, float torque, float maxspeed)
    {
        RCCCarControllerV2 controller = car.AddComponent<RCCCarControllerV2>();
        controller.engineTorque = torque;
        controller.maxspeed = maxspeed;
        car.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 4f);
        if (car.transform.childCount == 0)
            Add<MeshRenderer>("chassis", car).sharedMaterial = new Material("AIBody");
        GameObject particles = Obj("nitroParticles", car);
        Many<ParticleSystem>("nitroParticle", 2, particles);
        Add<ParticleSystem>("nitroEffect", car);
        car.AddComponent<AudioSource>();
        Engine.Prefab(car);
        return car;
    }

    static void Race()
    {
        GamePlayManager g = Obj("GamePlayManager").AddComponent<GamePlayManager>();
        GameObject ui = Obj("Canvas"), over = Obj("gameOverScreen", ui, false);
        g.MainCamera = Obj("MainCamera").AddComponent<Camera>();
        g.MainCamera.gameObject.AddComponent<RCCCamManager>().enabled = false;
        g.MainCamera.gameObject.AddComponent<RCCCarCamera>();
        g.goText = Label("goText", ui, "GO").gameObject;
        g.gameTimeText = Label("gameTimeText", ui);
        g.gamePlayPlayerPositionText = Label("gamePlayPlayerPositionText", ui);
        g.wrongwayObject = Label("wrongwayObject", ui, "WRONG WAY").gameObject;
        g.wrongwayObject.SetActive(false);
        g.pauseScreen = Label("pauseScreen", ui, "PAUSED").gameObject;
        g.pauseScreen.SetActive(false);
        g.loadingScreen = Label("loadingScreen", ui, "LOADING").gameObject;
        g.loadingScreen.SetActive(false);
        g.gameOverScreen = over;
        g.playerIconImage = Add<Image>("playerIconImage", over);
        g.playerNameText = Label("playerNameText", over);
        g.playerTimeText = Label("playerTimeText", over);
        g.playerPositionImage = Add<Image>("playerPositionImage", over);
        g.playerStars = Stars("playerStars", over);
        g.CashAward = Label("CashAward", over);
        g.AIPlayerIconImages = Many<Image>("AIPlayerIconImages", 5, over);
        g.AIPlayerNameTexts = Many<Text>("AIPlayerNameTexts", 5, over);
        g.AIPlayerTimeTexts = Many<Text>("AIPlayerTimeTexts", 5, over);
        g.playerIconSprites = icons;
        g.positionSprites = Sprites("position", 5);
        g.playerNames = new[] { "Ace", "Blaze", "Dune", "Nova", "Rex", "Viper" };
        g.MusicAudioSource = Obj("MusicAudioSource").AddComponent<AudioSource>();

        g.PlayerControlsUI = Obj("PlayerControlsUI", ui);
        RCCMobileButtons buttons = g.PlayerControlsUI.AddComponent<RCCMobileButtons>();
        buttons.gasButton = Add<RCCUIController>("gasButton", g.PlayerControlsUI).gameObject;
        buttons.brakeButton = Add<RCCUIController>("brakeButton", g.PlayerControlsUI).gameObject;
        buttons.leftButton = Add<RCCUIController>("leftButton", g.PlayerControlsUI).gameObject;
        buttons.rightButton = Add<RCCUIController>("rightButton", g.PlayerControlsUI).gameObject;
        buttons.boostButton = Add<RCCUIController>("boostButton", g.PlayerControlsUI).gameObject;
        RCCUIDashboardDisplay dashboard = Add<RCCUIDashboardDisplay>("Dashboard", g.PlayerControlsUI);
        dashboard.KMHLabel = Label("KMHLabel", g.PlayerControlsUI);
        dashboard.nitroBar = Add<Image>("nitroBar", g.PlayerControlsUI);
        MapFollowCamera map = Obj("MinimapCamera").AddComponent<MapFollowCamera>();
        map.thisCamera = map.gameObject.AddComponent<Camera>();

        AudioClip start = Clip("nitroStart"), loop = Clip("nitroLoop"), cylinderCatch = Clip("nitroCatch");
        g.carsPrefabs = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject car = CarModel("PlayerCar" + i, i);
            car.tag = "Player";
            CarUpgradeData data = car.GetComponent<CarUpgradeData>();
            car.AddComponent<RCCCarCameraConfig>();
            playerSetupControlls player = car.AddComponent<playerSetupControlls>();
            g.carsPrefabs[i] = Car(car, data.AcclerationUpgrades[0], data.TopSpeedUpgrades[0]);
            player.Chassis = car.transform.GetChild(0);
            player.NitroParticleTransform = car.transform.GetChild(1);
            player.nitroEffects = new[] { car.transform.GetChild(2).GetComponent<ParticleSystem>() };
            player.NitroWindEffect = Add<MeshRenderer>("windEffect", car);
            player.NitroWindEffect.sharedMaterial = new Material("Wind") { color = new Color(1f, 1f, 1f, 0f) };
            player.extraSoundsAudioSource = car.GetComponent<AudioSource>();
            player.NitroBoostStartSound = start;
            player.NitroBoostLoopSound = loop;
            player.NitroCylenderCatchSound = cylinderCatch;
        }
        g.AICarsPrefabs = new GameObject[3];
        Texture[] positions = new Texture[5];
        for (int i = 0; i < 5; i++)
            positions[i] = new Texture { name = "marker" + (i + 1) };
        for (int i = 0; i < 3; i++)
        {
            GameObject car = Obj("AICar");
            AIControll ai = car.AddComponent<AIControll>();
            g.AICarsPrefabs[i] = Car(car, 3000f + 500f * i, 200f);
            ai.Chassis = car.transform.GetChild(0);
            ai.NitroParticleTransform = car.transform.GetChild(1);
            ai.nitroEffects = new[] { car.transform.GetChild(2).GetComponent<ParticleSystem>() };
            ai.positionMeshRenderer = Add<MeshRenderer>("positionMarker", car);
            ai.positionMeshRenderer.sharedMaterial = new Material("Marker");
            ai.positionSprites = positions;
            ai.extraSoundsAudioSource = car.GetComponent<AudioSource>();
            ai.NitroBoostStartSound = start;
            ai.NitroBoostLoopSound = loop;
            ai.NitroCylenderCatchSound = cylinderCatch;
        }
        // A pickup spans every lane.
        g.nitroPrefab = Obj("NitroPickup");
        g.nitroPrefab.AddComponent<Nitro>();
        BoxCollider pickup = g.nitroPrefab.AddComponent<BoxCollider>();
        pickup.isTrigger = true;
        pickup.size = new Vector3(16f, 2f, 2f);
        Engine.Prefab(g.nitroPrefab);

        // Per track: five start lanes (the last the player's), waypoints every 50 units from the
        // start, brake points, and the finish line at 600.
        g.InitialPositions = new GameObject[12];
        g.WayPoints = new GameObject[12];
        g.BreakPoints = new GameObject[12];
        for (int t = 0; t < 12; t++)
        {
            GameObject track = Obj("Track" + t);
            track.transform.position = new Vector3(100f * t, 0f, 0f);
            g.InitialPositions[t] = Obj("InitialPositions" + t, track);
            for (int i = 0; i < 5; i++)
                Obj("Start" + i, g.InitialPositions[t]).transform.localPosition = new Vector3(3f * i - 6f, 0f, -5f);
            g.WayPoints[t] = Obj("WayPoints" + t, track, false);
            for (int i = 0; i < 12; i++)
            {
                GameObject point = Obj("WayPoint" + i, g.WayPoints[t]);
                point.transform.localPosition = new Vector3(0f, 0f, 50f * i);
                point.AddComponent<Waypoint>();
                Trigger(point);
            }
            g.BreakPoints[t] = Obj("BreakPoints" + t, track, false);
            GameObject finish = Obj("FinishLine" + t, track);
            finish.tag = "FinishLine";
            finish.transform.localPosition = new Vector3(0f, 0f, 600f);
            Trigger(finish);
        }
    }

    static void Trigger(GameObject go)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(20f, 4f, 2f);
    }

    static void Test()
    {
        testScene test = Obj("MainCamera").AddComponent<testScene>();
        test.gameObject.AddComponent<Camera>();
        test.gameObject.AddComponent<RCCCamManager>().enabled = false;
        test.gameObject.AddComponent<RCCCarCamera>();
        test.startPoitions = new[] { Obj("StartPoint0").transform, Obj("StartPoint1").transform };
        test.startPoitions[1].position = new Vector3(4f, 0f, 0f);
        test.cars = new[] { Car(Obj("TestCar0"), 3000f, 200f), Car(Obj("TestCar1"), 3500f, 200f) };
    }
}

using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Builds the scenes Home and Game as the Unity editor would have saved them: the persistent
/// managers first, then every object the scripts look up, buttons wired to their handlers, and
/// UiInOutEffecotor last. Positions of UI elements are screen pixels.
/// </summary>
class Scenes
{
    /// <summary>
    /// Built once by GameHost; every scene load reuses these same prefab objects.
    /// </summary>
    readonly Prefabs prefabs;
    public bool online;

    public Scenes(Prefabs prefabs)
    {
        this.prefabs = prefabs;
    }

    /// <summary>
    /// Returns false for any name other than Home and Game, and nothing is built then.
    /// </summary>
    public bool Build(string name)
    {
        if (name == MyScene.Home.ToString()) Home();
        else if (name == MyScene.Game.ToString()) Game();
        else return false;
        return true;
    }

    /// <summary>
    /// Built at the top of both scenes, so each load gets its own set of managers before any other
    /// object.
    /// </summary>
    void Managers()
    {
        Obj("DataManager", null, typeof(DataManager));
        GameObject sound = Obj("SoundManager", null);
        // planeBg[i] is the engine loop of plane i, in PlaneSpecs order. Loops are named by sound,
        // so two planes with one sound would give two objects of one name.
        SoundInstance[] loops = new SoundInstance[Prefabs.PlaneSpecs.Length];
        for (int i = 0; i < loops.Length; i++)
        {
            string loopName = Prefabs.PlaneSpecs[i].sound;
            AudioSource source = Obj("Loop_" + loopName, sound.transform, typeof(AudioSource)).GetComponent<AudioSource>();
            Set(source, "clip", new AudioClip(loopName + " loop"), "loop", true);
            loops[i] = Add<SoundInstance>(source.gameObject, "myName", loopName, "audioSource", source);
        }
        Add<SoundManager>(sound, "planeBg", loops, "boom", Source(sound, "boom"),
            "star", Source(sound, "star"), "shield", Source(sound, "shield"), "boost", Source(sound, "boost"));
        Obj("InterSceneData", null, typeof(InterSceneData));
        Obj("KeyBackManager", null, typeof(KeyBackManager));
        Add<PrefabConteneur>(Obj("PrefabConteneur", null), "planes", prefabs.planes);
        Obj("Purchaser", null, typeof(Purchaser));
    }

    static AudioSource Source(GameObject parent, string clip)
    {
        // "boom" gives "BoomSound". An empty clip name throws here, as clip[0] does not exist.
        AudioSource source = Obj(char.ToUpper(clip[0]) + clip.Substring(1) + "Sound", parent.transform, typeof(AudioSource)).GetComponent<AudioSource>();
        source.clip = new AudioClip(clip);
        return source;
    }

    static Camera MainCamera(params Type[] more)
    {
        GameObject go = Obj("Main Camera", null, typeof(Camera), typeof(CameraFix));
        foreach (Type t in more) go.AddComponent(t);
        // The tag lets Camera.main find it.
        go.tag = "MainCamera";
        // At z -10 the camera sits in front of sprites at z 0.
        go.transform.position = new Vector3(0, 0, -10);
        // CameraFix runs in the editor too, so the saved scene already holds its size.
        Camera camera = go.GetComponent<Camera>();
        // A 1920-pixel-high screen gives 9.6, that is 100 pixels per world unit.
        camera.orthographicSize = Screen.height * 0.5f / 100;
        return camera;
    }

    static MyPath Path(MyScene realPrevious, MyScene previousToGo) => new MyPath { realPrevious = realPrevious, previousToGo = previousToGo };

    static MoveInOut Slide(GameObject go, MoveInType moveIn, int showLevel, MoveOutType moveOut, int hideLevel) =>
        Add<MoveInOut>(go, "moveInType", moveIn, "showLevel", showLevel, "moveOutType", moveOut, "hideLevel", hideLevel);

    /// <summary>A panel that pops up: a dimmed background and a window, as ShowStore and its kin use.</summary>
    static (Image bg, GameObject panel) Popup(string bgName, string panelName, Transform canvas)
    {
        // Background first, then the window, both at 540, 960, the centre of a 1080 by 1920
        // screen. In Unity UI a later sibling draws on top.
        Image bg = Ui(bgName, canvas, 540, 960, typeof(Image)).GetComponent<Image>();
        bg.color = new Color(0, 0, 0, 0.8f);
        GameObject panel = Ui(panelName, canvas, 540, 960, typeof(Image));
        return (bg, panel);
    }

    void Home()
    {
        Managers();
        MainCamera();
        Transform canvas = Ui("Canvas", null, 0, 0).transform;
        // Looked up by name, and built in both scenes.
        Ui("StorePos", canvas, 540, 960);
        // The plane on the home screen flies by itself.
        Obj("HomePlane", null, typeof(PlayerInfo), typeof(PlayerMovement), typeof(Rigidbody2D), typeof(SpriteRenderer)).GetComponent<PlayerMovement>().moveAuto = true;
        Add<HomeCloudManager>(Obj("HomeClouds", null), "cloudPrefabs", prefabs.clouds);
        Obj("ScreenAwake", null, typeof(PreventScreenSleeping));
        FacebookManager facebook = Obj("Facebook", null, typeof(FacebookManager)).GetComponent<FacebookManager>();
        // Back on Home, with no earlier scene, leads to Quit.
        HandleBackKey backKey = Add<HandleBackKey>(Obj("BackKey", null), "thisScene", MyScene.Home, "paths", new[] { Path(MyScene.None, MyScene.Quit) });
        Add<BannerAddManager>(Obj("Banner", null), "autoStart", true);
        RateUs rateUs = Obj("RateUs", null, typeof(RateUs)).GetComponent<RateUs>();
        GameObject flag = Ui("Flag", canvas, 900, 1700, typeof(Animator));
        Add<SetAnimationSpeed>(flag, "speed", 0.5f);
        GameObject radar = Ui("Radar", canvas, 150, 1700, typeof(Image));
        Add<RotateMe>(radar, "speed", 2f);
        Ui("RadarLabel", radar.transform, 0, -60, typeof(ResetAngle));

        // The selected plane's picture, with its propeller animation.
        ShowPlane[] pictures = new ShowPlane[Prefabs.PlaneSpecs.Length];
        // One picture per plane, in PlaneSpecs order.
        for (int i = 0; i < pictures.Length; i++)
        {
            var spec = Prefabs.PlaneSpecs[i];
            GameObject picture = Ui("PlaneImage_" + spec.small, canvas, 540, 1000, typeof(Image));
            // Pictures start their propellers at once; store products (autoStart false) do not.
            pictures[i] = Add<ShowPlane>(picture, "myName", spec.small, "bgSoundName", spec.sound, "propellerUi", Propellers(picture.transform, true));
        }
        Add<PlaneImageSelector>(Obj("PlaneImageSelector", null), "showPlanes", pictures);

        // The panels that slide in at start and out on Play.
        GameObject top = Ui("TopPanel", canvas, 540, 1800, typeof(Image));
        Slide(top, MoveInType.TOP_IN, 0, MoveOutType.TOP_OUT, 1);
        Text totalStars = Label("TotalStars", top.transform, -300, 0, "0");
        SoundButton(top.transform, 400, 0);
        GameObject getStars = Ui("GetStarsButton", top.transform, -100, 0, typeof(Image), typeof(Button));

        GameObject play = Ui("PlayButton", canvas, 540, 500, typeof(Image), typeof(Button));
        Slide(play, MoveInType.BOTTOM_IN, 1, MoveOutType.BOTTOM_OUT, 0);

        GameObject side = Ui("SidePanel", canvas, 100, 960, typeof(Image));
        Slide(side, MoveInType.LEFT_IN, 2, MoveOutType.LEFT_OUT, 0);
        GameObject storeButton = Ui("StoreButton", side.transform, 0, 300, typeof(Image), typeof(Button));
        // Built with an empty handler because its real one, on CheckIfNoAds, exists only once the
        // button does; it is added two lines down.
        GameObject removeAds = Button("RemoveAdsButton", side.transform, 0, 200, () => { }, typeof(CheckIfNoAds));
        CheckIfNoAds noAds = Set(removeAds.GetComponent<CheckIfNoAds>(), "bg", removeAds.GetComponent<Image>(),
            "txt", Label("RemoveAdsText", removeAds.transform, 0, 0, "NO ADS"));
        removeAds.GetComponent<Button>().onClick.AddListener(noAds.PressButtonRemoveAds);
        // The lambda reads Purchaser.instance at click time rather than when the scene is built.
        Button("RestoreButton", side.transform, 0, 100, () => Purchaser.instance.RestorePurchases());
        Button("ShareAppButton", side.transform, 0, 0, facebook.ShareApp);
        Button("LoginButton", side.transform, 0, -100, facebook.Login);
        GameObject rateButton = Ui("RateButton", side.transform, 0, -200, typeof(Image), typeof(Button));
        // Same handler as the hardware back key.
        Button("BackButton", side.transform, 0, -300, backKey.GoBack);

        // The hangar: one product per plane, browsed left and right.
        ShowStore store = Obj("Store", null, typeof(ShowStore)).GetComponent<ShowStore>();
        (Image storeBg, GameObject storePanel) = Popup("StoreBg", "StorePanel", canvas);
        Set(store, "bg", storeBg, "storePanel", storePanel);
        StoreManager storeManager = Set(storePanel.AddComponent<StoreManager>(),
            "showPos", Ui("ShowPos", storePanel.transform, 0, 0).GetComponent<RectTransform>(),
            "outPos", Ui("OutPos", storePanel.transform, 3000, 0).GetComponent<RectTransform>());
        Label("StoreStars", storePanel.transform, 0, 700, "0");
        Button("StoreLeft", storePanel.transform, -450, 0, storeManager.GoLeft);
        Button("StoreRight", storePanel.transform, 450, 0, storeManager.GoRight);
        Button("StoreClose", storePanel.transform, 450, 800, store.CloseStore);
        MyProduct[] products = new MyProduct[prefabs.planes.Length];
        // Products follow prefabs.planes, so store order matches PlaneSpecs.
        for (int i = 0; i < products.Length; i++) products[i] = Product(prefabs.planes[i], storePanel.transform, storeManager);
        Set(storeManager, "products", products);
        storeButton.GetComponent<Button>().onClick.AddListener(store.ShowTheStore);

        ShowBuy1000Stars buy1000 = Obj("Buy1000", null, typeof(ShowBuy1000Stars)).GetComponent<ShowBuy1000Stars>();
        (Image buyBg, GameObject buyPanel) = Popup("Buy1000Bg", "Buy1000Panel", canvas);
        Set(buy1000, "bg", buyBg, "storePanel", buyPanel);
        Button("Buy1000Stars", buyPanel.transform, 0, 0, () => Purchaser.instance.Buy1000Stars());
        Button("Buy1000Close", buyPanel.transform, 450, 800, buy1000.CloseStore);
        getStars.GetComponent<Button>().onClick.AddListener(buy1000.ShowTheStore);

        RateUsPanel rate = Obj("RatePanelManager", null, typeof(RateUsPanel)).GetComponent<RateUsPanel>();
        (Image rateBg, GameObject ratePanel) = Popup("RateBg", "RatePanel", canvas);
        Set(rate, "bg", rateBg, "storePanel", ratePanel);
        Button("RateNow", ratePanel.transform, -200, 0, rateUs.PressedRateButton);
        Button("RateLater", ratePanel.transform, 200, 0, rate.CloseStore);
        rateButton.GetComponent<Button>().onClick.AddListener(rate.ShowTheStore);

        // GameObject.Find sees only active objects, so StoreStars and its panel must still be
        // active here, and this line must stay after the label is made.
        Add<HomePageManager>(Obj("HomePageManager", null), "totalStars", new[] { totalStars, GameObject.Find("StoreStars").GetComponent<Text>() });
        // Made last, as the scene order requires; Play calls it, so Play's listener is added only
        // now.
        UiInOutEffecotor effector = Obj("UiInOutEffector", null, typeof(UiInOutEffecotor)).GetComponent<UiInOutEffecotor>();
        play.GetComponent<Button>().onClick.AddListener(() => effector.GoToSceneWithAnimation(MyScene.Game.ToString()));
    }

    static void SoundButton(Transform parent, float x, float y)
    {
        GameObject sound = Ui("SoundButton", parent, x, y, typeof(Image), typeof(Button), typeof(SoundOnOff));
        SoundOnOff soundOnOff = Set(sound.GetComponent<SoundOnOff>(), "SoundOnImg", Ui("SoundOn", sound.transform, 0, 0, typeof(Image)),
            "SoundOffImg", Ui("SoundOff", sound.transform, 0, 0, typeof(Image)));
        sound.GetComponent<Button>().onClick.AddListener(soundOnOff.SwitchSound);
    }

    static AnimPropellerUi Propellers(Transform parent, bool autoStart)
    {
        GameObject go = Ui("Propellers", parent, 0, 80);
        GameObject[] frames = new GameObject[3];
        for (int i = 0; i < frames.Length; i++) frames[i] = Ui("Frame" + (i + 1), go.transform, 0, 0, typeof(Image));
        return Add<AnimPropellerUi>(go, "propellers", frames, "speed", 0.05f, "autoStart", autoStart);
    }

    static MyProduct Product(GameObject plane, Transform storePanel, StoreManager storeManager)
    {
        string n = plane.name;
        // Each product starts at the x of OutPos, off screen.
        GameObject product = Ui("Product_" + n, storePanel, 3000, 0, typeof(Image));
        GameObject value = Ui("Value_" + n, product.transform, 0, -300);
        MyProduct myProduct = Add<MyProduct>(product, "animPropeller", new[] { Propellers(product.transform, false) },
            "planePrefab", plane, "rectTrans", product.GetComponent<RectTransform>(),
            "textName", Label("Name_" + n, product.transform, 0, 300, ""),
            "textPrice", Label("Price_" + n, value.transform, 0, 0, ""), "storeManager", storeManager,
            "statLevels", new[] { Bar("SpeedBar_" + n, product.transform, -100), Bar("TurnBar_" + n, product.transform, -150) },
            "valeur", value, "BgWhite", Ui("Selected_" + n, product.transform, 0, 0, typeof(Image)));
        // Set after Add because both buttons call methods of myProduct. The two share one spot, 0
        // by -400.
        Set(myProduct, "btnBuy", Button("Buy_" + n, product.transform, 0, -400, myProduct.BuyMe),
            "dejeAchete", Button("Owned_" + n, product.transform, 0, -400, myProduct.OnlySelectMe));
        return myProduct;
    }

    static StatLevel Bar(string name, Transform parent, float y) => Ui(name, parent, 0, y, typeof(Image), typeof(StatLevel)).GetComponent<StatLevel>();

    void Game()
    {
        Managers();
        // The online flag from GameHost reaches the scene here.
        Obj("IsOnline", null, typeof(IsOnlineGameOrNot)).GetComponent<IsOnlineGameOrNot>().IsOnlineScene = online;
        Obj("InitPlayer", null, typeof(InitPlayer));
        // Only in online games; its Start needs the player InitPlayer made.
        if (online) Obj("NetworkManager", null, typeof(OnlineSession));
        // The camera eases after the plane; at speed 5 it trails a flying plane by about 2 units.
        Set(MainCamera(typeof(CameraFollow)).GetComponent<CameraFollow>(), "speed", 5f);
        Transform canvas = Ui("Canvas", null, 0, 0).transform;
        Ui("StorePos", canvas, 540, 960);
        Obj("SpeedParticle", null, typeof(ParticleSystem));
        TempsDefilement clock = Obj("Clock", null, typeof(TempsDefilement)).GetComponent<TempsDefilement>();
        ButtonSceneManager scenes = Obj("SceneButtons", null, typeof(ButtonSceneManager)).GetComponent<ButtonSceneManager>();
        FacebookManager facebook = Obj("Facebook", null, typeof(FacebookManager)).GetComponent<FacebookManager>();
        BannerAddManager banner = Add<BannerAddManager>(Obj("Banner", null), "autoStart", true);
        // Back in Game returns Home.
        Add<HandleBackKey>(Obj("BackKey", null), "thisScene", MyScene.Game, "paths", new[] { Path(MyScene.Home, MyScene.Home) });

        GameObject top = Ui("TopBar", canvas, 540, 1850);
        Slide(top, MoveInType.TOP_IN, 0, MoveOutType.TOP_OUT, 0);
        Text clockText = Label("TempsHaut", top.transform, 0, 0, "0:00");
        Text starNumber = Label("StarNumber", top.transform, -400, 0, "0");
        GameObject pauseButton = Ui("PauseButton", top.transform, 450, 0, typeof(Image), typeof(Button));

        GameObject joystickBox = Ui("JoystickConteneur", canvas, 0, 0);
        // GameHost's drag command finds this VJHandler and offsets from its position, 540 by 300.
        Ui("Joystick", joystickBox.transform, 540, 300, typeof(Image), typeof(VJHandler), typeof(MyVirtualJoystick));

        GameObject pausePanel = Ui("PausePanel", canvas, 540, 960, typeof(Image));
        Text pauseScore = Label("PauseScore", pausePanel.transform, 0, 200, "");
        Pause pause = Add<Pause>(Obj("Pause", null), "pausePanel", pausePanel, "pauseButton", pauseButton,
            "JoystickConteneur", joystickBox, "ScoreText", pauseScore);
        Button("ResumeButton", pausePanel.transform, 0, 0, pause.EndPause);
        pauseButton.GetComponent<Button>().onClick.AddListener(pause.MakePause);

        // Game-over panels: PlayerMovement finds them by name, hides them, and slides them in at a crash.
        GameObject replay = Button("RePlayButton", canvas, 540, 700, () => { banner.Hide(); scenes.GoToScene(MyScene.Game.ToString()); });
        Slide(replay, MoveInType.BOTTOM_IN, 0, MoveOutType.BOTTOM_OUT, 0);
        Text bigScore = Ui("BigScore", canvas, 540, 1300, typeof(Text)).GetComponent<Text>();
        Slide(bigScore.gameObject, MoveInType.TOP_IN, 0, MoveOutType.TOP_OUT, 0);
        Text bestScore = Ui("BestScore", canvas, 540, 1150, typeof(Text)).GetComponent<Text>();
        Slide(bestScore.gameObject, MoveInType.TOP_IN, 0, MoveOutType.TOP_OUT, 0);
        GameObject bottom = Ui("BottomPanel", canvas, 540, 300, typeof(Image));
        Slide(bottom, MoveInType.BOTTOM_IN, 0, MoveOutType.BOTTOM_OUT, 0);
        Button("HomeButton", bottom.transform, -300, 0, () => scenes.GoToScene(MyScene.Home.ToString()));
        Button("ShareScoreButton", bottom.transform, 0, 0, facebook.ShareBestScore);
        GameObject videoButton = Ui("VideoRewardButton", bottom.transform, 300, 0, typeof(Image), typeof(Button));
        SoundButton(bottom.transform, 0, -150);
        GameObject videoNotAvailable = Ui("VideoNotAvailable", videoButton.transform, 0, 0, typeof(Image));

        FreeStarsRecieved freeStars = Obj("FreeStars", null, typeof(FreeStarsRecieved)).GetComponent<FreeStarsRecieved>();
        (Image freeBg, GameObject freePanel) = Popup("FreeStarsBg", "FreeStarsPanel", canvas);
        Set(freeStars, "bg", freeBg, "storePanel", freePanel);
        Label("FreeStarsText", freePanel.transform, 0, 0, "+5");
        Button("FreeStarsClose", freePanel.transform, 450, 800, freeStars.CloseWindow);
        RewardVideoManager video = Add<RewardVideoManager>(Obj("RewardVideo", null), "freeStarRecieved", freeStars,
            "videoNotAvailable", videoNotAvailable, "buttonVideoReward", videoButton.GetComponent<Button>());
        videoButton.GetComponent<Button>().onClick.AddListener(video.ShowRewardBasedAd);

        Add<ScoreCount>(Obj("Score", null), "BigScore", bigScore, "BestScore", bestScore, "StarNumber", starNumber, "temps", clock);
        Add<AllMissilesManager>(Obj("Missiles", null), "hommingMissilePrefab", prefabs.homingMissile,
            "hommingFastMissilePrefab", prefabs.fastHomingMissile, "simpleMissilePrefab", prefabs.simpleMissile);
        Add<MissileExplosions>(Obj("MissileExplosions", null), "explosionPrefab", prefabs.explosion);
        Add<AllCollectablesManager>(Obj("Collectables", null), "shieldPrefab", prefabs.shield, "boosterPrefab", prefabs.boost,
            "starPrefab", prefabs.star, "starGroups", new GameObject[0]);
        Add<CloudManager>(Obj("Clouds", null), "cloudPrefabs", prefabs.clouds);
        // Made last and not kept, as nothing in this scene calls it directly.
        Obj("UiInOutEffector", null, typeof(UiInOutEffecotor));
    }
}

/// <summary>
/// Stand-in for the network manager of an online game: spawns a second, remote player beside the
/// one InitPlayer made, marks InitPlayer's as the local player, and starts the missiles for it.
/// </summary>
class OnlineSession : MonoBehaviour
{
    /// <summary>
    /// InitPlayer.currentPlayer must be set before this Start runs, or local is null and the next
    /// lines throw.
    /// </summary>
    void Start()
    {
        GameObject local = FindObjectOfType<InitPlayer>().currentPlayer;
        // "jet" resolves only because Prefabs registers the planes by short name.
        GameObject remote = Instantiate(Resources.Load("jet") as GameObject);
        // At 5 units apart, the planes' 1.5-unit colliders start well clear of each other.
        remote.transform.position = local.transform.position + new Vector3(5, 0, 0);
        // Only the plane InitPlayer made is marked local here.
        local.GetComponent<NetworkIdentity>().isLocalPlayer = true;
        FindObjectOfType<AllMissilesManager>().LoadForOnline();
    }
}

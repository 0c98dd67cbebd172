/*
 * Builds the game's levels as object trees in code. Register stores one builder per level name in
 * SceneManager.levels, and a builder runs only when its level is loaded. Intro makes the intro
 * object and LoadAdsApp, whose components fetch the promotion address. GameScene makes the camera,
 * sound, input and ad objects, plus the main, room-choice, three round and loading scenes, and
 * then links them through their fields. Make, MakeScene, Button, Promotion, Toys and Named are the
 * shared helpers, and each builder sets every component field before the engine sends Awake to the
 * new level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AlmeVik;

/// <summary>
/// The host's part in place of the engine's scene files: builds the game's two levels from the game's
/// own classes, with the fields the inspector would set, and registers them by name.
/// </summary>
public static class Levels
{
    /// <summary>
    /// Order matters here. Toys gives box i colour i, and Round reads boxes 0 to 3 as red, blue,
    /// cyan and purple. Each name must also match a Classification_Type member exactly, because
    /// Enum.Parse is called without ignoring case.
    /// </summary>
    static readonly string[] colours = { "RED", "BLUE", "CYAN", "PURPLE" };

    /// <summary>
    /// Only stores builders; nothing is created until Application.LoadLevel asks for a level. The
    /// intro builder captures the promotion address. Assigning by key replaces earlier entries, so
    /// registering again after a reset just overwrites them.
    /// </summary>
    public static void Register(string promotion)
    {
        SceneManager.levels["intro"] = () => Intro(promotion);
        SceneManager.levels["gamescene"] = GameScene;
    }

    static void Intro(string promotion)
    {
        GameObject start = Make("intro", 0, 0, null);
        start.AddComponent<AudioSource>().clip = Named<AudioClip>("intro jingle");
        start.AddComponent<intro>();

        // TestConnect marks this object DontDestroyOnLoad in its Awake, so LoadAdsApp and its
        // three components outlive the intro and stay in gamescene. TestConnect's check and
        // LoadXmlImage's download use the same address.
        GameObject app = Make("LoadAdsApp", 0, 0, null);
        app.AddComponent<TestConnect>().testAddress = promotion;
        app.AddComponent<LoadXmlImage>().xmlAddress = promotion;
        // MyAdsManager creates its banner from bannerID in Awake, so the id must be set here in
        // the builder, which runs before the level is woken.
        app.AddComponent<MyAdsManager>().bannerID = "bottom-banner";
    }

    static void GameScene()
    {
        GameObject camera = Make("Main Camera", 0, 0, null);
        camera.AddComponent<Camera>();
        FullScreen fullScreen = camera.AddComponent<FullScreen>();
        fullScreen.EnableBanner = true;
        Make("Canvas", 0, 0, null).AddComponent<GraphicRaycaster>();
        Make("TouchHandle", 0, 0, null).AddComponent<TouchHandle>().touchArea = 0.1f;

        // Every clip comes from Named and has no audio, only the name that a played sound reports.
        SoundController sound = Make("SoundController", 0, 0, null).AddComponent<SoundController>();
        sound.menuBG = Named<AudioClip>("menu music");
        sound.choosePaulBG = Named<AudioClip>("room choice music");
        sound.gameBG = new[] { Named<AudioClip>("game music 1"), Named<AudioClip>("game music 2") };
        sound.winBG = Named<AudioClip>("win music");
        sound.clickSfx = Named<AudioClip>("click");
        sound.picktrueSfx = Named<AudioClip>("right");
        sound.pickfalseSfx = Named<AudioClip>("wrong");
        sound.successSfx = Named<AudioClip>("success");
        // Music and Effects each get their own AudioSource, so background music and effects play
        // through separate sources.
        GameObject music = Make("Music", 0, 0, null);
        music.AddComponent<AudioSource>();
        music.AddComponent<BackgroundSoundHandle>();
        GameObject effects = Make("Effects", 0, 0, null);
        effects.AddComponent<AudioSource>();
        effects.AddComponent<SoundEffectHandle>();

        GameObject touchSparkle = Make("touch sparkle", 0, -8, null);
        touchSparkle.AddComponent<ParticleSystem>();
        Make("TouchParticle", 0, 0, null).AddComponent<TouchParticle>().particle = touchSparkle;

        // A length of 0.5 makes each in and out animation last 0.5 s before its End event, about
        // 30 frames of 1/60 s at time scale 1. The loading scene's animations take 1 s.
        MainScene main = MakeScene<MainScene>("MainScene", 0.5f);
        RoomOfPaulChooseScene choose = MakeScene<RoomOfPaulChooseScene>("RoomChoice", 0.5f);
        // The rounds are made before the room buttons because each button's next field points at
        // one of them.
        ClassificationScene[] rounds = { Round(1), Round(2), Round(3) };
        LoadingScene loading = MakeScene<LoadingScene>("Loading", 1);
        // The progress bar is a child of the loading scene, placed at y = -4.
        loading.progressbar = Make("progress bar", 0, -4, loading.transform).transform;

        GroupAnimate play = Button<GroupAnimate>("Play", 0, 0, main.transform);
        play.current = main;
        play.next = choose;
        // Button adds the BoxCollider2D before the GroupAnimate, so GetComponent finds that 2 x 1
        // collider. It is the only entry in the main scene's cols.
        main.cols = new Collider2D[] { play.GetComponent<Collider2D>() };
        main.quitPanel = Make("QuitPanel", 0, 0, main.transform);
        // isFirst is true for the main scene's promotion and false for the one under the end menu.
        Promotion("XmlImage", 6, 3, main.transform, true);

        choose.group = new GroupAnimate[3];
        // Room buttons land at x = -5, 0 and 5 on y = -3, and button i leads from choose to round
        // i. next1 chains the rounds in a ring: for i = 2, (2 + 1) % 3 = 0, so round 3 leads back
        // to round 1.
        for (int i = 0; i < 3; i++)
        {
            choose.group[i] = Button<GroupAnimate>("Room" + (i + 1), -5 + 5 * i, -3, choose.transform);
            choose.group[i].current = choose;
            choose.group[i].next = rounds[i];
            rounds[i].next1 = rounds[(i + 1) % 3];
        }
        // Only the third round is given menu1 and menu2 here.
        rounds[2].menu1 = Make("EndMenu1", 0, 0, rounds[2].transform);
        Promotion("XmlImageEnd", 0, 3, rounds[2].menu1.transform, false);
        rounds[2].menu2 = Make("EndMenu2", 0, -1, rounds[2].transform);
        // Both menus are deactivated after the promotion under menu1 is built, so the whole
        // end-menu subtree starts hidden and is not woken with the level.
        rounds[2].menu1.SetActive(false);
        rounds[2].menu2.SetActive(false);

        GameObject dialog = Make("DialogQuit", 0, 0, null);
        fullScreen.DialogQuit = dialog;
        fullScreen.appads = dialog.AddComponent<AppInAppAdsZoneB>();
        AdvertApp advert = Button<AdvertApp>("AdvertApp", 0, 4, dialog.transform);
        advert.gameObject.AddComponent<SpriteRenderer>();
        // howmanyUnit is 2 while three products are added: i = 1, 2 and 3 give ids ending in app1
        // to app3 and sprites named app 1 to app 3.
        advert.howmanyUnit = 2;
        for (int i = 1; i <= 3; i++)
            advert.allProducts.Add(new AdUnit { app_id = "market://details?id=com.example.app" + i, app_image = Named<Sprite>("app " + i) });
        // The dialog is deactivated only after all its children exist. FullScreen keeps it through
        // DialogQuit, and AppInAppAdsZoneB's Update runs only while the dialog is active.
        dialog.SetActive(false);

        // These are two separate TermOfUse popups, each closed on its own through ClosePopup.
        // xmlTems gets no component, only its name.
        Make("TermOfUse1", 0, 0, null).AddComponent<TermOfUse>();
        Make("TermOfUse2", 0, 0, null).AddComponent<TermOfUse>();
        Make("xmlTems", 0, 0, null);
        AdController ads = Make("AdController", 0, 0, null).AddComponent<AdController>();
        ads.urlnavigate = "market://details?id=com.example.sorting";
        ads.leaderBoardID = "best sorters";

        // Made last, so that it starts after every scene has subscribed to it.
        SceneHandle handle = Make("SceneHandle", 0, 0, null).AddComponent<SceneHandle>();
        handle.screenMode = ScreenMode.HORIZONTAL_800_480;
        handle.startscene = main;
    }

    static ClassificationScene Round(int number)
    {
        // The objects are named Round1 to Round3, which are the names a click command can address.
        ClassificationScene round = MakeScene<ClassificationScene>("Round" + number, 0.5f);
        round.current1 = round;
        ItemBox[] boxes = Toys(round.transform);
        round.redBox = boxes[0];
        round.blueBox = boxes[1];
        round.cyanBox = boxes[2];
        round.purpleBox = boxes[3];

        round.clears = new ClearItem[2];
        string[] parts = { "bed", "shelf" };
        // With x = -4 + 8 * i, the bed goes to (-4, 4) and the shelf to (4, 4). Each gets its
        // SpriteRenderer here because ClearItem looks it up in Awake.
        for (int i = 0; i < 2; i++)
        {
            GameObject part = Make(parts[i], -4 + 8 * i, 4, round.transform);
            part.AddComponent<SpriteRenderer>();
            round.clears[i] = part.AddComponent<ClearItem>();
            round.clears[i].messySprite = Named<Sprite>("messy " + parts[i]);
            round.clears[i].clearSprite = Named<Sprite>("tidy " + parts[i]);
        }
        // The socks get no collider, unlike the toys.
        round.notNeed = new[] { Make("socks", -2, 0, round.transform) };
        round.particle = Make("confetti", 0, 0, round.transform);
        // The npc's place in the level is its walk target.
        round.npc = Make("Paul", 0, -1, round.transform).transform;
        // The npc starts at x = -10, left of its target at (0, -1) and at the same height.
        round.npcStartPosition = new Vector3(-10, -1, 0);
        return round;
    }

    /// <summary>Boxes at y = -3 and items at y = 2, in the order of colours, from x = -6 in steps of 4.</summary>
    public static ItemBox[] Toys(Transform scene)
    {
        // For i = 0 to 3, x = -6 + 4 * i gives -6, -2, 2 and 6; for example, i = 2 makes box CYAN
        // at (2, -3) and cyan toy at (2, 2) with type CYAN. A 2 x 2 box and a toy with the default
        // radius of 0.5 sit 5 units apart, so no toy overlaps its box at the start.
        ItemBox[] boxes = new ItemBox[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject box = Make(colours[i], -6 + 4 * i, -3, scene);
            box.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
            boxes[i] = box.AddComponent<ItemBox>();
            GameObject item = Make(colours[i].ToLower() + " toy", -6 + 4 * i, 2, scene);
            item.AddComponent<CircleCollider2D>();
            item.AddComponent<PickableItem>().type = (Classification_Type)Enum.Parse(typeof(Classification_Type), colours[i]);
            // The sparkle is a child of its toy, so destroying the toy removes the sparkle with
            // it.
            Make(colours[i].ToLower() + " sparkle", -6 + 4 * i, 2, item.transform).AddComponent<ParticleSystem>();
        }
        return boxes;
    }

    /// <summary>
    /// Position is set in world coordinates before the parent is assigned. A null parent makes a
    /// root object.
    /// </summary>
    public static GameObject Make(string name, float x, float y, Transform parent)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// Makes an asset object that carries only a name, which is what reports print.
    /// </summary>
    static T Named<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    /// <summary>A scene whose animator has "in" and "out" states of that length, with the events Scene needs.</summary>
    public static T MakeScene<T>(string name, float length) where T : Scene, new()
    {
        // Each state has one event at time 0 and one at its length. With length 0.5,
        // AnimatedInStart goes out on the first animator tick after Play, and AnimatedInEnd once
        // 0.5 s of scaled time have passed. The names given to the scene below are those of these
        // states.
        GameObject g = Make(name, 0, 0, null);
        Animator animator = g.AddComponent<Animator>();
        animator.AddState("in", length, ("AnimatedInStart", 0f), ("AnimatedInEnd", length));
        animator.AddState("out", length, ("AnimatedOutStart", 0f), ("AnimatedOutEnd", length));
        T scene = g.AddComponent<T>();
        scene.animatedInName = "in";
        scene.animatedOutName = "out";
        return scene;
    }

    static T Button<T>(string name, float x, float y, Transform parent) where T : Component, new()
    {
        GameObject g = Make(name, x, y, parent);
        // Every button gets a collider 2 wide and 1 high, centred on the object, added before the
        // component T.
        g.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        return g.AddComponent<T>();
    }

    static void Promotion(string name, float x, float y, Transform parent, bool isFirst)
    {
        GameObject g = Make(name, x, y, parent);
        XmlImage image = g.AddComponent<XmlImage>();
        // The SpriteRenderer that the XmlImage uses is created on the same object.
        image.myXmlImage = g.AddComponent<SpriteRenderer>();
        image.isFirst = isFirst;
    }
}

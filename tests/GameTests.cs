/*
 * Drives the whole game through Host in xUnit facts. Most tests point Console at a per-test
 * writer, set NumController.num to 0 and the network reachability, start the game with a promotion
 * address, then feed text commands: touch, drag, release, wait, key and click. They assert on the
 * printed log and on objects found by name. Said notes the writer's length before an action and
 * returns only the text written after it, so each assertion sees just the output of its own
 * commands. The tests share static engine state, so parallel runs are turned off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AlmeVik;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game started as the example starts it, driven with the example's commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each fact, so each test gets its own writer; Boot points
    /// Console at it so that Said can slice its text by length.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// A file URL in the temp folder that these tests never create, used to start the game with a
    /// promotion that cannot be loaded.
    /// </summary>
    static readonly string missing = new Uri(Path.Combine(Path.GetTempPath(), "no-such-promotion.xml")).AbsoluteUri;
    /// <summary>
    /// From the main menu: a tap at the centre, one second, a tap at (-5, -3), then another second;
    /// the tests expect this to reach Round1 with game music.
    /// </summary>
    static readonly string[] toRound1 = { "touch 0 0", "release", "wait 1", "touch -5 -3", "release", "wait 1" };
    /// <summary>
    /// Drops toy i onto box i for i from 0 to 3, which is 12 commands in all; Skip(3) leaves out
    /// the first drop.
    /// </summary>
    static readonly string[] sortAll = Enumerable.Range(0, 4).SelectMany(i => Drop(i, i)).ToArray();

    /// <summary>
    /// Toys sit in a row at y 2 and boxes at y -3, 4 apart from x -6. For example, Drop(0, 2)
    /// touches (-6, 2), drags to (2, -3) and releases.
    /// </summary>
    static string[] Drop(int toy, int box)
    {
        return new[] { "touch " + (-6 + 4 * toy) + " 2", "drag " + (-6 + 4 * box) + " -3", "release" };
    }

    /// <summary>
    /// NumController.num is static and would carry over from an earlier test, so it is reset before
    /// each start; the third-win test sets it to 2 only after Start. Reachability is set before
    /// Host.Start so that the start sees it.
    /// </summary>
    void Boot(string promotion, NetworkReachability network = NetworkReachability.ReachableViaLocalAreaNetwork)
    {
        Console.SetOut(output);
        NumController.num = 0;
        Application.internetReachability = network;
        Host.Start(promotion);
    }

    /// <summary>Starts the game and plays on to the main menu; returns what it printed.</summary>
    string Start(string promotion = null, NetworkReachability network = NetworkReachability.ReachableViaLocalAreaNetwork)
    {
        // A null promotion means Host.promotion. The wait of 6 seconds goes past the gamescene
        // load, which the intro test sees by about 5.1 seconds.
        return Said(() => { Boot(promotion ?? Host.promotion, network); Play("wait 6"); });
    }

    string Play(params string[] commands)
    {
        return Said(() => { foreach (string command in commands) Host.Run(command); });
    }

    string Said(Action action)
    {
        // Console must already write into output; otherwise nothing lands there and the slice is
        // empty.
        int from = output.GetStringBuilder().Length;
        action();
        return output.ToString().Substring(from);
    }

    static GameObject Find(string name) { return GameObject.Find(name); }

    /// <summary>
    /// Inactive objects are skipped, and the stub counts destroyed ones as inactive, so sorted toys
    /// drop out of the count.
    /// </summary>
    static PickableItem[] Toys(string round) { return Find(round).transform.GetComponentsInChildren<PickableItem>(false); }

    [Fact]
    public void IntroPlaysItsSoundThenLoadsTheGameKeepingLoadAdsApp()
    {
        // The jingle comes between 1.4 and 1.6 seconds after boot, and gamescene loads between 4.9
        // and 5.1 seconds (1.4 + 0.2 + 3.3 + 0.2).
        Boot(Host.promotion);
        Assert.DoesNotContain("intro jingle", Play("wait 1.4"));
        Assert.Contains("sound intro: play intro jingle", Play("wait 0.2"));
        Assert.DoesNotContain("gamescene", Play("wait 3.3"));
        Assert.Contains("load level gamescene", Play("wait 0.2"));
        // The intro is gone after the load, while LoadAdsApp still holds the connection result,
        // the downloaded sprite and the ad manager.
        Assert.Null(Find("intro"));
        GameObject app = Find("LoadAdsApp");
        Assert.True(app.GetComponent<TestConnect>().Connected);
        Assert.NotNull(app.GetComponent<LoadXmlImage>().mySprite);
        Assert.NotNull(app.GetComponent<MyAdsManager>());
    }

    [Fact]
    public void ScenesAnimateInAndOutWithTouchOffMeanwhile()
    {
        Assert.Contains("animate MainScene: in", Start());
        Assert.Equal(800f / 480f, Camera.main.aspect);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Assert.Null(Find("RoomChoice"));
        // A centre tap starts RoomChoice animating in before MainScene animates out; touch stays
        // off until 0.5 seconds later, when MainScene is gone.
        string log = Play("touch 0 0", "release");
        Assert.True(log.IndexOf("animate RoomChoice: in") < log.IndexOf("animate MainScene: out"));
        Assert.False(TouchHandle.instance.isMouseActive);
        Assert.NotNull(Find("MainScene"));
        Play("wait 0.5");
        Assert.True(TouchHandle.instance.isMouseActive);
        Assert.Null(Find("MainScene"));
        Assert.NotNull(Find("RoomChoice"));
    }

    [Fact]
    public void MainMenuQuitPanelTurnsItsButtonsOffUntilResume()
    {
        Assert.Contains("sound Music: play menu music, looping", Start());
        Play("click MainScene QuitPanel");
        Assert.NotNull(Find("QuitPanel"));
        // While the quit panel is open, a tap, the back key and a second of waiting must all fail
        // to start RoomChoice.
        Assert.DoesNotContain("RoomChoice", Play("touch 0 0", "release", "key escape", "wait 1"));
        Assert.NotNull(Find("MainScene"));
        Play("click MainScene Resume");
        Assert.Null(Find("QuitPanel"));
        Assert.Contains("animate RoomChoice: in", Play("touch 0 0", "release"));
    }

    [Fact]
    public void RoomChoicePulsesOneGroupAndOpensTheRoomPressed()
    {
        Start();
        Assert.Contains("sound Music: play room choice music, looping", Play("touch 0 0", "release", "wait 1"));
        // Pulsing shows as a scale above 1, and exactly one of the three room groups may pulse.
        Assert.Single(new[] { "Room1", "Room2", "Room3" }, room => Find(room).transform.localScale.x > 1);
        // Rooms sit at y -3. The one at x 0 opens Round2, while the tests reach Round1 at x -5 and
        // use x 5 for the third-win round.
        Assert.Contains("animate Round2: in", Play("touch 0 -3", "release"));
    }

    [Fact]
    public void RoundSortsEachToyIntoItsBoxAndItsWinLeadsToTheNextRound()
    {
        Start();
        Assert.Contains("sound Music: play game music", Play(toRound1));
        // Before sorting, the bed is messy, the socks are shown, there is no confetti and exactly
        // one toy animates.
        Assert.Equal("messy bed", Find("bed").GetComponent<SpriteRenderer>().sprite.name);
        Assert.NotNull(Find("socks"));
        Assert.Null(Find("confetti"));
        Assert.Single(Toys("Round1"), toy => toy.isAnimating);

        // Holding the red toy for 0.1 seconds shows its sparkle and swells the RED box.
        Play("touch -6 2", "wait 0.1");
        Assert.NotNull(Find("red sparkle"));
        Assert.True(Find("RED").transform.localScale.x > 1);
        // Dropping it on box 0 plays right and removes the toy, and one other toy then animates.
        Assert.Contains("sound Effects: play right", Play("drag -6 -3", "release"));
        Assert.Null(Find("red toy"));
        Assert.Single(Toys("Round1"), toy => toy.isAnimating);

        // Sorts the three remaining toys, then waits a second for the win.
        string log = Play(sortAll.Skip(3).Concat(new[] { "wait 1" }).ToArray());
        Assert.Contains("sound Music: play win music, looping", log);
        Assert.Contains("sound Effects: play success", log);
        Assert.Equal("tidy bed", Find("bed").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Null(Find("socks"));
        Assert.NotNull(Find("confetti"));
        Assert.Equal(0, Find("Paul").transform.position.x);
        // Loading animates in one second after the win with an empty progress bar, and Round2
        // follows 1.1 seconds later.
        Assert.Contains("animate Loading: in", Play("wait 1"));
        Assert.Equal(0, Find("progress bar").transform.localScale.x);
        Assert.Contains("animate Round2: in", Play("wait 1.1"));
    }

    [Fact]
    public void ToyDroppedOnAnotherBoxPlaysWrongAndSlidesHome()
    {
        Start();
        Play(toRound1);
        // Red toy 0 dropped on box 2 at (2, -3), which is the wrong box.
        string log = Play(Drop(0, 2));
        Assert.Contains("sound Effects: play wrong", log);
        Assert.DoesNotContain("play right", log);
        Play("wait 2");
        // Comparing ToString texts rounds to two decimals, so small float drift in the slide home
        // still matches.
        Assert.Equal(new Vector3(-6, 2, 0).ToString(), Find("red toy").transform.position.ToString());
        Assert.Equal(4, Toys("Round1").Length);
        Assert.Single(Toys("Round1"), toy => toy.isAnimating);
    }

    [Fact]
    public void ThirdWinShowsTheEndMenusOnlyWhenConnected()
    {
        foreach (bool connected in new[] { true, false })
        {
            // Runs once with the default promotion and once with the missing one. Setting num to 2
            // after Start makes this round the third win.
            Start(connected ? Host.promotion : missing);
            NumController.num = 2;
            string log = Play(new[] { "touch 0 0", "release", "wait 1", "touch 5 -3", "release", "wait 1" }.Concat(sortAll).Concat(new[] { "wait 2" }).ToArray());
            Assert.Contains("win music", log);
            // The third win never leads to Loading. The banner hide, both end menus and the end
            // image appear only when connected.
            Assert.DoesNotContain("animate Loading", log);
            Assert.Equal(connected, log.Contains("banner bottom-banner hidden"));
            Assert.Equal(connected, Find("EndMenu1") != null && Find("EndMenu2") != null);
            // When not connected, XmlImageEnd is not found and the null-conditional yields null.
            Assert.Equal(connected ? "end.png" : null, Find("XmlImageEnd")?.GetComponent<SpriteRenderer>().sprite.name);
        }
    }

    [Fact]
    public void FirstRoomHintsItsBoxesAndChecksDownToWin()
    {
        Console.SetOut(output);
        Engine.Reset();
        // A bare level is registered under room1 and then loaded by that name. It holds a camera,
        // a touch handler, the Room1 scene with its toys, and a SceneHandle whose start scene is
        // that room.
        SceneManager.levels["room1"] = () =>
        {
            Levels.Make("Main Camera", 0, 0, null).AddComponent<Camera>();
            Levels.Make("TouchHandle", 0, 0, null).AddComponent<TouchHandle>();
            RoomOfPaulRoom1 scene = Levels.MakeScene<RoomOfPaulRoom1>("Room1", 0.5f);
            Levels.Toys(scene.transform);
            Levels.Make("SceneHandle", 0, 0, null).AddComponent<SceneHandle>().startscene = scene;
        };
        Application.LoadLevel("room1");
        Play("wait 1");
        RoomOfPaulRoom1 room = Find("Room1").GetComponent<RoomOfPaulRoom1>();
        PickableItem[] toys = Toys("Room1");
        Assert.Single(toys, toy => toy.isAnimating);
        // The hint stops the toy animation at once, and after 0.1 seconds the CYAN box is swollen.
        room.Hint(Classification_Type.CYAN);
        Assert.DoesNotContain(toys, toy => toy.isAnimating);
        Play("wait 0.1");
        Assert.True(Find("CYAN").transform.localScale.x > 1);
        // Checking every toy but the first gives no win and sets CYAN back to scale 1; checking
        // the first toy then wins.
        Assert.DoesNotContain("win", Said(() => { foreach (PickableItem toy in toys.Skip(1)) room.Checking(toy); }));
        Assert.Equal(1f, Find("CYAN").transform.localScale.x);
        Assert.Contains("win", Said(() => room.Checking(toys[0])));
    }

    [Fact]
    public void LevelProgressOnlyRisesAndScoresGiveStarsAtTheThresholds()
    {
        GameObject holder = new GameObject("levels");
        // The holder starts inactive so that levelNumbs can be set before the component wakes;
        // activating it wakes LevelHandle with 3 levels.
        holder.SetActive(false);
        LevelHandle levels = holder.AddComponent<LevelHandle>();
        levels.levelNumbs = 3;
        holder.SetActive(true);
        // Level 0 starts unlocked at 0, and later levels start at -1.
        Assert.Equal(0, levels.getLevelCompletion(0));
        Assert.Equal(-1, levels.getLevelCompletion(1));
        // Saving 2 and then 1 keeps 2, so progress only rises. Level index 1 is stored under
        // Level2.
        levels.saveLevelCompeletion(1, 2);
        levels.saveLevelCompeletion(1, 1);
        Assert.Equal(2, levels.getLevelCompletion(1));
        Assert.Equal(2, PlayerPrefs.GetInt("Level2"));
        // Scores 99, 100, 150 and 200 give 0 to 3 stars. A later 50 gives 0 stars and leaves the
        // best score at 200.
        Assert.Equal(new[] { 0, 1, 2, 3, 0 }, new[] { 99, 100, 150, 200, 50 }.Select(score => levels.setLevelScore(0, score)));
        Assert.Equal(200, levels.levels[0].userScore);
        // Reset brings levels and the stored user score back to their start values.
        levels.reset();
        Assert.Equal(-1, levels.getLevelCompletion(1));
        Assert.Equal(0, levels.getLevelCompletion(0));
        Assert.Equal(0, PlayerPrefs.GetInt("UserScore1"));
    }

    [Fact]
    public void MusicLoopsOnOneSourceAndEffectsPlayOnceOnAnother()
    {
        Start();
        string log = Said(() => { SoundController.instance.PlayWinBackGround(); SoundController.instance.PlayClickSfx(); });
        Assert.Contains("sound Music: play win music, looping", log);
        Assert.Contains("sound Effects: play click" + Environment.NewLine, log);
        // A muted music source still plays but is marked muted, while a disabled effects source
        // refuses to play.
        BackgroundSoundHandle.instance.setMute(true);
        SoundEffectHandle.instance.setEnable(false);
        log = Said(() => { SoundController.instance.PlayMenuBackGround(); SoundController.instance.PlayClickSfx(); });
        Assert.Contains("sound Music: play menu music, looping, muted", log);
        Assert.Contains("sound Effects: can not play a disabled audio source", log);
    }

    [Fact]
    public void TouchReachesOnlyTheTouchedEntityAndTapsOnlyOverThePressedCollider()
    {
        Start();
        // The pad sits at (5, -2) with a collider and a draggable, away from the menu's centre
        // button.
        GameObject pad = Levels.Make("pad", 5, -2, null);
        pad.AddComponent<BoxCollider2D>();
        pad.AddComponent<AnimatedDraggable>();
        List<string> events = new List<string>();
        TouchHandle.instance.onTouchPress += g => events.Add("press " + g.name);
        TouchHandle.instance.onTouchHolding += (g, where) => events.Add("hold " + g.name);
        TouchHandle.instance.onTouchRelease += g => events.Add("release " + g.name);
        TouchHandle.instance.onTouchExecute += g => events.Add("tap " + g.name);

        // A short drag that stays on the pad ends in a tap, and MainScene stays because the pad
        // took the touch.
        Play("wait 0.1", "touch 5 -2", "drag 5.2 -2", "release", "wait 1");
        Assert.Equal(new[] { "press pad", "hold pad", "release pad", "tap pad" }, events);
        Assert.NotNull(Find("MainScene"));

        events.Clear();
        // Dragging off to (0, 0) before release gives no tap.
        Play("touch 5 -2", "drag 0 0", "release");
        Assert.Equal(new[] { "press pad", "hold pad", "release pad" }, events);

        events.Clear();
        // With one frame between press and release, no hold is reported.
        Play("touch 5 -2");
        Engine.Frame();
        Play("release");
        Assert.Equal(new[] { "press pad", "release pad" }, events);

        events.Clear();
        // With the mouse input off, no handler hears any touch.
        TouchHandle.instance.activeMouse(false);
        Play("touch 5 -2", "release");
        Assert.Empty(events);
    }

    [Fact]
    public void TouchOnEmptySpaceSpawnsTheTouchParticle()
    {
        Start();
        // Only the touch at (5, 4) spawns a sparkle, exactly one clone at that point; the centre
        // tap adds none.
        Play("touch 5 4", "release", "touch 0 0", "release");
        GameObject spawned = Assert.Single(Engine.objects, g => g.name == "touch sparkle(Clone)");
        Assert.Equal(5, spawned.transform.position.x);
        Assert.Equal(4, spawned.transform.position.y);
    }

    [Fact]
    public void BackKeyClosesPopupsInOrderThenTogglesThePausingQuitDialog()
    {
        Assert.Contains("banner bottom-banner shown at Bottom", Start());
        Assert.Equal(GraphicRaycaster.BlockingObjects.All, Find("Canvas").GetComponent<GraphicRaycaster>().blockingObjects);
        // Each back key closes one popup, first TermOfUse2, then TermOfUse1, then xmlTems. The
        // expected mask is true for the popups not yet closed.
        string[] popups = { "TermOfUse2", "TermOfUse1", "xmlTems" };
        for (int closed = 0; closed < popups.Length; closed++)
        {
            Play("key escape");
            Assert.Equal(popups.Select((popup, i) => i > closed), popups.Select(popup => Find(popup) != null));
            Assert.Null(Find("DialogQuit"));
        }
        // The fourth back key hides the banner, opens DialogQuit and pauses audio and time; the
        // fifth undoes all of that.
        Assert.Contains("banner bottom-banner hidden", Play("key escape"));
        Assert.NotNull(Find("DialogQuit"));
        Assert.True(AudioListener.pause);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("banner bottom-banner shown", Play("key escape"));
        Assert.Null(Find("DialogQuit"));
        Assert.False(AudioListener.pause);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void QuitDialogShowsAndChangesAProductThatOpensItsLink()
    {
        Start();
        // Four back keys open the quit dialog. actualProducts is not public, so reflection reads
        // it; it holds two distinct products, one of them shown.
        Play("key escape", "key escape", "key escape", "key escape", "wait 0.1");
        List<AdUnit> chosen = (List<AdUnit>)typeof(AdvertApp).GetField("actualProducts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AdvertApp.instance);
        Assert.Equal(2, chosen.Distinct().Count());
        SpriteRenderer shown = AdvertApp.instance.GetComponent<SpriteRenderer>();
        Assert.Contains(chosen, product => product.app_image == shown.sprite);
        // After clearing the sprite, 3 seconds bring a new product image; a tap at (0, 4) opens
        // that product's link by app_id.
        shown.sprite = null;
        Play("wait 3");
        Assert.NotNull(shown.sprite);
        Assert.Contains("open url " + chosen.First(product => product.app_image == shown.sprite).app_id, Play("touch 0 4", "release"));
    }

    [Fact]
    public void AdvertAppAskedForMoreProductsThanExistLogsError()
    {
        Start();
        // Asking the dialog's AdvertApp for 4 units must print a line that is exactly Error.
        Find("Main Camera").GetComponent<FullScreen>().DialogQuit.transform.GetComponentsInChildren<AdvertApp>(true)[0].howmanyUnit = 4;
        Assert.Contains("Error", Play("key escape", "key escape", "key escape", "key escape").Split(Environment.NewLine));
    }

    [Fact]
    public void PromotionImageShowsTheDownloadedPictureAndOpensItsStorePage()
    {
        Start();
        Assert.Equal("first.png", Find("XmlImage").GetComponent<SpriteRenderer>().sprite.name);
        // The downloaded first.png is shown; gotoLink opens its store page and removes the image,
        // while after a restart DestroyXmlImage removes it without opening a link.
        Assert.Contains("open url market://details?id=com.example.colours", Play("click XmlImage gotoLink"));
        Assert.Null(Find("XmlImage"));

        Start();
        Assert.DoesNotContain("open url", Play("click XmlImage DestroyXmlImage"));
        Assert.Null(Find("XmlImage"));
    }

    [Fact]
    public void PromotionImageHidesWithoutConnectionNetworkOrPicture()
    {
        // The image stays hidden when the promotion file is missing or the network is unreachable.
        Start(missing);
        Assert.Null(Find("XmlImage"));
        Start(null, NetworkReachability.NotReachable);
        Assert.Null(Find("XmlImage"));

        string xml = Path.Combine(Path.GetTempPath(), "promotion-without-pictures.xml");
        // A promotion whose picture file does not exist still counts as connected but shows no
        // image.
        File.WriteAllText(xml, "<apps><app id=\"com.example.colours\" image=\"no-such-picture.png\" /></apps>");
        Start(new Uri(xml).AbsoluteUri);
        Assert.True(Find("LoadAdsApp").GetComponent<TestConnect>().Connected);
        Assert.Null(Find("XmlImage"));
    }

    [Fact]
    public void AdControllerReachesAndroidAndSignsInBeforeTheLeaderboard()
    {
        Start();
        // Android calls show up as reported calls. The score of 120 must come after the sign-in
        // report, and the later 80 leaves 120 as the best.
        string log = Play("click AdController share", "click AdController navigate", "click AdController updateScore 120",
            "click AdController updateScore 80", "click AdController showLeaderBoard");
        Assert.Contains("android com.unity3d.player.UnityPlayer.currentActivity.share()", log);
        Assert.Contains("android com.unity3d.player.UnityPlayer.currentActivity.navigate(market://details?id=com.example.sorting)", log);
        Assert.True(log.IndexOf("signed in") < log.IndexOf("leaderboard best sorters: score 120"));
        Assert.Contains("leaderboards: best sorters best 120", log);
    }
}

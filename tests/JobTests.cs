/*
 * Drives whole player journeys through Play: each test starts a fresh host with its own save
 * folder, types commands such as wait, click, drag and key, then checks scene objects, the saved
 * PlayerData and the printed log. Play.Save writes a change and relaunches, and Relaunch reopens
 * the same folder, which is how persistence is tested. Touch moves one object onto another and
 * runs a 0.02-second frame so their colliders meet.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using Xunit;
using static UnityEngine.Object;

/// <summary>One test for each job of the game, run through the host as a player would.</summary>
public class JobTests
{
    /// <summary>
    /// GameObject.Find by name; the tests read a null result as the object not being on show, as
    /// with SidePanel before it slides in or an unselected plane's image.
    /// </summary>
    static GameObject Go(string name) => GameObject.Find(name);

    [Fact]
    public void HomeOpensWithSavedStarsSelectedPlaneCloudsAndPanels()
    {
        using Play p = new Play();
        // Seeds 42 stars and relaunches through Play.Save, so Home must read the count back from
        // the save file.
        p.Save(d => d.stars = 42);
        // At 1.1 seconds the top panel has reached (540, 1800) while the side panel is not found
        // yet; by 4.1 seconds it stands at (100, 960).
        p.Do("wait 1.1");
        Assert.Equal(new Vector3(540, 1800, 0), Go("TopPanel").transform.position);
        Assert.Null(Go("SidePanel"));
        string shown = p.Do("wait 3", "show");
        Assert.Contains("TotalStars: 42", shown);
        Assert.Contains("PlayButton", shown);
        Assert.Equal(new Vector3(100, 960, 0), Go("SidePanel").transform.position);
        Assert.NotNull(Go("PlaneImage_default"));
        Assert.Null(Go("PlaneImage_jet"));
        Assert.True(SoundManager.instance.planeBg[0].audioSource.isPlaying);
        CloudUnit[] clouds = FindObjectsOfType<CloudUnit>();
        Assert.NotEmpty(clouds);
        // The cloud field spans the camera's view, so every cloud is on screen.
        Assert.All(clouds, c => { Vector3 v = Camera.main.WorldToViewportPoint(c.transform.position); Assert.True(v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1); });
        // The expected orthographic size is 0.005 of the screen height, compared to 4 places: a
        // 1920-pixel-high screen gives 9.6.
        Assert.Equal(Screen.height * 0.005f, Camera.main.orthographicSize, 4);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(0.5f, Go("Flag").GetComponent<Animator>().speed);
        Assert.Single(Go("PlaneImage_default").transform.Find("Propellers").GetComponentsInChildren<UnityEngine.UI.Image>());
        Assert.NotEqual(Vector3.right, Go("Radar").transform.right);
        Assert.Equal(Vector3.right, Go("RadarLabel").transform.right);
        // After Game and an Escape back, each persistent manager exists once, so returning Home
        // makes no second copy.
        p.Do("click PlayButton", "wait 3", "key escape", "wait 1");
        Assert.Equal("Home", EngineHost.ActiveScene);
        Assert.Single(FindObjectsOfType<DataManager>());
        Assert.Single(FindObjectsOfType<SoundManager>());
        Assert.Single(FindObjectsOfType<Purchaser>());
    }

    [Fact]
    public void PlayLoadsGameAndTheJoystickSteersThePlane()
    {
        using Play p = new Play();
        p.Do("wait 4", "click PlayButton", "wait 1");
        Assert.Equal("Home", EngineHost.ActiveScene);
        p.Do("wait 2");
        GameObject player = FindObjectOfType<InitPlayer>().currentPlayer;
        Assert.Equal("default(Clone)", player.name);
        // A 100-pixel drag right sets velocity (10.5, 0) and one down (0, -10.5): the plane flies
        // at 10.5 along the drag direction.
        p.Do("drag 100 0", "wait 0.1");
        Assert.Equal(new Vector2(10.5f, 0), player.GetComponent<Rigidbody2D>().velocity);
        p.Do("drag 0 -100", "wait 1.2");
        Assert.Equal(new Vector2(0, -10.5f), player.GetComponent<Rigidbody2D>().velocity);
        // The camera eases after the plane: it trails it, and keeps it on screen.
        Assert.InRange(player.transform.position.y - Camera.main.transform.position.y, -Camera.main.orthographicSize, -0.5f);
        Assert.Matches("TempsHaut: 0:0[1-9]", p.Do("show"));
        CloudUnit cloud = FindObjectOfType<CloudUnit>();
        // A cloud set just beyond half the render distance to the right must be moved left of the
        // plane within one frame.
        cloud.transform.position = player.transform.position + new Vector3(CloudManager.renderDistance.x / 2 + 1, 0, 0);
        p.Do("wait 0.02");
        Assert.True(cloud.transform.position.x < player.transform.position.x);
    }

    [Fact]
    public void MissilesComeInWavesHomeAndExplodeWhenTheyMeet()
    {
        using Play p = new Play();
        GameObject player = p.StartGame();
        // The first wave is one missile aimed at this player, spawned over half a view height
        // above it.
        Missile first = Assert.Single(Play.Missiles());
        Assert.Same(player, first.target);
        Assert.True(first.transform.position.y > player.transform.position.y + Camera.main.orthographicSize);
        p.Do("wait 0.5");
        Assert.True(first.transform.Find("ArrowImage").gameObject.activeSelf);
        p.Do("wait 8");
        Missile[] both = Play.Missiles();
        Assert.Equal(2, both.Length);
        // Moving one missile onto the other for a frame stops both, plays boom and starts an
        // explosion, sparing the player.
        p.Touch(both[1].gameObject, both[0].gameObject);
        Assert.Empty(Play.Missiles());
        Assert.Contains("sound started: boom", p.All);
        Assert.Contains(FindObjectsOfType<ExplodeManager>(), e => e.GetComponentsInChildren<ParticleSystem>()[0].isPlaying);
        Assert.False(player.GetComponent<PlayerInfo>().gameOver);
        // The next wave flies the first missile again; the countdown of its cut-short flight no longer fades it.
        p.Do("wait 11");
        Assert.True(first.moving);
        Assert.Equal(1, first.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void PickupsAddAStarShieldTheNextHitAndBoostSpeed()
    {
        using Play p = new Play();
        GameObject player = p.StartGame();
        PlayerMovement movement = player.GetComponent<PlayerMovement>();
        p.Do("wait 0.1");
        Star star = FindObjectOfType<Star>();
        Assert.True((star.transform.position - player.transform.position).magnitude > CloudManager.renderDistance.x / 3);
        p.Do("wait 11");
        p.Touch(star.gameObject, player);
        Assert.Contains("StarNumber: 1", p.Do("show"));
        p.Touch(FindObjectOfType<Shield>().gameObject, player);
        Assert.True(movement.isProtected);
        Missile missile = Play.Missiles()[0];
        // Under the shield a missile hit stops the missile, spares the player and uses the shield
        // up.
        p.Touch(missile.gameObject, player);
        Assert.False(missile.moving);
        Assert.False(player.GetComponent<PlayerInfo>().gameOver);
        Assert.False(movement.isProtected);
        p.Touch(FindObjectOfType<Speed>().gameObject, player);
        // The speed pickup makes the speed 10.5 × 1.5 = 15.75, and it is back to 10.5 after 7.1
        // seconds.
        Assert.Equal(10.5f * 1.5f, player.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
        p.Do("wait 7.1");
        Assert.Equal(10.5f, player.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
    }

    [Fact]
    public void ACrashShowsTheScoreAndSavesBestScoreAndStarsOnce()
    {
        using Play p = new Play();
        GameObject player = p.StartGame();
        p.Do("wait 1");
        // One star is taken before the crash; the score checks below count it as 10 points on top
        // of the elapsed seconds.
        p.Touch(FindObjectOfType<Star>().gameObject, player);
        p.Crash(player);
        // The timer is read just after the crash and the score 2 seconds later, so it must stop at
        // the crash: 14 seconds gives 24.
        int seconds = FindObjectOfType<TempsDefilement>().time;
        string shown = p.Do("wait 2", "show");
        Assert.True(player.GetComponent<PlayerInfo>().gameOver);
        Assert.Equal("PlayerExplosion", player.transform.Find("PlayerExplosion").GetComponent<Animator>().currentState);
        Assert.Contains("BigScore: " + (seconds + 10), shown);
        Assert.Contains("BestScore: BEST " + (seconds + 10), shown);
        Assert.Contains("buttons: RePlayButton, HomeButton, ShareScoreButton", shown);
        Assert.Contains("banner shown", p.All);
        // After the relaunch the saved stars must be 1, not 2, so the one star reached the save
        // only once.
        p.Relaunch();
        Assert.Equal(seconds + 10, p.Data.bestScore);
        Assert.Equal(1, p.Data.stars);
    }

    [Fact]
    public void PauseFreezesTheGameShowsTheScoreAndResumeUndoesIt()
    {
        using Play p = new Play();
        GameObject player = p.StartGame();
        p.Do("wait 1");
        p.Touch(FindObjectOfType<Star>().gameObject, player);
        // Pausing shows the same score, elapsed seconds plus 10 for the star, and pauses the plane
        // loop.
        string paused = p.Do("click PauseButton", "show");
        Vector3 at = player.transform.position;
        Assert.Contains("PauseScore: SCORE " + (FindObjectOfType<TempsDefilement>().time + 10), paused);
        Assert.Contains("sound paused: plane loop", paused);
        Assert.Contains("cannot drag", p.Do("wait 1", "drag 100 0"));
        Assert.Equal(at, player.transform.position);
        Assert.Contains("sound resumed: plane loop", p.Do("click ResumeButton", "click PauseButton", "click ResumeButton"));
        Assert.Equal(1, Time.timeScale);
        p.Crash(player);
        Assert.Equal(1, p.Data.stars);
    }

    [Fact]
    public void SoundButtonMutesAndRestoresAndIsSaved()
    {
        using Play p = new Play();
        // Muting stops the plane loop, sets listener volume 0 and shows the off icon; after
        // relaunch the saved flag keeps both.
        string off = p.Do("wait 4", "click SoundButton");
        Assert.Contains("sound stopped: plane loop", off);
        Assert.Equal(0, AudioListener.volume);
        Assert.NotNull(Go("SoundOff"));
        p.Relaunch();
        p.Do("wait 4");
        Assert.False(p.Data.soundOn);
        Assert.Equal(0, AudioListener.volume);
        Assert.Null(Go("SoundOn"));
        Assert.Contains("sound started: plane loop", p.Do("click SoundButton"));
        Assert.Equal(1, AudioListener.volume);
        Assert.NotNull(Go("SoundOn"));
    }

    [Fact]
    public void HangarBrowsesBuysAndSelectsPlanes()
    {
        using Play p = new Play();
        // 400 stars let the jet be bought, leaving 100, but not the heavy plane.
        p.Save(d => d.stars = 400);
        string shown = p.Do("wait 4", "click StoreButton", "wait 2.5", "show");
        Assert.Contains("Name_default: Sparrow", shown);
        Assert.Contains("Owned_default", shown);
        Assert.Equal(0.75f, Go("SpeedBar_default").transform.localScale.x, 3);
        Assert.Equal(Vector3.one, Go("StorePanel").transform.localScale);
        // StoreLeft from default shows heavy and two StoreRight clicks from heavy reach jet, so
        // the order is heavy, default, jet.
        shown = p.Do("click StoreLeft", "wait 1.5", "show");
        Assert.Contains("Name_heavy: Thunder", shown);
        // A buy the stars cannot cover leaves them at 400 and opens the Buy1000Stars offer
        // instead.
        p.Do("click Buy_heavy", "wait 1.5");
        Assert.Equal(400, p.Data.stars);
        Assert.Contains("Buy1000Stars", p.Do("show"));
        shown = p.Do("click Buy1000Close", "wait 1", "click StoreRight", "click StoreRight", "wait 1.5", "show");
        Assert.Contains("Name_jet: Swift Jet", shown);
        // Buying jet takes 300 stars, selects it, switches to the jet's sound and makes Game spawn
        // its clone.
        Assert.Contains("sound started: jet loop", p.Do("click Buy_jet", "wait 1.5"));
        Assert.Equal(100, p.Data.stars);
        Assert.Equal("jet", p.Data.plane);
        Assert.NotNull(Go("PlaneImage_jet"));
        Assert.Contains("TotalStars: 100", p.Do("show"));
        Assert.Equal("jet(Clone)", p.StartGame().name);
        p.Relaunch();
        // After a relaunch jet is still owned; picking the owned default in the store selects it
        // again and closes the store.
        Assert.Contains("jet", p.Data.planesAchetes);
        p.Do("wait 4", "click StoreButton", "wait 2", "click StoreLeft", "wait 1", "click Owned_default", "wait 1");
        Assert.Equal("default", p.Data.plane);
        Assert.NotNull(Go("PlaneImage_default"));
        Assert.Null(Go("StoreBg"));
    }

    [Fact]
    public void PurchasesAnswerUnpaidUnlessApprovedAndRestoreIsNotNeeded()
    {
        using Play p = new Play();
        // Purchasing reports a successful setup at launch, yet each buy answers unpaid and changes
        // nothing until ApproveNextPurchase lets one through.
        Assert.Contains("OnInitialized: PASS", p.All);
        Assert.Contains("unpaid", p.Do("wait 4", "click GetStarsButton", "wait 1.5", "click Buy1000Stars", "click RemoveAdsButton"));
        Assert.Equal(0, p.Data.stars);
        Assert.False(p.Data.zeroPub);
        // One approval covers one buy: the 1000-star pack here, then remove-ads after a second
        // approval.
        UnityPurchasing.ApproveNextPurchase();
        Assert.Contains("TotalStars: 1000", p.Do("click Buy1000Stars", "show"));
        UnityPurchasing.ApproveNextPurchase();
        p.Do("wait 1", "click RemoveAdsButton");
        Assert.Equal(0.5f, Go("RemoveAdsText").GetComponent<UnityEngine.UI.Text>().color.a);
        Assert.Contains("cannot click RemoveAdsButton", p.Do("click RemoveAdsButton"));
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", p.Do("click RestoreButton"));
        // The log length marks where the relaunch's output starts, so only the new launch is
        // checked for a banner load.
        int before = p.All.Length;
        p.Relaunch();
        Assert.DoesNotContain("banner loaded", p.All.Substring(before));
        Assert.True(p.Data.zeroPub);
        Assert.Equal(1000, p.Data.stars);
    }

    [Fact]
    public void BannerAndRewardVideo()
    {
        using Play p = new Play();
        GameObject player = p.StartGame();
        InterSceneData.instance.nextVideoTime = 0;
        p.Crash(player);
        // The reward adds 5 stars and shows +5; closing its panel removes FreeStarsBg.
        Assert.Contains("reward video shown", p.Do("wait 2", "click VideoRewardButton"));
        Assert.Equal(5, p.Data.stars);
        Assert.Contains("FreeStarsText: +5", p.Do("wait 1.5", "show"));
        p.Do("click FreeStarsClose", "wait 1");
        Assert.Null(Go("FreeStarsBg"));
        Assert.Contains("banner hidden", p.Do("click RePlayButton", "wait 1"));
        // The next video loads in the new scene and unlocks that scene's button.
        Assert.False(EngineHost.SceneObjects.Single(o => o != null && o.name == "VideoNotAvailable").activeSelf);
        // Over the whole run a banner loads and shows only once.
        Assert.Equal(1, p.Count("banner loaded"));
        Assert.Equal(1, p.Count("banner shown"));
    }

    [Fact]
    public void FacebookSharesTheBestScoreAndTheAppAndLogsIn()
    {
        using Play p = new Play();
        GameObject player = p.StartGame();
        p.Crash(player);
        // The shared score text holds "| ", the saved best score and "!".
        Assert.Contains("| " + p.Data.bestScore + "!", p.Do("wait 2", "click ShareScoreButton"));
        string home = p.Do("click HomeButton", "wait 4", "click ShareAppButton", "click LoginButton");
        Assert.Contains("shared link: ", home);
        Assert.Contains("logged in", home);
    }

    [Fact]
    public void RateUsOpensTheStorePageOrCloses()
    {
        using Play p = new Play();
        Assert.Contains("open url: market://details", p.Do("wait 4", "click RateButton", "wait 1.5", "click RateNow"));
        // RateLater closes the dialog, so RateNow no longer takes clicks and RateBg is gone.
        Assert.Contains("cannot click RateNow", p.Do("click RateLater", "wait 1", "click RateNow"));
        Assert.Null(Go("RateBg"));
    }

    [Fact]
    public void BackKeyGoesHomeFromGameAndQuitsFromHome()
    {
        using Play p = new Play();
        p.StartGame();
        Assert.Contains("scene loaded: Home", p.Do("key escape"));
        Assert.False(p.Host.Quit);
        Assert.Contains("quit", p.Do("wait 1", "key escape"));
        Assert.True(p.Host.Quit);
    }

    [Fact]
    public void SaveLoadsOnTheNextStartAndAFreshStartGetsDefaults()
    {
        using Play p = new Play();
        // A fresh save owns and selects only default, holds 0 stars and draws the ad target from 3
        // to 6.
        Assert.Equal("default", p.Data.plane);
        Assert.Equal(new[] { "default" }, p.Data.planesAchetes);
        Assert.Equal(0, p.Data.stars);
        Assert.InRange(p.Data.nextRandomAdShow, 3, 6);
        // SetScore(30) then SetScore(12) keeps 30 as best and 12 as last score, read back from
        // disk after Save's relaunch.
        p.Save(d => { d.stars = 7; d.SetScore(30); d.SetScore(12); d.planesAchetes.Add("jet"); });
        Assert.Equal(7, p.Data.stars);
        Assert.Equal(12, p.Data.score);
        Assert.Equal(30, p.Data.bestScore);
        Assert.Equal(new[] { "default", "jet" }, p.Data.planesAchetes);
        // lastTimeOpened is private, so reflection moves it back: 2.5 days leave ready_to_rate
        // false after AddDay, 3 days set it.
        var opened = typeof(PlayerData).GetField("lastTimeOpened", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        opened.SetValue(p.Data, DateTime.Now.AddDays(-2.5));
        p.Data.AddDay();
        Assert.False(p.Data.ready_to_rate);
        opened.SetValue(p.Data, DateTime.Now.AddDays(-3));
        p.Data.AddDay();
        Assert.True(p.Data.ready_to_rate);
    }

    [Fact]
    public void OnlineMissilesTargetTheLocalPlayer()
    {
        using Play p = new Play(online: true);
        GameObject local = p.StartGame();
        // Online mode runs two players; the missile and AllMissilesManager's private player field
        // must both refer to the local one.
        Assert.Equal(2, FindObjectsOfType<PlayerInfo>().Length);
        Assert.True(local.GetComponent<NetworkIdentity>().isLocalPlayer);
        Assert.Same(local, Assert.Single(Play.Missiles()).target);
        var target = typeof(AllMissilesManager).GetField("player", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Assert.Same(local.GetComponent<PlayerInfo>(), target.GetValue(FindObjectOfType<AllMissilesManager>()));
    }

    [Fact]
    public void UtilitiesTextFilesColoursDeepChildPoolAndSide()
    {
        using Play p = new Play();
        TextFileUtility.SaveTextData("hello", "levels", "one.txt", false);
        Assert.Equal("hello", TextFileUtility.LoadTextData("levels", "one.txt", false));
        Assert.True(File.Exists(Path.Combine(p.Dir, "StreamingAssets", "levels", "one.txt")));
        // A resource registered as levels/two is found by levels/two.json, so the extension is
        // dropped for the lookup.
        EngineHost.RegisterResource("levels/two", new TextAsset("{}"));
        Assert.Equal("{}", TextFileUtility.LoadResourceTextfile("levels/two.json"));
        Color c = UsefulStuff.GetColorFromHex("FF000080");
        Assert.Equal((1f, 0f, 0f), (c.r, c.g, c.b));
        Assert.Equal(128 / 255f, c.a, 4);
        Assert.Equal("Buy_jet", Go("Canvas").transform.FindDeepChild("Buy_jet").name);
        GameObject rock = null;
        EngineHost.BuildAssets(() => rock = new GameObject("Rock", typeof(PoolUnit)));
        rock.GetComponent<PoolUnit>().myName = "rock";
        PoolSystem pool = new GameObject("Pool").AddComponent<PoolSystem>();
        pool.prefabs = new[] { rock };
        // While the first copy is busy a second request makes a new one; once freed, the first is
        // handed back, and an unknown name gives null.
        GameObject first = pool.GetGameObject("rock");
        Assert.NotSame(first, pool.GetGameObject("rock"));
        first.GetComponent<PoolUnit>().free = true;
        Assert.Null(pool.GetGameObject("tree"));
        Assert.Same(first, pool.GetGameObject("rock"));
        Assert.Equal(1, LeftRightTest.AngleDir(Vector2.up, Vector2.right));
        Assert.Equal(-1, LeftRightTest.AngleDir(Vector2.up, -Vector2.right));
    }
}

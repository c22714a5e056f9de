/*
 * Checks edge rules through the same Play host: boost and shield limits, missile lifetime, the
 * interstitial counter, sound after a crash, back-key paths and failing inputs. Slow flows are
 * skipped by calling component methods or setting save fields directly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static UnityEngine.Object;

/// <summary>The rules the jobs rest on, where a fault could hide behind a job that still runs.</summary>
public class RuleTests
{
    [Fact]
    public void ABoostDoesNotStackAndAShieldTakesOneHitOnly()
    {
        using Play p = new Play();
        GameObject player = p.StartGame();
        PlayerMovement movement = player.GetComponent<PlayerMovement>();
        // A second SetFaster 4 seconds into the first boost does not extend it: 7.1 seconds after
        // the first it is over.
        movement.SetFaster();
        p.Do("wait 4");
        movement.SetFaster();
        p.Do("wait 3.1");
        Assert.False(movement.goesFaster);
        // The shield absorbs the first missile only; the second ends the game.
        movement.SetProtected(true);
        p.Do("wait 1");
        Missile[] missiles = Play.Missiles();
        p.Touch(missiles[0].gameObject, player);
        Assert.False(player.GetComponent<PlayerInfo>().gameOver);
        p.Touch(missiles[1].gameObject, player);
        Assert.True(player.GetComponent<PlayerInfo>().gameOver);
    }

    [Fact]
    public void AMissileFadesAndStopsAfterItsTimeToLive()
    {
        using Play p = new Play();
        p.StartGame();
        Missile first = Play.Missiles()[0];
        // The first missile still flies at 18.5 seconds, fades by 21 and by 22.3 has stopped with
        // its sprite hidden.
        p.Do("wait 18.5");
        Assert.True(first.moving);
        p.Do("wait 2.5");
        Assert.True(first.GetComponent<SpriteRenderer>().color.a < 1);
        p.Do("wait 1.3");
        Assert.False(first.moving);
        Assert.False(first.GetComponent<SpriteRenderer>().enabled);
        // The next wave flies it again, and it frees itself once more after its time to live.
        p.Do("wait 2");
        Assert.True(first.moving);
        p.Do("wait 22.5");
        Assert.False(first.moving);
    }

    /// <summary>
    /// Crashes, opens the game-over panel, replays and steers the new player down as StartGame
    /// does, returning that player.
    /// </summary>
    static GameObject CrashAndReplay(Play p, GameObject player)
    {
        p.Crash(player);
        p.Do("wait 2", "click RePlayButton", "wait 0.1", "drag 0 -100");
        return FindObjectOfType<InitPlayer>().currentPlayer;
    }

    [Fact]
    public void InterstitialComesWhenTheCounterIsReachedAndNeverWithoutAds()
    {
        using Play p = new Play();
        // With target 2, the first replay counts 1 with no ad; the second shows the interstitial,
        // resets to 0 and draws a target from 3 to 8.
        p.Save(d => d.nextRandomAdShow = 2);
        GameObject player = CrashAndReplay(p, p.StartGame());
        Assert.Equal(1, p.Data.countForAdShow);
        Assert.DoesNotContain("interstitial ad shown", p.All);
        player = CrashAndReplay(p, player);
        Assert.Contains("interstitial ad shown", p.All);
        Assert.Equal(0, p.Data.countForAdShow);
        Assert.InRange(p.Data.nextRandomAdShow, 3, 8);
        // With zeroPub and target 1 a crash shows no ad and counts nothing; only the two earlier
        // game-overs showed a banner.
        p.Data.zeroPub = true;
        p.Data.nextRandomAdShow = 1;
        p.Crash(player);
        Assert.Equal(0, p.Data.countForAdShow);
        Assert.Equal(1, p.Count("interstitial ad shown"));
        Assert.Equal(2, p.Count("banner shown"));
    }

    [Fact]
    public void SoundSwitchedBackOnAfterACrashChangesOnlyTheIcons()
    {
        using Play p = new Play();
        GameObject player = p.StartGame();
        p.Crash(player);
        // After a crash, sound off then on flips the saved flag and icon but leaves the loop
        // stopped and volume 0.
        p.Do("wait 2", "click SoundButton");
        Assert.False(p.Data.soundOn);
        string on = p.Do("click SoundButton");
        Assert.True(p.Data.soundOn);
        Assert.NotNull(GameObject.Find("SoundOn"));
        Assert.DoesNotContain("sound started", on);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void BackKeyTakesThePathOfThePreviousScene()
    {
        using Play p = new Play();
        Assert.Equal(MyScene.Home, KeyBackManager.instance.previousScene);
        KeyBackManager.instance.previousScene = MyScene.Game;
        // GoBack must take the path whose realPrevious matches the previous scene, Game, and load
        // Game rather than quit.
        HandleBackKey key = Build.Add<HandleBackKey>(new GameObject("StoreBackKey"), "thisScene", MyScene.Home, "paths", new[]
        {
            new MyPath { realPrevious = MyScene.None, previousToGo = MyScene.Quit },
            new MyPath { realPrevious = MyScene.Game, previousToGo = MyScene.Game },
        });
        p.Do("wait 0.02");
        key.GoBack();
        Assert.Contains("scene loaded: Game", p.Do("wait 0.02"));
        Assert.False(p.Host.Quit);
    }

    [Fact]
    public void MissingTextFilesAndBadColoursFail()
    {
        using Play p = new Play();
        // A missing file throws an IOException, a missing resource a NullReferenceException, and a
        // bad colour string gives all-zero channels, not an exception.
        Assert.ThrowsAny<IOException>(() => TextFileUtility.LoadTextData("levels", "none.txt", false));
        Assert.Throws<NullReferenceException>(() => TextFileUtility.LoadResourceTextfile("none.json"));
        Color c = UsefulStuff.GetColorFromHex("not a colour");
        Assert.Equal((0f, 0f, 0f, 0f), (c.r, c.g, c.b, c.a));
    }
}

/*
 * Drives the example host through xUnit, one scenario per test: each test loads a scene with
 * Host.Load, types commands with Host.Run, and checks the scripts' fields, PlayerPrefs,
 * Time.timeScale and the lines the stubs print. xUnit makes a new instance for each test, so each
 * test gets its own StringWriter. Load returns everything printed so far, and Do returns only the
 * new part. A number plays that many seconds as 0.1 s frames, "hit TAG" delivers a trigger to the
 * bike, and any other word is sent to the scene's first object.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// One class, so the tests, which share PlayerPrefs, timeScale and the scene, never run in parallel.
public class GameTests
{
    const string UnityAd = "ad: Unity Ads video", AdMobAd = "ad: AdMob interstitial";
    readonly StringWriter printed = new StringWriter();

    static GameManager Bike => Object.FindObjectOfType<GameManager>();
    static GameManagerScriptForSniper Sniper => Object.FindObjectOfType<GameManagerScriptForSniper>();

    /// <summary>Sets the level and ulevels, loads the scene as the example does; returns all the test printed so far.</summary>
    string Load(string scene, int level, int ulevels = 0)
    {
        // Redirecting on every load keeps each test's output in its own writer, since Console is
        // process-wide.
        Console.SetOut(printed);
        // A previous test may leave timeScale at 0 after a pause or failure, and Time.Advance
        // would then add no game time.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("ulevels", ulevels);
        Host.Load(scene);
        return printed.ToString();
    }

    /// <summary>Runs the commands as typed into the example; returns what they printed.</summary>
    string Do(params string[] commands)
    {
        var before = printed.ToString().Length;
        foreach (var command in commands) Host.Run(command);
        return printed.ToString().Substring(before);
    }

    [Fact]
    public void MainMenuStartsAndItsButtonsWork()
    {
        // Both start off their expected values, so the asserts below show that the menu's startup
        // sets them.
        Time.timeScale = 0;
        Screen.sleepTimeout = 0;
        Assert.Contains("ad: AdMob banner shown", Load("MainManu", 0));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal("sound: Click\nopen URL: https://store.example/apps/stunt-bike-title\n" +
            "sound: Click\nopen URL: https://store.example/developer/studio-one\n", Do("Rate", "MoreGame"));
        // OnPlay requests LevelSelection, for which Run prints its notice and returns false; Do
        // ignores that result.
        Assert.StartsWith(AdMobAd + "\nsound: Click\nLevelSelection", Do("OnPlay"));
    }

    [Fact]
    public void BikeLevelStartsAtItsSpawnPointWithItsRingsAndTime()
    {
        Load("Environment", 3);
        Assert.Equal(Bike.SpawnPoints[3].transform.position, Bike.Bike.transform.position);
        Assert.Equal(Bike.SpawnPoints[3].transform.rotation, Bike.Bike.transform.rotation);
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 15).Where(i => Bike.Levels[i].activeSelf));
        // Level 3 shows 12 rings, 0 coins and 120 seconds; the ring and coin texts end in two
        // spaces.
        Assert.Equal(("12  ", "0  ", "120"), (Bike.scoretext.text, Bike.cointext.text, Bike.timetext.text));
    }

    [Fact]
    public void CountdownStartsAfterTwoSecondsAndTimesOutIntoTheFailedPanel()
    {
        Load("Environment", 1);
        // 1.9 is rounded to 19 frames of 0.1 s, so the countdown's first tick is expected between
        // 1.9 and 2.1 s of game time.
        Do("1.9");
        Assert.Equal(100, GameManager.time);
        Do("0.2");
        Assert.Equal(99, GameManager.time);
        // That makes 100.9 s in all; the time-out is expected after this and by 101.1 s.
        Do("98.8");
        Assert.False(Bike.failedpanel.activeSelf);
        // Once the level has failed, timeScale is 0, so the extra second adds no game time and
        // runs no further scheduled call.
        Assert.Equal(AdMobAd + "\n", Do("0.2", "1")); // one ad, not one a frame
        Assert.Equal("0", Bike.timetext.text);
        Assert.True(Bike.failedpanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LastRingCompletesTheLevelAndFreezesTheBikeTwoSecondsLater()
    {
        Load("Environment", 0);
        // hit Ring creates an object tagged Ring and passes its Collider to CollectingRings'
        // OnTriggerEnter; the next assert expects that object to be destroyed.
        Assert.Equal("sound: coin\n", Do("hit Ring"));
        Assert.DoesNotContain(GameObject.scene, o => o.CompareTag("Ring"));
        // Level 0 starts at 5 rings, and each ring takes one off counter and adds 2 coins, so five
        // rings give 0 and 10.
        Assert.Equal((4, 2), (Bike.counter, Bike.totalcoins));
        Assert.DoesNotContain("ad:", Do("hit Ring", "hit Ring", "hit Ring"));
        Assert.Contains(UnityAd, Do("hit Ring"));
        Assert.Equal((0, 10, 1), (Bike.counter, Bike.totalcoins, PlayerPrefs.GetInt("ulevels")));
        Assert.True(Bike.completepanel.activeSelf);
        // The freeze is expected about two seconds after the last ring: not by 1.9 s, but by 2.1
        // s.
        Do("1.9");
        Assert.False(Bike.Bike.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, Time.timeScale);
        Do("0.2");
        Assert.True(Bike.Bike.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WaterFailsTheLevelAndAnotherTagDoesNothing()
    {
        Load("Environment", 0);
        Assert.Equal("", Do("hit Tree"));
        Assert.Equal((5, 0, 1f), (Bike.counter, Bike.totalcoins, Time.timeScale));
        Assert.False(Bike.failedpanel.activeSelf);
        Do("hit Water");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Bike.failedpanel.activeSelf);
    }

    [Fact]
    public void BikePauseStopsTheCountdownUntilResume()
    {
        Load("Environment", 0);
        // 2.1 s lets exactly one countdown tick run, so time is 99 when the pause starts.
        Do("2.1");
        Assert.Equal(AdMobAd + "\n", Do("OnPause"));
        Assert.True(Bike.pausepanel.activeSelf);
        // With timeScale 0, Time.Advance adds no game time, so these 50 frames leave the countdown
        // at 99.
        Do("5");
        Assert.Equal((99, 0f), (GameManager.time, Time.timeScale));
        Do("OnResume", "1");
        Assert.Equal((98, 1f), (GameManager.time, Time.timeScale));
        Assert.False(Bike.pausepanel.activeSelf);
    }

    [Fact]
    public void BikeLevelButtonsReloadTheLevelGoOnOrGoHome()
    {
        Load("Environment", 4);
        Assert.Equal("open URL: https://store.example/apps/stunt-bike-title\n" +
            "open URL: https://store.example/developer/studio-one\n", Do("RateUs", "MoreGames"));
        // Keeps the old scene's panel, because Restart reloads the scene and Bike then finds the
        // new GameManager with fresh panels.
        var loading = Bike.loading;
        Do("hit Ring", "Restart");
        Assert.True(loading.activeSelf);
        Assert.Equal((4, 14, 0), (PlayerPrefs.GetInt("level"), Bike.counter, Bike.totalcoins));
        loading = Bike.loading;
        Do("NextLevel");
        Assert.True(loading.activeSelf);
        Assert.Equal((5, 15), (PlayerPrefs.GetInt("level"), Bike.counter));
        Assert.True(Bike.Levels[5].activeSelf);
        loading = Bike.loading;
        Do("OnHome");
        Assert.True(loading.activeSelf);
        Assert.NotNull(Object.FindObjectOfType<ManuManager>());
    }

    [Fact]
    public void SniperLevelStartsAtItsSpawnPointWithItsCheckPoints()
    {
        Assert.Equal("ad: AdMob banner hidden\nad: AdMob banner hidden\n", Load("Loading", 12));
        Assert.Equal((12, 4), (Sniper.Check, Sniper.CheckPoint));
        Assert.Equal(Sniper.SpwanPlayer[12].transform.position, Sniper.Player.transform.position);
        Assert.Equal(Sniper.SpwanPlayer[12].transform.rotation, Sniper.Player.transform.rotation);
        Assert.Equal(new[] { 12 }, Enumerable.Range(0, 15).Where(i => Sniper.Levels[i].activeSelf));
    }

    [Fact]
    public void SniperPauseAndResume()
    {
        Load("Loading", 0);
        Assert.Equal(1, Sniper.CheckPoint);
        Do("Pause");
        Assert.True(Sniper.PauseDail.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Do("Resume");
        Assert.False(Sniper.PauseDail.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SniperButtonsRestartGoOnAndOpenTheStore()
    {
        Load("Loading", 3, 5);
        Assert.Equal("open URL: https://store.example/apps/shooter-title\n" +
            "open URL: https://store.example/developer/studio-two\n", Do("Rate", "MoreGames"));
        var sniper = Sniper;
        Assert.StartsWith(AdMobAd, Do("OnRestart"));
        // OnRestart reloads the scene, so Sniper now finds a different manager instance.
        Assert.NotSame(sniper, Sniper);
        Assert.Equal(3, Sniper.Check);
        Assert.StartsWith(AdMobAd, Do("OnNext"));
        // A replay of level 3 with 5 unlocked still raises ulevels.
        Assert.Equal((4, 6, 4), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("ulevels"), Sniper.Check));
    }

    [Fact]
    public void ReplayedLowerBikeLevelUnlocksNothing()
    {
        Load("Environment", 2, 5);
        // Setting counter to 1 makes the next ring the last one, skipping the level's other rings.
        Bike.counter = 1;
        Do("hit Ring");
        Assert.True(Bike.completepanel.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("ulevels"));
    }

    [Theory]
    [InlineData(0, UnityAd, AdMobAd)]
    [InlineData(1, AdMobAd, UnityAd)]
    public void BikeAdGoesByLevelParity(int level, string ad, string otherAd)
    {
        Load("Environment", level);
        Bike.counter = 1;
        var completion = Do("hit Ring");
        Load("Environment", level);
        // time is static on GameManager, so it survives into the freshly loaded scene's script.
        GameManager.time = 0;
        // "0" plays no frames, but Run follows every command with a zero-length frame, whose
        // Update sees time 0.
        var timeOut = Do("0");
        Load("Environment", level);
        // Even levels expect Unity Ads and odd levels AdMob, alike for completion, time-out and
        // going home.
        foreach (var printedAd in new[] { completion, timeOut, Do("OnHome") })
        {
            Assert.Contains(ad, printedAd);
            Assert.DoesNotContain(otherAd, printedAd);
        }
    }

    [Theory]
    [InlineData(12, "ad: Chartboost interstitial at Default\n")]
    [InlineData(11, UnityAd + "\n")]
    public void SniperHomeAdGoesByLevelParity(int level, string ad)
    {
        Load("Loading", level);
        Assert.StartsWith(ad, Do("Home"));
        Assert.NotNull(Object.FindObjectOfType<ManuManager>());
    }
}

/*
 * Plays the game's scenes end to end through Host's taps, presses, swipes and timed runs, then
 * reads the results back from named scene objects, stored Data values and captured console output.
 * The constructor points PlayerPrefs at a new temporary file and redirects Console into log, so
 * that analytics and ad lines can be asserted. The helpers build on each other: LevelMap starts
 * the game and waits out the splash, Race then opens a node's level and waits out the countdown,
 * and DriveToFinish holds Forward long enough to cross the finish. The last tests check stored
 * value types, key names and the clock format directly.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/DESIGN.md through the scenes of example/, then the rules they rest on.
/// Each test starts from empty storage in a file of its own.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Receives everything written to Console, including the "[Analytics]" and "[Ads]" lines that
    /// the tests search for.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // A fresh GUID gives each test its own file, so a file saved by one test can't leak values
        // into another. DeleteAll then starts from an empty store even if the path happened to
        // exist.
        PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "kart-test-" + Guid.NewGuid() + ".json");
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
    }

    static string Text(string name) { return Host.Find(name).GetComponent<Text>().text; }

    /// <summary>
    /// Stars are 1-based and sit after the node's first two children, so Star("Node (1)", 3) reads
    /// child 4.
    /// </summary>
    static string Star(string node, int star) { return Host.Find(node).transform.GetChild(1 + star).GetComponent<Image>().sprite.name; }

    static Transform Kart { get { return Host.Find("Kart").transform; } }

    static void LevelMap()
    {
        Scenes.Start();
        // The splash test shows the slider full at 1 second and Level Select loaded by 2.1
        // seconds, so this wait ends on the map.
        Host.Run(2.1f);
    }

    static void Race(string node = "Node (1)")
    {
        LevelMap();
        Host.Tap(node);
        Host.Tap("Play");
        // The countdown shows "3" right after Play and "GO!" 3 seconds later, so 3.1 seconds
        // leaves the race running.
        Host.Run(3.1f);
    }

    static void DriveToFinish()
    {
        Host.Press("Forward");
        // Three seconds of Forward is enough to reach the finish. The results tests depend on
        // this, and DriveToFinish adds no wait of its own after the release.
        Host.Run(3f);
        Host.Release("Forward");
    }

    [Fact]
    public void SplashShowsTheStudioFillsTheSliderThenLoadsTheLevelMap()
    {
        Scenes.Start();
        Host.Run(1f);
        Assert.Contains("Logo: sprite Developer Logo", Host.Show());
        Assert.Contains("background RGBA(0.100, 0.100, 0.100, 1.000)", Host.Show());
        // xUnit's precision overload rounds both values to 2 decimals, so any value from 0.995
        // upward counts as full.
        Assert.Equal(1f, Host.Find("Loading Bar").GetComponent<Slider>().value, 2);
        Host.Run(1.1f);
        Assert.StartsWith("Scene: Level Select", Host.Show());
    }

    [Fact]
    public void LevelMapShowsStoredLocksWithLevelOneAlwaysOpen()
    {
        // Level 1 is stored as locked yet still shows Normal. Level 3 is never written, so a
        // missing lock key reads as locked.
        Data.SetLevelLock("Level 1", true);
        Data.SetLevelLock("Level 2", false);
        LevelMap();
        Assert.Equal("Normal", Host.Find("Node (1)").GetComponentInChildren<Renderer>().material.name);
        Assert.Equal("Normal", Host.Find("Node (2)").GetComponentInChildren<Renderer>().material.name);
        Assert.Equal("Lock", Host.Find("Node (3)").GetComponentInChildren<Renderer>().material.name);
    }

    [Fact]
    public void StarsShowStoredCoinsAgainstTheLevelsTotal()
    {
        // Three stored coins fill all of Level 1's stars, because its total is 3 (the console test
        // shows "Coins 3/3"). Two coins on Level 2 fill star 1 but not star 2.
        Data.levelCoins.SetInt("Level 1", 3);
        Data.levelCoins.SetInt("Level 2", 2);
        LevelMap();
        Assert.Equal("Star Full", Star("Node (1)", 3));
        Assert.Equal("Star Full", Star("Node (2)", 1));
        Assert.Equal("Star Empty", Star("Node (2)", 2));
        Assert.Equal("Star Empty", Star("Node (3)", 1));
    }

    [Fact]
    public void MapCameraGlidesToTheLastUnlockedNodeThenPans()
    {
        Data.SetLevelLock("Level 2", false);
        LevelMap();
        Host.Run(1f);
        // With Level 2 the last unlocked, the camera has settled at (10, 10, 0) after one second.
        // A swipe rightwards from x 320 to x 960 then moves the camera towards lower x.
        Assert.Equal(new Vector3(10f, 10f, 0f), Host.Find("Main Camera").transform.position);
        Host.Swipe(new Vector2(320f, 360f), new Vector2(960f, 360f));
        Assert.True(Host.Find("Main Camera").transform.position.x < 9.5f);
    }

    [Fact]
    public void InfoPanelOpensOnTapHidingTheMenuAndClosesBack()
    {
        LevelMap();
        Host.Tap("Node (1)");
        Assert.Equal("Level 1", Text("Level Title"));
        Assert.Equal("LEVEL NOT CLEARED", Text("Status"));
        Assert.Null(Host.Find("Settings"));
        Host.Tap("Close");
        Assert.Null(Host.Find("Level Info"));
        Assert.NotNull(Host.Find("Settings"));
    }

    [Fact]
    public void InfoPanelStatusShowsLockBeforeClearedAndNothingOnceCleared()
    {
        // Level 2 is cleared but was never unlocked, and its status shows the lock. Level 1 is
        // cleared and is always open, so its status is empty.
        Data.SetLevelComplete("Level 1", true);
        Data.SetLevelComplete("Level 2", true);
        LevelMap();
        Host.Tap("Node (2)");
        Assert.Equal("LEVEL LOCK", Text("Status"));
        Host.Tap("Node (1)");
        Assert.Equal(string.Empty, Text("Status"));
    }

    [Fact]
    public void PlayLoadsAnOpenLevelAndNothingForALockedOne()
    {
        LevelMap();
        // Node 2 is locked by default, so Play leaves the map in place.
        Host.Tap("Node (2)");
        Host.Tap("Play");
        Assert.StartsWith("Scene: Level Select", Host.Show());
        Host.Tap("Node (1)");
        Host.Tap("Play");
        Assert.StartsWith("Scene: Level 1", Host.Show());
    }

    [Fact]
    public void PowerUpShowsARewardedAdIsStoredShownInTheRaceAndClearedAfter()
    {
        LevelMap();
        Host.Tap("Node (1)");
        // A single tap logs the power-up, shows a rewarded ad, stores the shield and removes its
        // button.
        Host.Tap("Shield");
        Assert.Contains("[Analytics] POWER UP - Shield", log.ToString());
        Assert.Contains("[Ads] showing rewardedVideo", log.ToString());
        Assert.True(Data.GetPowerupShield());
        Assert.Null(Host.Find("Shield"));
        Host.Tap("Play");
        Host.Frame();
        Assert.Equal("Shield Icon", Host.Find("Item").GetComponent<Image>().sprite.name);
        Host.Run(3f);
        // After the countdown, finishing the race consumes the stored shield.
        DriveToFinish();
        Assert.False(Data.GetPowerupShield());
    }

    [Fact]
    public void SettingsAcceptStoresAndCancelStoresNothing()
    {
        LevelMap();
        Host.Tap("Settings");
        Host.Set("Sensitivity X", "50");
        Host.Set("Sensitivity Y", "30");
        Host.Set("Touch Controls", "on");
        // A frame passes before the value label next to the slider is read.
        Host.Frame();
        Assert.Equal("50", Text("Sensitivity X Value"));
        Host.Tap("Accept");
        Assert.Null(Host.Find("Settings Menu"));
        Host.Tap("Settings");
        Host.Set("Sensitivity X", "70");
        // Cancel throws away the 70, so the values accepted earlier stay stored.
        Host.Tap("Cancel");
        Assert.Equal(50f, Data.GetControlSensitivityX());
        Assert.Equal(30f, Data.GetControlSensitivityY());
        Assert.True(Data.GetGameplayTouchControl());
    }

    [Fact]
    public void DeveloperPortalOpensAfterTapsAndLogsInOnlyTheAccount()
    {
        LevelMap();
        Host.Tap("Settings");
        for (int i = 0; i < 4; i++)
            Host.Tap("Developer");
        // Each of the first four taps only raises the counter shown on the button. The fifth tap
        // opens the portal.
        Assert.Equal("4", Text("Developer"));
        Host.Tap("Developer");
        Host.Set("User", Scenes.DevelopmentUser);
        Host.Set("Password", "wrong");
        Host.Tap("Login");
        // The right password with an empty user fails as well, so login needs both fields to
        // match.
        Host.Set("User", string.Empty);
        Host.Set("Password", Scenes.DevelopmentPassword);
        Host.Tap("Login");
        Assert.False(Data.developmentAccountLogIn.GetBool());
        Assert.NotNull(Host.Find("Login"));
        Host.Set("User", Scenes.DevelopmentUser);
        Host.Tap("Login");
        Assert.Equal(Scenes.DevelopmentUser, Text("Developer User"));
        Assert.NotNull(Host.Find("Open Console"));
        Host.Tap("Logout");
        Assert.False(Data.developmentAccountLogIn.GetBool());
        Assert.NotNull(Host.Find("Login"));
        Host.Tap("Close Portal");
        Assert.Null(Host.Find("Developer Portal"));
    }

    [Fact]
    public void DeveloperPortalTapCountStartsAgainAfterAPause()
    {
        LevelMap();
        Host.Tap("Settings");
        Host.Tap("Developer");
        Host.Tap("Developer");
        // After a pause of 1.1 seconds, two taps no longer count towards opening the portal.
        Host.Run(1.1f);
        Assert.Equal("0", Text("Developer"));
    }

    [Fact]
    public void DeveloperConsoleShowsTheRaceLogAcrossScenesAndItsButtonsWork()
    {
        LevelMap();
        Host.Tap("Settings");
        for (int i = 0; i < 5; i++)
            Host.Tap("Developer");
        Host.Set("User", Scenes.DevelopmentUser);
        Host.Set("Password", Scenes.DevelopmentPassword);
        Host.Tap("Login");
        Host.Tap("Open Console");
        // Clearing first leaves only the race's lines for the assertion below.
        Host.Tap("Clear");
        Assert.Equal(Scenes.DevelopmentUser, Text("Console Title"));
        Host.Tap("Close Portal");
        Host.Tap("Accept");
        Host.Tap("Node (1)");
        Host.Tap("Play");
        Host.Run(3.1f);
        // A second copy, as a scene holding one would bring, goes and leaves the first working.
        UnityEngine.Object.Instantiate(Host.Find("Developer Console"));
        DriveToFinish();
        // The race writes three lines: the level played, the level it unlocked, and the coins
        // taken out of the level's total.
        Assert.Equal("Level Played: Level 1\nLevel unlocked: Level 2\nCoins 3/3\n", Text("Console"));
        Host.Tap("Red");
        Assert.Equal(new Color(0.5f, 0f, 0f), Host.Find("Console Panel").GetComponent<Image>().color);
        // Collapsing removes the text object and shrinks the panel to a strip whose anchorMin is
        // (0.1, 0.95).
        Host.Tap("Collapse");
        Assert.Null(Host.Find("Console"));
        Assert.Equal(new Vector2(0.1f, 0.95f), Host.Find("Console Panel").GetComponent<RectTransform>().anchorMin);
        Host.Tap("Expand");
        Host.Tap("Clear");
        Assert.Equal(string.Empty, Text("Console"));
        // Logging out from the console also removes the console and clears the stored login.
        Host.Tap("Console Logout");
        Assert.Null(Host.Find("Developer Console"));
        Assert.False(Data.developmentAccountLogIn.GetBool());
    }

    [Fact]
    public void RaceCountsDownThenShowsRankAndTime()
    {
        LevelMap();
        Host.Tap("Node (1)");
        Host.Tap("Play");
        Host.Frame();
        Assert.Equal("3", Text("Count Down"));
        Host.Run(3f);
        Assert.Equal("GO!", Text("Count Down"));
        Host.Run(1.1f);
        Assert.Null(Host.Find("Count Down"));
        Assert.Matches("^#[123]$", Text("Rank"));
        // The clock shows whole seconds, so about 1.1 seconds after GO reads 00:01.
        Assert.Equal("Time 00:01", Text("Time"));
    }

    [Fact]
    public void KartDrivesWithTheButtonsAndWithTheTouchAxisOnceSet()
    {
        Race();
        Host.Press("Forward");
        Host.Run(0.5f);
        Host.Release("Forward");
        // Half a second with Forward held puts the kart between 4 and 6 along z.
        Assert.InRange(Kart.position.z, 4f, 6f);
        Host.Tap("Pause");
        Host.Tap("Settings");
        Host.Set("Touch Controls", "on");
        Host.Tap("Accept");
        Host.Tap("Resume");
        // With touch controls on, the Forward button is gone, and the touch axis dragged by (0,
        // 36) drives instead.
        Assert.Null(Host.Find("Forward"));
        Host.Press("Touch Axis");
        Host.Drag("Touch Axis", 0f, 36f);
        Host.Run(0.5f);
        Assert.InRange(Kart.position.z, 6f, 9f);
    }

    [Fact]
    public void PauseFreezesTheRaceAndItsButtonsWork()
    {
        Race();
        // Forward is never released here, so the kart moves again only because Resume lets time
        // run.
        Host.Press("Forward");
        Host.Tap("Pause");
        Vector3 paused = Kart.position;
        Host.Run(1f);
        Assert.Equal(paused, Kart.position);
        Host.Tap("Settings");
        Assert.NotNull(Host.Find("Settings Menu"));
        Host.Tap("Cancel");
        Host.Tap("Resume");
        Assert.True(Kart.position.z > paused.z);
        Host.Tap("Pause");
        Host.Tap("Restart");
        Host.Frame();
        // One frame after Restart, the kart is back at z 0 and the countdown is showing again.
        Assert.Equal(0f, Kart.position.z);
        Assert.Equal("3", Text("Count Down"));
        Host.Tap("Pause");
        Host.Tap("Menu");
        Assert.StartsWith("Scene: Level Select", Host.Show());
        // Confirms that leaving a paused race through Menu leaves Time.timeScale at 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void FirstPlaceShowsResultsStoresProgressAndNextRaceReopensTheInfoPanel()
    {
        Race();
        DriveToFinish();
        Assert.Equal("#1", Text("Place"));
        // No best time was stored before, so the first finish becomes the best.
        Assert.Equal("Your time - 00:02", Text("Your Time"));
        Assert.Equal("Your best - 00:02", Text("Best Time"));
        Assert.Equal("Next Race", Text("Next Race"));
        Assert.NotNull(Host.Find("Level Complete"));
        Assert.True(Data.GetLevelComplete("Level 1"));
        Assert.False(Data.GetLevelLock("Level 2"));
        Assert.Equal(3, Data.levelCoins.GetInt("Level 1"));
        Host.Tap("Next Race");
        // Next Race shows a video ad. On the map, the info panel then opens on the next level and
        // the stored info flag is cleared.
        Assert.Contains("[Ads] showing video", log.ToString());
        Host.Frame();
        Assert.Equal("Level 2", Text("Level Title"));
        Assert.False(Data.levelSelectInfoActive.GetBool());
    }

    [Fact]
    public void RetryLogsAnalyticsShowsAnAdAndReloadsTheLevel()
    {
        Race();
        DriveToFinish();
        Host.Tap("Retry");
        Assert.Contains("[Analytics] Level 1 Replay", log.ToString());
        Host.Frame();
        Assert.StartsWith("Scene: Level 1", Host.Show());
        Assert.Equal("3", Text("Count Down"));
    }

    [Fact]
    public void LaterPlaceCompletesTheLevelButUnlocksAndStoresNothing()
    {
        Race();
        // Waiting 3 more seconds before driving lets both rivals finish first, which places the
        // kart #3.
        Host.Run(3f);
        DriveToFinish();
        Assert.Equal("#3", Text("Place"));
        Assert.Equal("Menu", Text("Next Race"));
        Assert.Null(Host.Find("Level Complete"));
        Assert.True(Data.GetLevelComplete("Level 1"));
        // Even in third place the level counts as completed, but Level 2 stays locked and no coins
        // are stored.
        Assert.True(Data.GetLevelLock("Level 2"));
        Assert.Equal(0, Data.levelCoins.GetInt("Level 1"));
    }

    [Fact]
    public void BestTimeIsStoredOnlyWhenFaster()
    {
        Race();
        DriveToFinish();
        float best = Data.GetBestCircuitTime("Level 1");
        Host.Tap("Retry");
        Host.Run(3.1f);
        DriveToFinish();
        // The same drive gives the same time again, so the best time is unchanged and its text
        // stays white.
        Assert.Equal(best, Data.GetBestCircuitTime("Level 1"));
        Assert.Equal(Color.white, Host.Find("Best Time").GetComponent<Text>().color);
        // Storing a slower best lets the next identical run beat it, which writes best back and
        // colours the text.
        Data.SetBestCircuitTime("Level 1", best + 1f);
        Host.Tap("Retry");
        Host.Run(3.1f);
        DriveToFinish();
        Assert.Equal(best, Data.GetBestCircuitTime("Level 1"));
        Assert.NotEqual(Color.white, Host.Find("Best Time").GetComponent<Text>().color);
    }

    [Fact]
    public void WinningTheLastLevelUnlocksItselfAndReopensIt()
    {
        Data.SetLevelLock("Level 3", false);
        Race("Node (3)");
        DriveToFinish();
        // No level follows Level 3, so the next info panel points back at Level 3 and it stays
        // unlocked.
        Assert.Equal("Level 3", Data.levelSelectInfoName.GetString());
        Assert.False(Data.GetLevelLock("Level 3"));
    }

    [Fact]
    public void CoinsAreTakenDuringTheRace()
    {
        Race();
        Assert.Equal(3, Host.Find("Coins").GetComponent<CoinsManager>().Coins);
        Host.Press("Forward");
        Host.Run(1f);
        Assert.Null(Host.Find("Coin 1"));
        Assert.NotNull(Host.Find("Coin 3"));
        // After one second of driving, the first coin is gone, the third is still there and the
        // kart holds 2.
        Assert.Equal(2, Host.Find("Kart").GetComponent<KartPlayer>().coins);
    }

    [Fact]
    public void KartLeavingTheWorldIsCarriedBackToItsNode()
    {
        Race();
        Host.Press("Left");
        Host.Run(1f);
        Host.Release("Left");
        Host.Press("Forward");
        Host.Run(1.5f);
        Host.Release("Forward");
        // Turning left for 1 second and then driving 1.5 seconds takes the kart out of the world.
        // It stays kinematic while it is being carried back, and after 3 seconds it is free again
        // at its node (0, 0.5, 10).
        Assert.True(Kart.GetComponent<Rigidbody>().isKinematic);
        Host.Run(3f);
        Assert.False(Kart.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(new Vector3(0f, 0.5f, 10f), Kart.position);
    }

    [Fact]
    public void ProgressAndSettingsLastFromOneStartToTheNext()
    {
        Commands.Run(new StringReader("wait 2.5\ntap Settings\nset Sensitivity X 42\ntap Accept\ntap Node (1)\ntap Play\nwait 3.1\npress Forward\nwait 3\nquit\n"), new StringWriter());
        // Setting the path to itself drops the cached store, so the second run reads only what the
        // first run saved, as a new start would.
        PlayerPrefs.Path = PlayerPrefs.Path;
        StringWriter screen = new StringWriter();
        Commands.Run(new StringReader("wait 2.5\ntap Close\ntap Settings\nscreen\n"), screen);
        Assert.Contains("Sensitivity X: slider 42", screen.ToString());
        Assert.Contains("Star 3: sprite Star Full", screen.ToString());
        // The second run could read the values back only because the first one wrote this file.
        File.Delete(PlayerPrefs.Path);
    }

    [Fact]
    public void StoredValuesKeepToTheirType()
    {
        DataProperty number = new DataProperty("number", PropertyType.Int, 5);
        // Neither a bool nor a string is written to an Int property, so nothing is stored and
        // Exists stays false.
        number.SetBool(true);
        number.SetString("x");
        Assert.False(number.Exists);
        // Reading a float from an Int property gives -1, and reading a string gives an empty
        // string.
        Assert.Equal(-1f, number.GetFloat());
        Assert.Equal(string.Empty, number.GetString());
        number.SetDefaultInt();
        Assert.Equal(5, number.GetInt());
        DataPrefixProperty flags = new DataPrefixProperty("flag_", PropertyType.Bool, 0);
        // A Bool prefix property ignores SetInt, so no "flag_a" key is written and GetInt returns
        // -1.
        flags.SetInt("a", 3);
        Assert.False(PlayerPrefs.HasKey("flag_a"));
        Assert.Equal(-1, flags.GetInt("a"));
    }

    [Fact]
    public void StorageKeysFollowTheLevelNameRules()
    {
        Data.SetLevelLock("Level 3", true);
        Data.SetLevelComplete("Level 3", true);
        Data.levelCoins.SetInt("Level 1", 4);
        // Lock and completion keys drop the space in the level name ("Level3Lock"). The best-time
        // key keeps it, and coins are stored under "levelCoins_" followed by the name as given.
        Assert.True(PlayerPrefs.HasKey("Level3Lock"));
        Assert.True(PlayerPrefs.HasKey("Level3Complete"));
        Assert.Equal("Level 3BestCircuitTime", Data.BestCircuitTimeKey("Level 3"));
        Assert.Equal(4, PlayerPrefs.GetInt("levelCoins_Level 1"));
    }

    [Fact]
    public void ClockShowsWholeMinutesAndSeconds()
    {
        Assert.Equal("02:05", new Clock(125f).ToString());
        // Seconds are cut off, not rounded: 59.99 shows 00:59.
        Assert.Equal("00:59", new Clock(59.99f).ToString());
        Clock clock = new Clock(0f);
        clock.ToMinAndSecs(3725f);
        // Minutes are never folded into hours: 3725 seconds gives 62 minutes and 5 seconds.
        Assert.Equal("62:05", clock.ToString());
    }
}

/*
 * Each test runs the game through Example.Run commands, then asserts on the objects that Find
 * reports active, on statics, on prefs and on printed lines. The constructor resets every static,
 * captures the console and opens the menu, so the menu's first frame has already run when a test
 * begins. A level is entered by clicking a level button and running frames: the load happens at
 * the end of the first frame and the level's Start in the second. Run returns only the lines
 * printed by its own commands, while output holds everything since the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Plays the game through the example's scenes and commands. The tests of one class run one after
// another; each starts from the same state.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own writer.
    /// </summary>
    StringWriter output = new StringWriter();
    /// <summary>
    /// The level's play-time objects. Wire names them after LockingLevel's fields.
    /// </summary>
    static readonly string[] Hud = { "ShowHealth", "enemyText", "fireButton", "ZooomButton", "PauseButton" };

    // The first value of every static of the scripts and the stand-in, read before any test runs.
    static readonly Dictionary<FieldInfo, object> First = typeof(LockingLevel).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

    // Puts the statics back to their first values, with empty collections, then opens the menu.
    public GameTests()
    {
        foreach (KeyValuePair<FieldInfo, object> f in First)
        {
            f.Key.SetValue(null, f.Value);
            // A collection's stored value is the same instance that earlier tests filled, so
            // setting it back alone would change nothing. Clearing it empties objects, later,
            // drawn, routines lists and prefs.
            if (f.Value is IList) ((IList)f.Value).Clear();
            if (f.Value is IDictionary) ((IDictionary)f.Value).Clear();
        }
        // Redirected before Open, so the banner printed in the menu's first frame is captured.
        Console.SetOut(output);
        Example.Open();
    }

    // Runs the commands and returns what they printed.
    string Run(params string[] commands)
    {
        // Marks where this Run's output begins.
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands)
            Example.Run(command);
        return output.ToString().Substring(from);
    }

    /// <summary>
    /// Find sees only active objects, so a missing, inactive or destroyed object all count as not
    /// active.
    /// </summary>
    static bool Active(string name) { return GameObject.Find(name) != null; }

    /// <summary>
    /// The object must be active, or Find gives null and this throws.
    /// </summary>
    static bool Muted(string name) { return GameObject.Find(name).GetComponent<AudioSource>().mute; }

    [Fact]
    public void MenuOpensWithBannerOnMainPanelOnly()
    {
        Assert.Contains("ad: banner", output.ToString());
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("MainPanel"));
        foreach (string name in new[] { "QuitePanel", "HelpPanel", "StagesObject", "BackButton", "Loading", "levelPanel" })
            Assert.False(Active(name), name);
    }

    [Fact]
    public void PlayOpensStageGridAndBackGoesOneStep()
    {
        PlayerPrefs.SetInt("level", 2);
        Run("click MainMenuScript.PlayButtonFunction");
        Assert.True(Active("StagesObject") && Active("BackButton") && !Active("MainPanel"));
        // Slot i is named lock(i+2), so this covers the first three slots.
        Assert.False(Active("lock2") || Active("lock3"));
        Assert.True(Active("lock4"));
        Run("click MainMenuScript.next");
        Assert.True(Active("levels_container2") && !Active("levels_container1"));
        Run("click MainMenuScript.back");
        Assert.True(Active("levels_container1") && !Active("levels_container2"));
        Run("click MainMenuScript.BackButtonFunction");
        Assert.True(Active("MainPanel") && !Active("StagesObject"));
        // Escape from the stage grid goes back to the main panel without opening the quit panel.
        Run("click MainMenuScript.PlayButtonFunction", "key Escape", "frames 1");
        Assert.True(Active("MainPanel") && !Active("StagesObject") && !Active("QuitePanel"));
    }

    [Fact]
    public void EscapeTogglesQuitPanelNoClosesItYesQuits()
    {
        // Each key needs its own frame, since the key is cleared at the end of the frame.
        Run("key Escape", "frames 1");
        Assert.True(Active("QuitePanel") && !Active("PalyButton"));
        Run("key Escape", "frames 1");
        Assert.True(!Active("QuitePanel") && Active("PalyButton") && Active("help"));
        Run("key Escape", "frames 1", "click MainMenuScript.NoButton");
        Assert.True(!Active("QuitePanel") && Active("PalyButton") && Active("help"));
        // "quit" is printed by Application.Quit, which also stops Main's loop.
        Assert.Contains("quit", Run("key Escape", "frames 1", "click MainMenuScript.YesButton"));
    }

    [Fact]
    public void HelpOpensAndClosesAndMoreOpensStorePage()
    {
        Run("click MainMenuScript.HelpButton");
        Assert.True(Active("HelpPanel") && !Active("MainPanel"));
        Run("click MainMenuScript.CloseButton");
        Assert.True(!Active("HelpPanel") && Active("MainPanel"));
        Assert.Contains("open https://play.google.com/store/apps/dev?id=DEVELOPER_ID", Run("click MainMenuScript.MoreButton"));
    }

    [Fact]
    public void LevelButtonClicksRecordsShowsLoadingAndLoads()
    {
        // Read before the load, because afterwards the menu object is removed and Find would give
        // null. The held reference can still be read.
        GameObject loading = GameObject.Find("MainMenu").GetComponent<MainMenuScript>().Loading;
        // One frame is enough for loadedLevel, since the load happens at that frame's end.
        Assert.Contains("play SoundEff", Run("click MainMenuScript.three", "frames 1"));
        Assert.True(loading.activeSelf);
        Assert.Equal(3, MainMenuScript.levelSelected);
        Assert.Equal(3, Application.loadedLevel);
        Assert.True(Active("LockingLevel"));
    }

    [Fact]
    public void UnlockAllOpensTheGridAndDeleteClearsEveryKey()
    {
        Run("click MainMenuScript.UnlockButton", "click MainMenuScript.PlayButtonFunction");
        for (int n = 2; n <= 12; n++)
            Assert.False(Active("lock" + n), "lock" + n);
        Assert.True(Active("lock13"));
        // After the delete there are no prefs, so the line ends right after "prefs: ".
        Assert.Contains("prefs: " + Environment.NewLine, Run("click MainMenuScript.LockeDelete", "show"));
    }

    [Fact]
    public void LevelStartsWithHudOnPanelsOffTimeRunningAndKillTarget()
    {
        // timeScale is zeroed after the level is built but before its scripts' first Start. The
        // second frame's Start is expected to put it back to 1.
        Run("click MainMenuScript.two", "frames 1", "set Time.timeScale 0", "frames 1");
        foreach (string name in Hud)
            Assert.True(Active(name), name);
        Assert.False(Active("LevelComplete") || Active("LevelFailedobj"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(11, LockingLevel.TotalKillEnemy);
    }

    [Fact]
    public void EnemyTextShowsKillsStillNeeded()
    {
        Assert.Contains("text enemyText: 4", Run("click MainMenuScript.one", "frames 2", "set LockingLevel.TotalKillEnemy 4", "frames 1", "show"));
    }

    [Fact]
    public void HealthBarIsAsLongAsHealthAndTintedFromTheRamp()
    {
        // At health 50 the bar is 175 of 350 wide. On the two-texel red-to-green ramp, 0.5 gives x
        // = 0.5·2 − 0.5 = 0.5, so the tint is halfway: RGBA(0.5, 0.5, 0, 1).
        string shown = Run("click MainMenuScript.one", "frames 2", "set HealthController.health 50", "frames 1", "show");
        Assert.Contains("drew background (x:10.00, y:6.00, width:350.00, height:2.00) RGBA(1.000, 1.000, 1.000, 1.000)", shown);
        Assert.Contains("drew foreground (x:10.00, y:6.00, width:175.00, height:2.00) RGBA(0.500, 0.500, 0.000, 1.000)", shown);
    }

    [Fact]
    public void NoHealthFailsTheLevelAfterTheDelayAndLevelFailedAtOnce()
    {
        // After one frame Zooming is already off, but the failure panel waits one more frame.
        Run("click MainMenuScript.one", "frames 2", "set Gun.Zooming true", "set HealthController.health 0", "frames 1");
        Assert.False(Gun.Zooming);
        Assert.False(Active("LevelFailedobj"));
        Run("frames 1");
        Assert.True(Active("LevelFailedobj"));
        Assert.Equal(0f, Time.timeScale);
        foreach (string name in Hud)
            Assert.False(Active(name), name);

        // Restart reloads the same scene, so the rebuilt panel starts hidden.
        Run("click LockingLevel.Restart", "frames 2");
        Assert.False(Active("LevelFailedobj"));
        Assert.Contains("ad: interstitial", Run("click LockingLevel.level_failed"));
        Assert.True(Active("LevelFailedobj") && !Active("PauseButton"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void KillTargetReachedCompletesTheLevelAfterTwoSeconds()
    {
        // Twenty further frames, 2.0 s of game time at timeScale 1, still leave the panel hidden;
        // the 21st shows it.
        Run("click MainMenuScript.one", "frames 2", "set LockingLevel.TotalKillEnemy 0", "frames 20");
        Assert.False(Active("LevelComplete"));
        Run("frames 1");
        Assert.True(Active("LevelComplete"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Active("enemyText") || Active("ShowHealth") || Active("fireButton") || Active("ZooomButton"));
        // Completing level 1 records 2 under "level2".
        Assert.Equal(2, PlayerPrefs.GetInt("level2"));
    }

    [Fact]
    public void RestartPreviousAndNextLoadTheirScenes()
    {
        Run("click MainMenuScript.two", "frames 2");
        GameObject before = GameObject.Find("LockingLevel");
        string said = Run("click LockingLevel.Restart", "frames 2");
        Assert.Contains("ad: interstitial", said);
        Assert.Contains("play SoundEff", said);
        Assert.Equal(2, Application.loadedLevel);
        // A load rebuilds every object that is not kept, so the level object is a new instance.
        Assert.NotSame(before, GameObject.Find("LockingLevel"));
        Run("click LockingLevel.previousButtton", "frames 2");
        Assert.Equal(1, Application.loadedLevel);
        Run("click LockingLevel.NextButtton", "frames 2");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        // Level 1 once more: its Next does not raise the counter again.
        Run("click LockingLevel.previousButtton", "frames 2", "click LockingLevel.NextButtton", "frames 2");
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void LevelSoundFollowsTheSettingsAndTheButtons()
    {
        PlayerPrefs.SetInt("Sound", 0);
        PlayerPrefs.SetInt("Music", 0);
        // The order follows Level's creation order. SoundEff, made earlier in the menu, is not in
        // the line.
        Assert.Contains("muted: Player, Music, OnFire, Enemy1, Enemy2, Enemy3" + Environment.NewLine, Run("click MainMenuScript.one", "frames 2", "show"));
        Run("click PauseScrips.SoundUnMute");
        Assert.True(Active("SoundMute") && !Active("SoundUnMute") && !Muted("SoundEff"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Run("click PauseScrips.SoundMuteButton");
        Assert.True(!Active("SoundMute") && Active("SoundUnMute") && Muted("SoundEff"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        // Time stands still during these frames, yet the menu load still happens, because Load
        // does not depend on time.
        Run("set Time.timeScale 0", "click PauseScrips.MainMenuButton", "frames 2");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void FireClipPlaysOnTheMusicSourceAfterFiring()
    {
        PlayerPrefs.SetInt("Music", 0);
        Run("click MainMenuScript.one", "frames 1");
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        Assert.True(music.mute);
        Assert.False(music.playOnAwake);
        PlayerPrefs.SetInt("Music", 1);
        // With Music turned on again only after the level started, the fire clip is expected on
        // the sixteenth frame after firing and not before.
        Assert.DoesNotContain("play Music fire", Run("set FPSInputController.PalyerIsFire true", "frames 15"));
        Assert.Contains("play Music fire", Run("frames 1"));
    }

    [Fact]
    public void MuzzleFlashGoesHalfASecondAfterItsFirstFrame()
    {
        // The first of the six frames loads the level and the flash's scripts start in the second.
        // At 0.1 s a frame, half a second from there falls due in the seventh, with Due's
        // millisecond margin absorbing float drift.
        Run("click MainMenuScript.one", "frames 6");
        Assert.True(Active("MuzzleFlash"));
        Run("frames 1");
        Assert.False(Active("MuzzleFlash"));
    }

    [Fact]
    public void SoundEffOutlivesLoadsAndTheMenuCopyIsDestroyed()
    {
        GameObject sound = GameObject.Find("SoundEff");
        Run("click MainMenuScript.one", "frames 2", "click PauseScrips.MainMenuButton", "frames 2");
        Assert.Equal(0, Application.loadedLevel);
        // SoundEff is kept across loads, so the menu builds a second one. Only the first instance
        // may remain, and FindGameObjectsWithTag counts active objects only.
        Assert.Same(sound, Assert.Single(GameObject.FindGameObjectsWithTag("ClickSound")));
    }

    [Fact]
    public void KillTargetBySelectionAndKeptForAnUnmatchedLevel()
    {
        Run("click MainMenuScript.six", "frames 2");
        Assert.Equal(10, LockingLevel.TotalKillEnemy);
        // Statics outlive loads, so a selection without its own target leaves the value that was
        // set earlier.
        Run("set LockingLevel.TotalKillEnemy 3", "click PauseScrips.MainMenuButton", "frames 2", "click MainMenuScript.Thirteen", "frames 2");
        Assert.Equal(3, LockingLevel.TotalKillEnemy);
    }

    [Fact]
    public void NextFromLevelTenGoesToElevenAndFromTwelveToTheMenu()
    {
        // Each Next is clicked one frame after its load, once the level has started.
        Run("click MainMenuScript.Ten", "frames 2", "click LockingLevel.NextButtton", "frames 1");
        Assert.Equal(11, Application.loadedLevel);
        Run("frames 1", "click LockingLevel.NextButtton", "frames 1");
        Assert.Equal(12, Application.loadedLevel);
        Run("frames 1", "click LockingLevel.NextButtton", "frames 1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(12, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void CompletedLevelOpensTheNextInTheGridAfterMainMenu()
    {
        // Completing level 4 and returning to the menu should open level 5 in the grid.
        Run("click MainMenuScript.four", "frames 2", "set LockingLevel.TotalKillEnemy 0", "frames 1",
            "click PauseScrips.MainMenuButton", "frames 2", "click MainMenuScript.PlayButtonFunction");
        Assert.False(Active("lock5"));
        Assert.True(Active("lock4") && Active("lock6"));
    }

    [Fact]
    public void EscapeFromALevelPanelGoesBackToTheStageGridOnly()
    {
        // Number is set as though a level panel were open, so that Escape from it can be checked.
        Run("click MainMenuScript.PlayButtonFunction", "set MainMenuScript.Number 2", "key Escape", "frames 1");
        Assert.Equal(1, MainMenuScript.Number);
        Assert.True(Active("StagesObject") && !Active("MainPanel") && !Active("levelPanel"));
    }

    [Fact]
    public void ClosingTheQuitPanelShowsSoundButtonsBySettings()
    {
        PlayerPrefs.SetInt("Sound", 0);
        foreach (string close in new[] { "key Escape", "click MainMenuScript.NoButton" })
        {
            // The check is made twice, closing once by Escape and once by the No button.
            Run("key Escape", "frames 1", close, "frames 1");
            Assert.True(Active("soundon") && !Active("soundoff"));
            Assert.True(Active("Musicoff") && !Active("Musicon"));
        }
    }

    [Fact]
    public void FireSoundUnmutesAfterFiringButNotWhileTimeStands()
    {
        PlayerPrefs.SetInt("Music", 0);
        Run("click MainMenuScript.one", "frames 2");
        PlayerPrefs.SetInt("Music", 1);
        Run("set FPSInputController.PalyerIsFire true", "frames 15");
        Assert.True(Muted("OnFire"));
        Run("frames 1");
        Assert.False(Muted("OnFire"));
        // With time stopped, both music sources are expected muted again.
        Run("set Time.timeScale 0", "frames 5");
        Assert.True(Muted("Music") && Muted("OnFire"));
    }
}

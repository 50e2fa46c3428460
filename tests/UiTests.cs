/*
 * Drives the whole UI through Example. The constructor gives each test a fresh Launch, Run sends
 * the host's text commands, and the tests check what is printed, which objects Find sees and the
 * managers' fields. Console output goes to printed, so Run returns only the output of its own
 * commands, and Android picks the platform calls out of it. Instance fields, Time and the scene
 * manager are static and shared, so the assembly attribute turns off parallel tests.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the UI does, each through the example's layout as a player, the gameplay or native code
/// reaches it.
/// </summary>
public class UiTests
{
    /// <summary>
    /// From the menu to map selection.
    /// </summary>
    static readonly string[] ToMaps = { "click Menu/btnPlay", "click Cars/btnNext" };
    /// <summary>
    /// Then on through the scene page and the mode page to Play, which starts a run.
    /// </summary>
    static readonly string[] ToPlay = ToMaps.Concat(new[] { "click imgScene/btnNext", "click imgType/btnPlay" }).ToArray();
    readonly StringWriter printed = new StringWriter();

    public UiTests()
    {
        // Numbers such as 3.5KM format with a dot whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Set before Launch, so the launch's own output is in printed for the first test.
        Console.SetOut(printed);
        Example.Launch();
    }

    // Runs the commands and returns what they print.
    string Run(params string[] commands)
    {
        // Cleared so that only the output of this call's commands is returned.
        printed.GetStringBuilder().Clear();
        foreach (string command in commands)
            Example.Run(command);
        return printed.ToString();
    }

    static string[] Android(string output)
    {
        // Keeps the lines the Android stub prints and cuts the 8-character prefix: "android
        // RateGame()" gives "RateGame()".
        return output.Split('\n').Where(l => l.StartsWith("android ")).Select(l => l.Substring(8)).ToArray();
    }

    static bool Shown(string path)
    {
        // Shown means active in the hierarchy with a path ending in path, as Find requires.
        return GameObject.Find(path) != null;
    }

    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    static Vector3 Position(string path)
    {
        return GameObject.Find(path).transform.position;
    }

    static Player Player { get { return PlayerManager.Instance.player; } }
    static Map CurrentMap { get { return MapManager.Instance.currentMap; } }
    static AudioSource Music { get { return SoundManager.Instance.bgm; } }

    [Fact]
    public void LaunchOpensTheMenuOrWithoutMenuBackCarSelection()
    {
        // Launch alone reaches the platform once, with GameStart.
        Assert.Equal(new[] { "GameStart()" }, Android(printed.ToString()));
        Assert.True(Shown("Menu/btnPlay"));
        Assert.Equal(GameState.HOME, GameMgr.Instance.GameState);

        // With menuBack off and time frozen, reloading scene 0 (the garage) is expected to open
        // car selection instead of the menu and set time running; wait 0 ends the frame in which
        // the load happens.
        GameMgr.Instance.menuBack = false;
        Time.timeScale = 0;
        SceneManager.LoadScene(0);
        Run("wait 0");
        Assert.True(Shown("Cars/btnNext"));
        Assert.False(Shown("Menu"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MenuOpensSharePanelsAndReachesThePlatformWithAClickSound()
    {
        string o = Run("click Menu/btnMore");
        Assert.Equal("MORE", Text("Share/txtTitle"));
        Assert.False(Shown("Share/btnYes"));
        o += Run("click Share/btnLeft", "click Share/btnRight", "click Share/btnClose");
        Assert.False(Shown("Share"));
        o += Run("click Menu/btnExit");
        Assert.Equal("QUIT", Text("Share/txtTitle"));
        o += Run("click Share/btnNo");
        Assert.False(Shown("Share"));
        o += Run("click Menu/btnExit", "click Share/btnYes", "click Menu/btnRate", "click Menu/btnShare", "click Menu/btnGetFree", "click Menu/btnGame1");
        Assert.Equal(new[] { "OpenDownload(com.racing.traffic.moto.d)", "OpenDownload(com.real.drift.racing.rdr)", "ExitGame()", "ExitGame()",
            "RateGame()", "ShareOther()", "GetFreeCoint()", "OpenDownload(com.racing.traffic.moto.d)" }, Android(o));
        // Application.Quit prints quit on a line of its own.
        Assert.Contains("\nquit\n", o);
        // Twelve clicks ran with sound on (1 + 3 + 1 + 1 + 6), one click sound each.
        Assert.Equal(12, o.Split("play click").Length - 1);

        // With sound muted, a click makes no sound.
        SetManager.Instance.SoundMute = true;
        Assert.DoesNotContain("play click", Run("click Menu/btnRate"));
    }

    /// <summary>
    /// best is the largest of the three scores: 600 from Score0, then 340 from Score1, then 500
    /// from Score2; the board number is 1 each time.
    /// </summary>
    [Theory]
    [InlineData(600, 340, 90, 600)]
    [InlineData(120, 340, 90, 340)]
    [InlineData(120, 340, 500, 500)]
    public void LeaderboardAndAchievementsSendTheBestOfThreeScores(int score0, int score1, int score2, int best)
    {
        Player.Score0 = score0;
        Player.Score1 = score1;
        Player.Score2 = score2;
        Assert.Equal(new[] { "ShowLeaderboardsRequested(" + best + ", 1)", "ShowAchievementsRequested(" + best + ")" },
            Android(Run("click Menu/btnRank", "click Menu/btnLevel")));
    }

    [Fact]
    public void MenuSettingsToggleSoundAndMirrorsAndStoreTheDropdowns()
    {
        Run("click Menu/btnSet");
        // The settings panel hides the car container until it is closed.
        Assert.False(Shown("CarContainer"));
        Assert.Equal("On", Text("Set/imgSet/txtSound"));
        Assert.Equal("On", Text("Set/imgSet/txtMirrors"));
        // Muting stops the looping music, printed as stop music; unmuting plays it again.
        Assert.Contains("stop music", Run("click Set/imgSet/btnSound"));
        Assert.Equal("off", Text("Set/imgSet/txtSound"));
        Assert.Contains("play music", Run("click Set/imgSet/btnSound"));
        Assert.Equal("on", Text("Set/imgSet/txtSound"));
        // The chosen dropdown indexes are expected back in CameraType and ControlType.
        Run("click Set/imgSet/btnMirrors", "drop Set/imgSet/dropCamera 2", "drop Set/imgSet/dropControl 1");
        Assert.Equal("off", Text("Set/imgSet/txtMirrors"));
        Assert.False(SetManager.Instance.UseMirrors);
        Assert.Equal(2, SetManager.Instance.CameraType);
        Assert.Equal(1, SetManager.Instance.ControlType);
        Run("click Set/btnClose");
        Assert.False(Shown("Set"));
        Assert.True(Shown("CarContainer"));
    }

    [Fact]
    public void PlayOpensCarSelectionAndNextOpensMapSelection()
    {
        Run("click Menu/btnPlay");
        Assert.False(Shown("Menu"));
        Run("click Cars/btnNext");
        Assert.False(Shown("Cars"));
        Assert.False(Shown("CarContainer"));
        // Map 1 is open, so its lock is hidden; map 2 shows its lock and the price 500 against the
        // player's 800 coins.
        Assert.False(Shown("btnLocked0"));
        Assert.True(Shown("btnLocked1"));
        Assert.Equal("500", Text("txtMapPrice1"));
        Assert.Equal("800", Text("txtPlayerCoin"));
        Assert.Contains(Text("txtTgName"), PopularizeViewPresenter.Instance.tgNane);
    }

    [Fact]
    public void OnlyAnUnlockedMapBecomesCurrent()
    {
        Run(ToMaps);
        // A locked map only brings up the tip; map 1 stays current.
        Run("click btnMap1");
        Assert.Equal("UnLocked", Text("Tip/txtMessage"));
        Assert.Equal(1, CurrentMap.Id);

        MapManager.Instance.mapList[1].Locked = false;
        Run("click btnMap1");
        Assert.Equal(2, CurrentMap.Id);
        // Once unlocked, map 2 becomes current and the background takes its button's position.
        // Since every object got its own x, equal positions mean the background moved.
        Assert.Equal(Position("btnMap1"), Position("imgMapbg"));
    }

    [Fact]
    public void UnlockingSpendsThePriceOnlyWhenTheCoinsSuffice()
    {
        Run(ToMaps);
        // One coin below the price of 500: nothing is spent and the lock stays.
        Player.Coins = 499;
        Run("click btnLocked1");
        Assert.Equal("NOT Enough Coins", Text("Tip/txtMessage"));
        Assert.Equal(499, Player.Coins);
        Assert.True(MapManager.Instance.mapList[1].Locked);

        Player.Coins = 500;
        // Exactly 500 is enough, and the unlock leaves 0 coins.
        Run("click btnLocked1");
        Assert.Equal(0, Player.Coins);
        Assert.False(MapManager.Instance.mapList[1].Locked);
        Assert.Equal(2, CurrentMap.Id);
        Assert.False(Shown("btnLocked1"));
        Assert.Equal("0", Text("txtPlayerCoin"));
    }

    [Fact]
    public void ModesShowTheScoresAndSetTheCurrentMapsMode()
    {
        Run(ToMaps);
        Run("click imgScene/btnNext");
        Assert.False(Shown("imgScene"));
        Assert.False(Shown("Popularize"));
        // The mode page shows Score0 to Score2 as 120, 340 and 90.
        Assert.Equal(new[] { "120", "340", "90" }, new[] { 0, 1, 2 }.Select(i => Text("txtTypeScore" + i)));
        Run("click btnType0");
        Assert.Equal(Map.Type.One, CurrentMap.type);
        Assert.True(GameMgr.Instance.police);
        Assert.Equal(Position("btnType0"), Position("imgMapbg2"));
        Run("click btnType3");
        // The fourth mode button sets type No.
        Assert.Equal(Map.Type.No, CurrentMap.type);
        Run("click btnBack1");
        Assert.True(Shown("imgScene"));
        Assert.False(Shown("imgType"));
        Run("click Map/btnBack");
        Assert.False(Shown("Map"));
        Assert.True(Shown("Cars"));
        Assert.True(Shown("CarContainer"));
    }

    [Fact]
    public void PlayLoadsTheMapsSceneAndBeginsARun()
    {
        Run(ToMaps);
        // After mode One is chosen and the player goes back to the cars and in again, police is
        // expected off. Play then turns it on, while choosing One and then Two before Play leaves
        // it off.
        Run("click imgScene/btnNext", "click btnType0", "click Map/btnBack", "click Cars/btnNext", "click imgScene/btnNext");
        Assert.False(GameMgr.Instance.police);
        // Play loads the play scene at the end of the click's frame. Opening it sends Start to the
        // game view, whose StartGame resets this 7 to 0.
        GameMgr.Instance.score = 7;
        string o = Run("click imgType/btnPlay");
        Assert.Contains("scene Play1\n", o);
        Assert.Equal(new[] { "LoadGame()" }, Android(o));
        Assert.True(GameMgr.Instance.police);
        Assert.True(Shown("Game/btnPause"));
        Assert.Equal(GameState.PLAY, GameMgr.Instance.GameState);
        Assert.Equal(0, GameMgr.Instance.score);

        // A second Launch in the same test rebuilds everything; Example's handlers stay subscribed
        // only once.
        Example.Launch();
        Run(ToMaps);
        Run("click imgScene/btnNext", "click btnType0", "click btnType1", "click imgType/btnPlay");
        Assert.False(GameMgr.Instance.police);
    }

    [Fact]
    public void PromotionPicksOnTheFirstThreeOpeningsAndOpensItsGame()
    {
        // Expected download target for each promotion index.
        string[] packages = { "com.moto.traffic.race.bush", "com.moto.racing.rider.mrr", "com.drift.car.traffic.racer.dctr" };
        PopularizeViewPresenter pop = PopularizeViewPresenter.Instance;
        Run(ToMaps);
        // index is whatever promotion was picked; the sprite names carry it as icon or badge plus
        // the index.
        Assert.Equal("icon" + pop.index, pop.TGIcon.sprite.name);
        Assert.Equal("badge" + pop.index, pop.TGXc.sprite.name);
        Assert.Equal(pop.tgNane[pop.index], Text("txtTgName"));
        Assert.Equal(new[] { "OpenDownload(" + packages[pop.index] + ")" }, Android(Run("click btnGame3")));
        // 3 is past the three promotions, so the game button reaches the platform with nothing.
        pop.index = 3;
        Assert.Empty(Android(Run("click btnGame3")));
        Run("click Popularize/btnClose");
        Assert.False(Shown("Popularize"));

        // This covers openings two to four. Text written after the second opening is replaced on
        // the third, but text written after the third survives the fourth, so picking stops after
        // three.
        Run("click Map/btnBack", "click Cars/btnNext");
        pop.TextDict["txtTgName"].text = "kept";
        Run("click Map/btnBack", "click Cars/btnNext");
        Assert.NotEqual("kept", pop.TextDict["txtTgName"].text);
        pop.TextDict["txtTgName"].text = "kept";
        Run("click Map/btnBack", "click Cars/btnNext");
        Assert.Equal("kept", pop.TextDict["txtTgName"].text);
    }

    [Fact]
    public void TipShowsItsMessage()
    {
        // send calls UpdateTipMessage on the Tip panel's script with "hello".
        Run("send Tip UpdateTipMessage hello");
        Assert.Equal("hello", Text("Tip/txtMessage"));
    }

    [Fact]
    public void PauseFreezesTheRunAndResumeGoesOn()
    {
        Run(ToPlay);
        GameMgr game = GameMgr.Instance;
        game.score = 42;
        game.distance = 3.456f;
        game.miss = 2;
        game.highSpeedAll = 12.04f;
        // These values are expected back in the pause panel: camera index 1 in dropCamera, control
        // type 2 in dropControl, with the wheel controller shown and wheelControl on.
        game.currentCameraParentIndex = 1;
        SetManager.Instance.ControlType = 2;
        Assert.Equal(new[] { "GamePause()" }, Android(Run("click Game/btnPause")));
        Assert.Equal(GameState.PAUSE, game.GameState);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Wheel"));
        Assert.True(game.lineCarControl.wheelControl);
        // One decimal is kept: 3.456 shows as 3.5KM and 12.04 as 12.0SEC.
        Assert.Equal(new[] { "42", "3.5KM", "2", "12.0SEC" }, new[] { "txtScore", "txtDistance", "txtMiss", "txtHightSpeed" }.Select(n => Text("Pause/" + n)));
        Assert.Equal("On", PauseViewPresenter.Instance.TextDict["txtMirrors"].text);
        Assert.Equal("On", PauseViewPresenter.Instance.TextDict["txtSound"].text);
        Assert.Equal(1, PauseViewPresenter.Instance.dropCamera.value);
        Assert.Equal(2, PauseViewPresenter.Instance.dropControl.value);
        // The music source is expected to be disabled while paused, and so stopped; resuming plays
        // it again.
        Assert.False(Music.enabled);
        Assert.False(Music.isPlaying);

        Run("click Pause/btnResume");
        Assert.True(Music.isPlaying);
        Assert.False(Shown("Pause"));
        Assert.True(Shown("Game"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseQuitAndRestartAskFirst()
    {
        Run(ToPlay);
        // Quit and restart each ask a question first, and No closes it.
        Run("click Game/btnPause", "click btnShowQuit");
        Assert.True(Shown("imgQuit"));
        Run("click btnNoQuit", "click btnShowRestart", "click btnNoRestart");
        Assert.False(Shown("imgQuit"));
        Assert.False(Shown("imgRestart"));
        // Yes on restart reloads Play1 within the click's frame and shows the game view again.
        string o = Run("click btnShowRestart", "click btnYesRestart");
        Assert.Contains("scene Play1\n", o);
        Assert.True(Music.enabled);
        Assert.True(Shown("Game"));
        Assert.False(Shown("Pause"));

        o = Run("click Game/btnPause", "click btnShowQuit", "click btnYesQuit");
        Assert.Contains("scene Garage\n", o);
        // The three calls expected, in order, from pausing, from quitting to the garage and from
        // the garage opening again as at launch.
        Assert.Equal(new[] { "GamePause()", "ExitMenu()", "GameStart()" }, Android(o));
        Assert.True(Music.enabled);
        Assert.True(Shown("Menu"));
    }

    [Fact]
    public void PauseSettingsApplyMirrorsCameraAndControls()
    {
        Run(ToPlay);
        Transform camera = GameMgr.Instance.mainCamera;
        Run("click Game/btnPause", "click btnShowSet");
        // The dropdown already holds 0, so nothing fires and the camera stays where it was laid.
        Assert.Equal("Car", camera.parent.name);
        Run("click Pause/imgSet/btnMirrors", "click Pause/imgSet/btnSound");
        Assert.False(Shown("Mirrors"));
        Assert.Equal("Off", Text("Pause/imgSet/txtMirrors"));
        Assert.Equal("Off", Text("Pause/imgSet/txtSound"));
        Assert.True(SetManager.Instance.SoundMute);

        // Counting down from 3 makes each value differ from the one before, so every drop fires; 0
        // last also checks a real change back.
        foreach (int i in new[] { 3, 2, 1, 0 })
        {
            Run("drop Pause/imgSet/dropCamera " + i);
            Assert.Equal("Anchor" + i, camera.parent.name);
        }
        // Called directly with 7, beyond the four anchors: the camera is expected at Anchor0 while
        // 7 is stored as the index.
        PauseViewPresenter.Instance.DropCameraChange(7);
        Assert.Equal("Anchor0", camera.parent.name);
        Assert.Equal(7, GameMgr.Instance.currentCameraParentIndex);

        string[] controllers = { "Tilt", "Buttons", "Wheel" };
        // Counting down again so each drop fires; wheelControl is expected on for every control
        // except 0, tilt.
        foreach (int i in new[] { 2, 1, 0 })
        {
            Run("drop Pause/imgSet/dropControl " + i);
            Assert.Equal(new[] { controllers[i] }, controllers.Where(Shown));
            Assert.Equal(i != 0, GameMgr.Instance.lineCarControl.wheelControl);
        }
        // 3, past the three controllers, is expected to show Tilt and be stored as 3.
        PauseViewPresenter.Instance.DropControlChange(3);
        Assert.Equal(new[] { "Tilt" }, controllers.Where(Shown));
        Assert.Equal(3, SetManager.Instance.ControlType);
    }

    [Fact]
    public void OverAndPauseSendTheCurrentModesBest()
    {
        // The best sent for modes 0 to 3: Score0, Score1 and Score2, then -1 for the fourth mode,
        // which has no score.
        int[] best = { 120, 340, 90, -1 };
        for (int i = 0; i < 4; i++)
        {
            Run(ToMaps);
            // send Over Show2 opens the results directly after Play.
            Assert.Equal(new[] { "LoadGame()", "ShowLeaderboardsRequested(" + best[i] + ", 1)", "ShowAchievementsRequested(" + best[i] + ")" },
                Android(Run("click imgScene/btnNext", "click btnType" + i, "click imgType/btnPlay", "send Over Show2", "click imgOver/btnRank", "click imgOver/btnLevel")));
            // The last round stays on the results, so the final checks run in mode 3 with best -1.
            if (i < 3)
                Run("click btnMenu");
        }
        Assert.Equal(new[] { "OpenDownload(com.moto.traffic.race.bush)", "GamePause()", "OpenDownload(com.racing.traffic.moto.d)",
            "ShowAchievementsRequested(-1)", "ShowLeaderboardsRequested(-1, 1)" },
            Android(Run("click imgOver/btnTG", "click imgOver/btnRestart", "click Game/btnPause", "click Pause/btnTG", "click Pause/btnLevel", "click Pause/btnRank")));
    }

    [Fact]
    public void GameOverShowsTheCrashAfterARunningSecondThenTheResults()
    {
        Run(ToPlay);
        // The crash page is expected one second of scaled time after ShowPanel. 0.5 is too short,
        // 5 seconds at timeScale 0 add nothing, and another 0.5 at scale 1 reaches 1.0, when it
        // shows and time stops.
        Run("send Over ShowPanel", "wait 0.5");
        Assert.True(Shown("Over"));
        Assert.False(Shown("imgCrashed"));
        Time.timeScale = 0;
        Run("wait 5");
        Assert.False(Shown("imgCrashed"));
        Time.timeScale = 1;
        Run("wait 0.5");
        Assert.True(Shown("imgCrashed"));
        Assert.Equal(0, Time.timeScale);

        // The results page is expected to show 12.345 as 12.3, 2.5 as 2.5 and 99.96 as 100.
        Run("click btnCancel", "send Over UpdateOverInfo 10 3 50 12.345 2.5 99.96");
        Assert.False(Shown("imgCrashed"));
        Assert.Equal(new[] { "10", "3", "50", "12.3", "2.5", "100" },
            new[] { "txtScore", "txtCoins", "txtHightScore", "txtDistance", "txtMiss", "txtHighSpeed" }.Select(n => Text("imgOver/" + n)));
        GameMgr.Instance.score = 9;
        // btnRestart reaches the platform with nothing, yet starts a new run: score 9 goes back to
        // 0 and time runs again.
        Assert.Equal(new[] { "GetFreeCoint()", "RateGame()", "ShareOther()" },
            Android(Run("click btnFree", "click imgOver/btnRate", "click imgOver/btnShare", "click btnRestart")));
        Assert.False(Shown("Over"));
        Assert.True(Shown("Game"));
        Assert.Equal(0, GameMgr.Instance.score);
        Assert.Equal(1, Time.timeScale);

        // Show2 skips the broken image, shows the results and stops time; Menu then loads the
        // garage.
        Run("send Over Show2");
        Assert.False(Shown("imgBroken"));
        Assert.True(Shown("imgOver"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("scene Garage\n", Run("click btnMenu"));
        Assert.True(Shown("Menu"));
    }
}

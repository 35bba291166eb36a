/*
 * Each test drives the game through its scenes: it launches, touches named controls, steps frames,
 * and then reads the static GameInfo, the UI text and the console log. GameState gives every test
 * freshly reset static values, its own empty saved-prefs file and a captured Console, so log lines
 * such as plugin calls and analytics events can be searched. Tests run one at a time because they
 * all share that static state. Play opens level 1, and SpinOnto lets the reels stop before it
 * overwrites the grid, so a chosen result is the one that gets paid.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a new run of the program, with its own saved file: the game's state is static.</summary>
public abstract class GameState : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    /// <summary>
    /// GetTempFileName creates an empty file that belongs to this test, and Dispose deletes it
    /// again.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();

    protected GameState()
    {
        // NewRun points PlayerPrefs at this test's file, so a launch loads only what this test has
        // saved.
        NewRun();
        // An unset DEVICE_OS takes the null case, which RuleTests show leads to the WebView scene.
        Environment.SetEnvironmentVariable("DEVICE_OS", null);
        // Starting from AutoRotation lets the launch test see the orientation change to Landscape.
        Screen.orientation = ScreenOrientation.AutoRotation;
        // Console output is captured only from here on.
        Console.SetOut(output);
    }

    public void Dispose() => File.Delete(prefs);

    /// <summary>The static state as a new run of the program has it, reading the saved file.</summary>
    protected void NewRun()
    {
        (GameInfo.Coins, GameInfo.Level, GameInfo.Experience, GameInfo.BetAmount, GameInfo.BetLines) = (50000, 1, 0, 0, 25);
        (GameInfo.IsDepositMade, GameInfo.IsRegistrationComplete, GameInfo.IsTargetLinkOpened, GameInfo.SessionID) = (0, 0, 0, null);
        (GameInfo.FreeSpin, GameInfo.MusicMuted) = (false, false);
        // These flags are reset because an earlier test can leave spinning locked or sound paused
        // through the music toggle.
        ColumnManager.CanSpin = true;
        AudioListener.pause = false;
        PlayerPrefs.FilePath = prefs;
    }
}

/// <summary>The jobs of shared/jobs.md, through the scenes that the start builds.</summary>
public class JobTests : GameState
{
    static string Text(string name) => Scenes.Find<Text>(name).text;

    /// <summary>
    /// Touch returns null when the touch is accepted and a "... is locked" message when it is
    /// refused, so the null check confirms that level 1 opened.
    /// </summary>
    static void Play()
    {
        Scenes.Launch();
        Assert.Null(Scenes.Touch("level 1"));
    }

    [Fact]
    public void LaunchFillsTheSplashBarThenOpensLoginLockedToLandscape()
    {
        Scenes.Launch();
        Assert.Equal("LoginScene", Engine.LoadedScene);
        Assert.Equal(ScreenOrientation.Landscape, Screen.orientation);
        Assert.Contains("AppsFlyer event af_game_play_opened", output.ToString());
        // Splash is reloaded after the launch so its fill bar can be watched from empty.
        Engine.Load("Splash");
        for (var i = 0; i < 50; i++) Engine.Step(Scenes.Frame);
        // After 50 frames of Scenes.Frame, the bar is half full to two decimal places.
        Assert.Equal(0.5f, Scenes.Find<Image>("FillBar").fillAmount, 2);
    }

    [Fact]
    public void SplashHandsTheDailyReminderToTheAndroidPlugin()
    {
        Scenes.Launch();
        const string plugin = "com.wakeup.custom_push_notifications.DailyNotifyPlugin";
        // The four calls are joined by newlines, so they must appear back to back and in this
        // order.
        Assert.Contains(string.Join(Environment.NewLine, "new " + plugin, plugin + ".Init()", plugin + ".SetNotifyTime(18, 0, 0)",
            plugin + ".SetNotifyAppearance(Slots, Your daily spins are waiting)"), output.ToString());
    }

    [Fact]
    public void AnOpenLevelOpensGamePlayWithItsThemeAndALockedOneDoesNothing()
    {
        Scenes.Launch();
        // A locked level only returns the message and leaves the scene on LoginScene.
        Assert.Equal("level 3 is locked", Scenes.Touch("level 3"));
        Assert.Equal("LoginScene", Engine.LoadedScene);
        Assert.Null(Scenes.Touch("level 2"));
        Assert.Equal("GamePlay", Engine.LoadedScene);
        Assert.NotNull(GameObject.Find("Level2Art(Clone)"));
        // All 14 slots of a column in level 2 are clones of that level's Slot2 prefab.
        var column = Scenes.Find<ColumnScript>("Column1");
        Assert.Equal(14, column.SlotCollection.Count);
        Assert.All(column.SlotCollection, slot => Assert.StartsWith("Slot2(Clone)", slot.name));
    }

    [Fact]
    public void ASpinPaysTheGridTheReelsRestOnAndIgnoresASecondTouch()
    {
        Play();
        var coins = GameInfo.Coins;
        Assert.True(Scenes.Find<Button>("spin").Click());
        // The button accepts both clicks, but the coin check below deducts only one bet, which
        // shows the second spin is ignored.
        Assert.True(Scenes.Find<Button>("spin").Click());
        Scenes.Settle();
        var columns = Scenes.Find<ColumnManager>("ColumnManager");
        var grid = new int[3, 5];
        for (var c = 0; c < 5; c++)
            for (var r = 0; r < 3; r++)
                grid[r, c] = columns.Columns[c].GetComponent<ColumnScript>().SlotCollection[r].GetComponent<SlotItem>().Value;
        var lines = columns.Lines.Select(l => l.GetComponent<LineItem>()).ToList();
        Assert.Equal(grid, lines[0].Values);
        // Wins are recomputed by running Check on every line, pairing each line number with each
        // paid value.
        var wins = lines.SelectMany(l => l.Check().Select(w => (l.LineNumber, w.Value))).ToList();
        // Example: starting at 50000 coins, one spin at 25 lines costs 25, so the expected total
        // is 49975 plus the sum of the wins.
        Assert.Equal(coins - 25 + wins.Sum(w => w.Value), GameInfo.Coins);
        Assert.Equal(wins.Sum(w => w.Value).ToString(), Text("WinText"));
        Assert.All(wins, w => Assert.Contains("Line " + w.LineNumber + " Pays " + w.Value, output.ToString()));
    }

    /// <summary>Touches spin and, once the reels rest, puts symbol(row, column) on the grid before it is read.</summary>
    static void SpinOnto(Func<int, int, int> symbol)
    {
        var columns = Scenes.Find<ColumnManager>("ColumnManager").Columns.Select(c => c.GetComponent<ColumnScript>()).ToList();
        // The first loop waits until any column starts spinning, because a click does not start
        // the reels within the same frame.
        do Engine.Step(Scenes.Frame); while (!columns.Any(c => c.IsSpin));
        // The second loop also waits until no iTween component is left; each tween removes itself
        // once it reaches its end, so by then every reel has rested.
        do Engine.Step(Scenes.Frame); while (columns.Any(c => c.IsSpin) || UnityEngine.Object.FindObjectOfType<iTween>() != null);
        for (var c = 0; c < 5; c++)
            for (var r = 0; r < 3; r++)
                columns[c].SlotCollection[r].GetComponent<SlotItem>().Value = symbol(r, c);
        Scenes.Settle();
    }

    [Fact]
    public void ThreeBonusSymbolsOnALineMakeOnlyTheNextSpinFree()
    {
        Play();
        Scenes.Find<Button>("spin").Click();
        // Symbol 13 in row 0 of the first three columns is the bonus case, and it turns FreeSpin
        // on.
        SpinOnto((r, c) => r == 0 && c < 3 ? 13 : 0);
        Assert.True(GameInfo.FreeSpin);
        Assert.Contains("FreeSpin plays FreeSpinAnimation", output.ToString());
        var coins = GameInfo.Coins;
        Scenes.Find<Button>("spin").Click();
        // The free spin deducts no coins.
        Assert.Equal(coins, GameInfo.Coins);
        // This grid never holds 13, so the next spin is charged in full: 25 coins.
        SpinOnto((r, c) => (r * 5 + c) % 13);
        coins = GameInfo.Coins;
        Scenes.Find<Button>("spin").Click();
        Assert.Equal(coins - 25, GameInfo.Coins);
    }

    [Fact]
    public void BetStepsThroughTheListCappedAtTheCoinsAndLocksAtTheEnds()
    {
        Play();
        // The bet starts at the lowest step of the list, so bet- is refused.
        Assert.Equal("bet- is locked", Scenes.Touch("bet-"));
        Scenes.Touch("bet+");
        Scenes.Touch("bet+");
        // Two steps up give a bet of 5, and 5 times 25 lines is a total of 125.
        Assert.Equal(("5", "125"), (Text("Bet"), Text("TotalBet")));
        GameInfo.Coins = 100;
        // Coins are set directly, so Settle is needed for the UI to recompute; with 100 coins the
        // total is capped at 100 and bet+ is refused.
        Scenes.Settle();
        Assert.Equal(("5", "100"), (Text("Bet"), Text("TotalBet")));
        Assert.Equal("bet+ is locked", Scenes.Touch("bet+"));
        GameInfo.Coins = 1000000;
        Scenes.Settle();
        for (var i = 0; i < 7; i++) Assert.Null(Scenes.Touch("bet+"));
        // Seven more steps reach the last bet of the list, 1000, for a total of 25000 at 25 lines,
        // and bet+ is then refused.
        Assert.Equal(("1000", "25000"), (Text("Bet"), Text("TotalBet")));
        Assert.Equal("bet+ is locked", Scenes.Touch("bet+"));
    }

    [Fact]
    public void LinesStayWithinOneToTwentyFive()
    {
        Play();
        // Lines start at 25, the upper end, so lines+ is refused.
        Assert.Equal("lines+ is locked", Scenes.Touch("lines+"));
        GameInfo.BetLines = 2;
        Scenes.Touch("lines-");
        Assert.Equal("1", Text("Lines"));
        Assert.Equal("lines- is locked", Scenes.Touch("lines-"));
        Scenes.Touch("maxlines");
        Assert.Equal("25", Text("Lines"));
    }

    [Fact]
    public void HeaderFollowsCoinsLevelAndExperience()
    {
        Play();
        GameInfo.Experience = 0.95f;
        // At 0.95 experience, one spin fills the bar, raising the level to 2 and emptying the bar.
        Scenes.Touch("spin");
        Assert.Equal((GameInfo.Coins.ToString(), "2"), (Text("Coins"), Text("Level")));
        Assert.Equal(0f, Scenes.Find<Image>("LevelBar").fillAmount);
        Scenes.Touch("spin");
        // The next spin at level 2 adds 0.05, matching RiseExperience in RuleTests.
        Assert.Equal(0.05f, Scenes.Find<Image>("LevelBar").fillAmount, 4);
    }

    [Fact]
    public void MusicTogglePausesAndResumesAllSound()
    {
        Play();
        Scenes.Touch("music");
        Assert.True(AudioListener.pause);
        // Switching music off pauses every AudioListener and leaves the toggle unchecked.
        Assert.False(Scenes.Find<Toggle>("music").isOn);
        Scenes.Touch("music");
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void StateSavedAtQuitIsThereAtTheNextLaunch()
    {
        Scenes.Launch();
        (GameInfo.Coins, GameInfo.Level, GameInfo.Experience, GameInfo.IsDepositMade, GameInfo.IsRegistrationComplete) = (1234, 3, 0.5f, 1, 1);
        // Quit saves the state; clearing the scene and calling NewRun resets the statics but keeps
        // the same prefs file, so the second launch loads the saved values.
        Engine.Quit();
        Engine.Scene.Clear();
        NewRun();
        Scenes.Launch();
        Assert.Equal((1234, 3f, 0.5f, 1, 1), (GameInfo.Coins, GameInfo.Level, GameInfo.Experience, GameInfo.IsDepositMade, GameInfo.IsRegistrationComplete));
    }

    [Fact]
    public void WebViewSetsTheSessionBackReportsItsEventsAndSavesTheSessionOnLeaving()
    {
        // A session set before launch is sent as the PHPSESSID cookie when the page loads.
        GameInfo.SessionID = "abc";
        Scenes.Launch();
        Assert.Null(Scenes.Touch("web https://example.com/lobby"));
        Assert.Equal("WebView", Engine.LoadedScene);
        Assert.Contains(string.Join(Environment.NewLine, "AppsFlyer event af_webview_load", "web view shows https://example.com/lobby in 1920x1080",
            "web view loaded https://example.com/lobby with cookies: PHPSESSID=abc", "AppsFlyer event af_target_link_opened"), output.ToString());
        // The cookie is changed while the page is open.
        UniWebView.SetCookie("https://example.com/", "PHPSESSID=xyz", false);
        Assert.DoesNotContain("af_webview_crash", output.ToString());
        // A link that is not a URL logs af_webview_crash, and the session in memory and in saved
        // prefs then takes the cookie's new value.
        Scenes.Touch("web not-a-link");
        Assert.Equal(("xyz", "xyz"), (GameInfo.SessionID, PlayerPrefs.GetString("SessionID", null)));
        Assert.Contains("af_webview_crash", output.ToString());
    }

    void OpenBrowser()
    {
        // An API-19 device makes the game choose the InAppBrowser scene instead of WebView.
        Environment.SetEnvironmentVariable("DEVICE_OS", "Android OS 4.4.2 / API-19 (KOT49H)");
        Scenes.Launch();
        Assert.Null(Scenes.Touch("web https://example.com/"));
        Assert.Equal("InAppBrowser", Engine.LoadedScene);
    }

    [Fact]
    public void BelowApi21TheInAppBrowserOpensTheLinkAndAnEmptyLinkReturnsToLogin()
    {
        OpenBrowser();
        const string opened = "browser opens https://example.com/ titled \"https://example.com/\", top bar hidden";
        Assert.Contains(opened + Environment.NewLine + "AppsFlyer event af_target_link_opened", output.ToString());
        Scenes.Touch("refresh");
        // Refresh opens the page again, so the line appears twice: the split gives one more piece
        // than there are matches.
        Assert.Equal(2, output.ToString().Split(opened).Length - 1);
        Scenes.Touch("web ftp:nothing");
        Assert.Contains("af_webview_crash", output.ToString());
        // A touch with an empty link returns to LoginScene.
        Scenes.Touch("web");
        Assert.Equal("LoginScene", Engine.LoadedScene);
    }

    [Fact]
    public void PingFromThePageRunsThePongScriptAndOtherMessagesNothing()
    {
        OpenBrowser();
        // Only the "ping" message runs the page script.
        Scenes.Touch("js pong");
        Assert.DoesNotContain("browser runs", output.ToString());
        Scenes.Touch("js ping");
        Assert.Contains("browser runs alert('pong!')", output.ToString());
    }

    [Fact]
    public void BrowserOpenerOpensItsPageUnderItsTitleAndClearsTheCache()
    {
        OpenBrowser();
        Scenes.Touch("open");
        Scenes.Touch("clearcache");
        Assert.Contains("browser opens http://www.google.com titled \"InAppBrowser example\"", output.ToString());
        Assert.Contains("browser cache cleared", output.ToString());
    }

    [Fact]
    public void GateOpensAndCloses()
    {
        Scenes.Launch();
        Scenes.Touch("gate");
        // Each gate touch flips whether the gate's collider is enabled.
        Assert.False(Scenes.Find<BoxCollider2D>("Gate").enabled);
        Scenes.Touch("gate");
        Assert.True(Scenes.Find<BoxCollider2D>("Gate").enabled);
    }

    [Fact]
    public void PayAsksForOneOfTheTypedProductAndShowsTheUnpaidAnswer()
    {
        Scenes.Launch();
        Assert.Null(Scenes.Touch("pay gold_pack"));
        // Pay asks for one unit of the product, and the unpaid answer is written out as JSON.
        Assert.Contains("result: {\"product\":\"gold_pack\",\"quantity\":1,\"status\":\"unpaid\"}", output.ToString());
    }
}

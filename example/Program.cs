// The start: does the engine's part for the game's scenes. It builds each scene's objects in code (art is
// blank placeholders), plays frames, turns typed commands into the player's touches and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Seconds of game time per frame; each Step adds this to the engine clock and to
    /// Time.deltaTime, so 50 frames make one second.
    /// </summary>
    public const float Frame = 0.02f;
    /// <summary>
    /// Twenty-five words, one per payline in order (Line1 to Line25); each word has one digit for
    /// each of the five columns, turned into LineItem.ColumnsToCheck by subtracting '0', so "21012"
    /// gives {2, 1, 0, 1, 2}.
    /// </summary>
    const string LinePaths = "11111 22222 00000 21012 01210 22111 00111 11122 11100 21112 01110 12221 10001 "
        + "12121 10101 20202 02020 22022 00200 21212 01010 20002 02220 12021 10201";

    /// <summary>Loads the splash and plays frames until LoginScene is up and waits for the player.</summary>
    public static void Launch()
    {
        // Every name that Load or a script's SceneManager.LoadScene uses must be registered first;
        // Engine.Load logs an unknown name and keeps the current scene.
        Engine.Register("Splash", Splash);
        Engine.Register("LoginScene", Login);
        Engine.Register("GamePlay", GamePlay);
        Engine.Register("WebView", WebView);
        Engine.Register("InAppBrowser", Browser);
        Engine.Load("Splash");
        while (Engine.LoadedScene != "LoginScene") Engine.Step(Frame);
        // Lets LoginScene's Start calls, invokes and coroutines run out before the first screen is
        // printed.
        Settle();
    }

    /// <summary>Plays frames until the game waits for the player again.</summary>
    public static void Settle()
    {
        // The do-while steps at least once, so a load just requested by Touch or an invoke just
        // queued runs before the idle check. The 100000-frame cap, 2000 seconds at 0.02 s a frame,
        // ends the wait in a scene that never goes idle.
        var frames = 0;
        do Engine.Step(Frame);
        while (!(Engine.Idle && ColumnManager.CanSpin) && ++frames < 100000);
    }

    /// <summary>One touch of the player's; returns why nothing happened, or null.</summary>
    public static string Touch(string command)
    {
        var words = command.Split(' ', 2);
        var arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "web":
                GameInfo.TargetLink = arg;
                // LoadScene only records the request; the scene changes on Settle's first Step
                // below.
                SceneManager.LoadScene(GameInfo.Webview);
                break;
            case "js":
                var bridge = UnityEngine.Object.FindObjectOfType<InAppBrowserBridge>();
                if (bridge == null) return "no page here";
                // Feeds the argument to the bridge's listeners as a message sent from the page.
                bridge.onJSCallback.Invoke(arg);
                break;
            case "pay":
                if (UnityEngine.Object.FindObjectOfType<MenuBase>() == null) return "no Pay menu here";
                // Both values wait in GUILayout for the next OnGUI: the first TextField call
                // returns the typed text, and Button("Call Pay") returns true once, then each is
                // cleared.
                GUILayout.Typed = arg;
                GUILayout.Clicked = "Call Pay";
                break;
            case "music":
                var toggle = Find<Toggle>("music");
                if (toggle == null) return "no music toggle here";
                // Negating always changes the value, so the Toggle setter always raises
                // onValueChanged.
                toggle.isOn = !toggle.isOn;
                break;
            default:
                // The object name is the command and argument run together: "level 2" looks up
                // "level2", and "bet+" looks up "bet+".
                var button = Find<Button>(words[0] + arg);
                if (button == null) return "no " + command + " here";
                // Click refuses when the button is disabled or its object is inactive.
                if (!button.Click()) return command + " is locked";
                break;
        }
        // Only accepted touches play frames; refused ones return above with the scene untouched.
        Settle();
        return null;
    }

    /// <summary>
    /// Searches every scene object, inactive ones included, unlike GameObject.Find. Takes the first
    /// object with the name and gives null when there is none or it lacks a T.
    /// </summary>
    public static T Find<T>(string name) where T : class => Engine.Scene.FirstOrDefault(o => o.name == name)?.GetComponent<T>();

    public static string Screen()
    {
        var shown = new List<string>();
        foreach (var o in Engine.Scene)
        {
            // Buttons are listed even on inactive objects, marked locked, so a player can see what
            // Touch would refuse; the parts below list only active objects.
            if (o.GetComponent<Button>() is Button b) shown.Add("[" + o.name + (b.enabled && o.activeSelf ? "]" : " locked]"));
            if (!o.activeSelf) continue;
            if (o.GetComponent<Text>() is Text t) shown.Add(o.name + ": " + t.text);
            if (o.GetComponent<Toggle>() is Toggle g) shown.Add(o.name + (g.isOn ? " on" : " off"));
            // Only the gate carries a BoxCollider2D, so enabled reads as the gate closed.
            if (o.GetComponent<BoxCollider2D>() is BoxCollider2D c) shown.Add(o.name + (c.enabled ? " closed" : " open"));
            // Reel symbols (objects with a SlotItem) are left out, so that only named art such as
            // a level's background is listed.
            if (o.GetComponent<SpriteRenderer>() != null && o.GetComponent<SlotItem>() == null) shown.Add(o.name);
            // The percentage is truncated, not rounded: a fillAmount of 0.375 shows as 37%.
            if (o.name.EndsWith("Bar") && o.GetComponent<Image>() is Image i) shown.Add(o.name + ": " + (int)(i.fillAmount * 100) + "%");
        }
        return "== " + Engine.LoadedScene + " | " + string.Join(" | ", shown) + " | sound " + (AudioListener.pause ? "paused" : "on");
    }

    /// <summary>
    /// The GameObject constructor puts the object in the scene, and the component's Awake waits
    /// until the builder returns.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static Button Button(string name, Action onClick)
    {
        var button = Add<Button>(name);
        // Adds the Image that Button.image reads.
        button.gameObject.AddComponent<Image>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Builds the prefab, then takes it out of the scene so that it gets no frames and is not
    /// shown; only copies made by Instantiate appear.
    /// </summary>
    static GameObject Asset(string name, Action<GameObject> build)
    {
        var prefab = new GameObject(name);
        build(prefab);
        return Engine.Asset(prefab);
    }

    static void Splash()
    {
        var splash = Add<SplashScript>("Splash");
        splash.FillBar = Add<Image>("FillBar");
        splash.LoadTime = 2;
        var reminder = Add<NotificationManager>("NotificationManager");
        reminder.hours = 18;
        reminder.title = "Slots";
        reminder.message = "Your daily spins are waiting";
    }

    static void Login()
    {
        Add<LoginRotate>("LoginRotate");
        Add<GameInfo>("GameInfo");
        // Menu1 to Menu3 get 0, 20000 and 100000, and (GameThemes)i maps 0 to 2 onto Level1 to
        // Level3. Each menu's button is named level1 to level3.
        int[] unlock = { 0, 20000, 100000 };
        for (var i = 0; i < 3; i++)
        {
            var menu = Add<MenuButtons>("Menu" + (i + 1));
            menu.LevelType = (GameThemes)i;
            menu.UnlockAmount = unlock[i];
            menu.Locked = new GameObject("Lock" + (i + 1));
            menu.Active = Button("level" + (i + 1), menu.EnterLevel).gameObject;
        }
        Add<Facebook.Unity.Example.Pay>("Pay");
        var gate = Add<GateScript>("Gate");
        // This collider's enabled flag is what Screen prints as the gate closed or open.
        gate.gameObject.AddComponent<BoxCollider2D>();
        Button("gate", gate.OpenClose);
    }

    static void GamePlay()
    {
        var levels = Enumerable.Range(1, 3).ToArray();
        var selector = Add<LevelSelector>("LevelSelector");
        selector.SlotsCollection = levels.Select(l => Asset("Slot" + l, slot =>
        {
            slot.AddComponent<SpriteRenderer>();
            // Each level's slot prefab carries 14 symbols, symbol0 to symbol13.
            slot.AddComponent<SlotItem>().SpriteArray = Enumerable.Range(0, 14).Select(s => new Sprite { name = "symbol" + s }).ToArray();
        })).ToArray();
        selector.LevelCollection = levels.Select(l => Asset("Level" + l + "Art", art => art.AddComponent<SpriteRenderer>())).ToArray();

        var columns = Add<ColumnManager>("ColumnManager");
        selector.ColumnManager = columns.gameObject;
        columns.gameObject.AddComponent<AudioSource>();
        columns.DebugInfo = true;
        columns.Columns = Enumerable.Range(0, 5).Select(c =>
        {
            var column = Add<ColumnScript>("Column" + (c + 1)).gameObject;
            // The five columns stand 2 units apart, at x = 0, 2, 4, 6 and 8.
            column.transform.position = new Vector3(c * 2f, -1.8f, 0);
            return column;
        }).ToArray();
        columns.Lines = LinePaths.Split(' ').Select((path, i) =>
        {
            var line = Add<LineRenderer>("Line" + (i + 1));
            // Every line starts hidden.
            line.enabled = false;
            line.gameObject.AddComponent<LineItem>().ColumnsToCheck = path.Select(row => row - '0').ToArray();
            return line.gameObject;
        }).ToArray();
        Button("spin", columns.Spin);

        var table = Add<DetectWinningTable>("PayTable");
        table.gameObject.AddComponent<AudioSource>();
        table.NotifyText = Add<Text>("Notify");
        table.FullWinningsText = Add<Text>("WinText");
        table.CoinSound = Add<AudioSource>("CoinSound");
        // The pay table holds the same 25 line objects as ColumnManager, not copies.
        table.Lines = columns.Lines.ToList();
        table.Coins = new[] { Add<ParticleSystem>("CoinBurst") };
        columns.PayTable = table.gameObject;
        // Scripts find this object by its tag, and only while it is active.
        Add<Animator>("FreeSpin").gameObject.tag = "FreeSpin";

        var header = Add<HeaderBar>("HeaderBar");
        header.CoinText = Add<Text>("Coins");
        header.LevelBarText = Add<Text>("Level");
        header.LevelBarFill = Add<Image>("LevelBar").gameObject;

        var bet = Add<BetButtonsController>("BetButtons");
        bet.BetAmount = new[] { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000 };
        bet.BetText = Add<Text>("Bet");
        bet.TotalBet = Add<Text>("TotalBet");
        bet.Minus = Button("bet-", bet.Down);
        bet.Plus = Button("bet+", bet.Up);

        var lines = Add<LineButtonsController>("LineButtons");
        lines.LineText = Add<Text>("Lines");
        lines.Minus = Button("lines-", lines.Down);
        lines.Plus = Button("lines+", lines.Up);
        Button("maxlines", lines.MaxLines);

        var settings = Add<SettingsPanelController>("Settings");
        settings.MusicButton = Add<Toggle>("music");
        // The toggle's new value is ignored; each change just calls ToggleMusic.
        settings.MusicButton.onValueChanged.AddListener(on => settings.ToggleMusic());
        Add<BottomBar>("BottomBar");
        // Load clears the previous scene, so GamePlay needs its own GameInfo, separate from
        // LoginScene's.
        Add<GameInfo>("GameInfo");
    }

    static void WebView()
    {
        var manager = Add<WebViewManager>("WebViewManager");
        // The web view sits on the manager's own object and is removed with it when the scene
        // changes.
        manager.webView = manager.gameObject.AddComponent<UniWebView>();
        Button("refresh", manager.Refresh);
    }

    static void Browser()
    {
        Add<InAppBrowserBridge>("InAppBrowserBridge");
        Button("refresh", Add<InAppBrowserRenderer>("InAppBrowserRenderer").RefreshPage);
        Add<JSExecute>("JSExecute");
        var opener = Add<BrowserOpener>("BrowserOpener");
        Button("open", opener.OnButtonClicked);
        Button("clearcache", opener.OnClearCacheClicked);
    }
}

public static class Program
{
    public static void Main()
    {
        Scenes.Launch();
        Console.WriteLine(Scenes.Screen());
        string command;
        // Input ends at end of stream (ReadLine gives null) or at "quit". Trimming lets " spin "
        // match "spin".
        while ((command = Console.ReadLine()?.Trim()) != null && command != "quit")
        {
            // Blank lines are skipped without printing the screen again.
            if (command.Length == 0) continue;
            var refused = Scenes.Touch(command);
            if (refused != null) Console.WriteLine(refused);
            Console.WriteLine(Scenes.Screen());
        }
        // Sends OnApplicationQuit to the enabled behaviours of active objects, so their last save
        // runs before exit.
        Engine.Quit();
    }
}

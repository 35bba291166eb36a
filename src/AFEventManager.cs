using System.Collections.Generic;

/// <summary>
/// Sends the game's custom events (GameInfo.AFCustomEvents) to AppsFlyer.
/// </summary>
public static class AFEventManager
{
    public static void TrackGameplayLaunch()
    {
        Send(GameInfo.AFCustomEvents.GAMEPLAY_OPENED);
    }

    public static void TrackWebViewLoad()
    {
        Send(GameInfo.AFCustomEvents.WEBVIEW_LOAD);
    }

    public static void TrackWebViewCrash()
    {
        Send(GameInfo.AFCustomEvents.WEBVIEW_CRASH);
    }

    /// <summary>
    /// The page-loaded listener: only the first page loaded counts as the target link opened.
    /// </summary>
    public static void OnPageFinishedLoad(string url)
    {
        if (GameInfo.IsTargetLinkOpened == 1) return;
        GameInfo.IsTargetLinkOpened = 1;
        Send(GameInfo.AFCustomEvents.TARGET_LINK_OPENED);
    }

    /// <summary>
    /// Joins the web view's page-finished and load-error events, as InAppBrowserRenderer joins its bridge's.
    /// </summary>
    public static void HandleWebViewEvents(UniWebView webView)
    {
        webView.OnPageFinished += (view, statusCode, url) => OnPageFinishedLoad(url);
        webView.OnPageErrorReceived += (view, errorCode, errorMessage) => TrackWebViewCrash();
    }

    static void Send(string eventName)
    {
        AppsFlyer.sendEvent(eventName, new Dictionary<string, string>());
    }
}

/*
 * Shows the target link full screen in a UniWebView and keeps its PHPSESSID cookie across runs.
 * Start works out the site root, restores the saved cookie or seeds one, then loads the page. On
 * quit or destroy the cookie is read back and saved. If loading throws, a crash is reported and
 * the login scene is loaded.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class WebViewManager : MonoBehaviour
{
    string baseUrl;

    public UniWebView webView;

    void SetBaseUrl(string link)
    {
        // The lazy match stops at the first slash after the scheme, so it keeps only the scheme,
        // the host and that slash.
        const string pattern = "(http(s)?://.*?/)";
        var match = Regex.Match(link, pattern);

        if (match.Groups.Count > 1)
        {
            baseUrl = match.Groups[1].ToString();
        }
    }

    void Start()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
        SetBaseUrl(GameInfo.TargetLink);
        LoadSession();
        AFEventManager.TrackWebViewLoad();
        if (!OpenWebView(GameInfo.TargetLink))
        {
            AFEventManager.TrackWebViewCrash();
            SceneManager.LoadScene("LoginScene");
            return;
        }
        AFEventManager.HandleWebViewEvents(webView);
    }

    private void OnApplicationQuit()
    {
        SaveWebViewSettings();
    }

    private void OnDestroy()
    {
        SaveWebViewSettings();
    }

    public void Refresh()
    {
        webView.Reload();
    }

    void SaveWebViewSettings()
    {
        // This runs on both quit and destroy, so the value saved last is the one that was current
        // then.
        GameInfo.SessionID = UniWebView.GetCookie(baseUrl, "PHPSESSID", false);
        GameInfo.SaveData();
    }

    void LoadSession()
    {
        if (!string.IsNullOrEmpty(GameInfo.SessionID))
        {
            UniWebView.SetCookie(baseUrl, "PHPSESSID=" + GameInfo.SessionID, false);
        }
        else
        {
            // With no saved ID, the cookie the web view already holds for the site is read and
            // stored first, then written back.
            SaveWebViewSettings();
            UniWebView.SetCookie(baseUrl, "PHPSESSID=" + GameInfo.SessionID, false);
        }
    }

    bool OpenWebView(string url)
    {
        try
        {
            webView.Frame = new Rect(0, 0, Screen.width, Screen.height);
            webView.Load(url, false);
            webView.Show(false, UniWebViewTransitionEdge.None, 0.1f, null);
        }
        catch
        {
            // An exception from any of the three steps counts as failure, which makes Start fall
            // back to the login scene.
            return false;
        }
        return true;
    }
}

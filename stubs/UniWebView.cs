// Stand-in for the UniWebView plug-in (a native web view): it loads nothing. An absolute http or https URL
// counts as loaded, anything else as a load error; both are told on a later frame, as a web view does.
// The cookie store is the app's one, kept by host.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum UniWebViewTransitionEdge { None }

public class UniWebView : MonoBehaviour
{
    static readonly Dictionary<string, Dictionary<string, string>> cookies = new Dictionary<string, Dictionary<string, string>>();
    string url;
    public Rect Frame;
    public event Action<UniWebView, int, string> OnPageFinished;
    public event Action<UniWebView, int, string> OnPageErrorReceived;

    public void Load(string url, bool skipEncoding)
    {
        this.url = url;
        Invoke("Loaded", 0);
    }

    public void Reload() => Load(url, false);

    public void Show(bool fade, UniWebViewTransitionEdge edge, float duration, Action completionHandler) =>
        Debug.Log("web view shows " + url + " in " + Frame.width + "x" + Frame.height);

    void Loaded()
    {
        var loaded = IsWebUrl(url);
        Debug.Log("web view " + (loaded ? "loaded " : "failed to load ") + url + " with cookies: "
            + string.Join("; ", Jar(url).Select(c => c.Key + "=" + c.Value)));
        if (loaded) OnPageFinished?.Invoke(this, 200, url);
        else OnPageErrorReceived?.Invoke(this, -1, "cannot load " + url);
    }

    internal static bool IsWebUrl(string url) =>
        Uri.TryCreate(url, UriKind.Absolute, out var u) && (u.Scheme == "http" || u.Scheme == "https");

    static Dictionary<string, string> Jar(string url)
    {
        var host = Uri.TryCreate(url, UriKind.Absolute, out var u) ? u.Host : url ?? "";
        if (!cookies.TryGetValue(host, out var jar)) cookies[host] = jar = new Dictionary<string, string>();
        return jar;
    }

    /// <summary>Sets a "name=value" cookie for the URL's host.</summary>
    public static void SetCookie(string url, string cookie, bool skipEncoding)
    {
        var pair = cookie.Split('=', 2);
        Jar(url)[pair[0].Trim()] = pair.Length > 1 ? pair[1] : "";
    }

    public static string GetCookie(string url, string key, bool skipEncoding) =>
        Jar(url).TryGetValue(key, out var value) ? value : "";
}

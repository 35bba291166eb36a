// Stand-in for the InAppBrowser plug-in (a native browser): it opens nothing. A page counts as loaded or
// as an error as in the UniWebView stand-in, and is reported through the scene's InAppBrowserBridge.
using UnityEngine;
using UnityEngine.Events;

public static class InAppBrowser
{
    public class DisplayOptions
    {
        public bool displayURLAsPageTitle, hidesTopBar, shouldUseWideViewPort, androidBackButtonCustomBehaviour, mixedContentCompatibilityMode;
        public string pageTitle;
    }

    public static void OpenURL(string URL, DisplayOptions displayOptions)
    {
        Debug.Log("browser opens " + URL + " titled \"" + (displayOptions.displayURLAsPageTitle ? URL : displayOptions.pageTitle) + "\""
            + (displayOptions.hidesTopBar ? ", top bar hidden" : ""));
        var bridge = Object.FindObjectOfType<InAppBrowserBridge>();
        if (UniWebView.IsWebUrl(URL)) bridge?.onBrowserFinishedLoading.Invoke(URL);
        else bridge?.onBrowserFinishedLoadingWithError.Invoke(URL, "cannot load " + URL);
    }

    public static void ExecuteJS(string JSCommand) => Debug.Log("browser runs " + JSCommand);
    public static void ClearCache() => Debug.Log("browser cache cleared");
}

public class InAppBrowserBridge : MonoBehaviour
{
    public UnityEvent<string> onBrowserFinishedLoading = new UnityEvent<string>();
    public UnityEvent<string, string> onBrowserFinishedLoadingWithError = new UnityEvent<string, string>();
    public UnityEvent<string> onJSCallback = new UnityEvent<string>();
}

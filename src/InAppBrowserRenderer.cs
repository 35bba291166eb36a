/*
 * Opens the target link in a native in-app browser and reports its loading to analytics. On start
 * it unlocks rotation, builds the display options, and connects the scene bridge's load-finished
 * and load-error events to the event tracker. If the link is empty it sends the player to the
 * login scene instead. The options are built only in Start, so RefreshPage depends on Start having
 * run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InAppBrowserRenderer : MonoBehaviour
{
    private InAppBrowser.DisplayOptions _options;

    private void Start()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
        _options =
            new InAppBrowser.DisplayOptions
            {
                displayURLAsPageTitle = true,
                hidesTopBar = true,
                shouldUseWideViewPort = true,
                androidBackButtonCustomBehaviour = true,
                mixedContentCompatibilityMode = true
            };
        // FindObjectOfType returns null when no bridge is in the scene, and the next line would
        // then throw.
        InAppBrowserBridge bridge = FindObjectOfType<InAppBrowserBridge>();
        bridge.onBrowserFinishedLoading.AddListener(AFEventManager.OnPageFinishedLoad);
        // The URL and error text are ignored; only a crash event is reported.
        bridge.onBrowserFinishedLoadingWithError.AddListener(finishError);

        // With no link there is nothing to open, so control returns to the login scene.
        if (GameInfo.TargetLink == string.Empty)
        {
            SceneManager.LoadScene(GameInfo.LoginScene);
            return;
        }
        InAppBrowser.OpenURL(GameInfo.TargetLink, _options);
        AFEventManager.TrackWebViewLoad();
    }

    private void Update()
    {
    }

    public void RefreshPage()
    {
        InAppBrowser.OpenURL(GameInfo.TargetLink, _options);
    }

    private void finishError(string url, string error)
    {
        AFEventManager.TrackWebViewCrash();
    }
}

using UnityEngine;

public class BrowserOpener : MonoBehaviour
{
	public string pageToOpen = "http://www.google.com";
	
	/// <summary>
	/// Opens pageToOpen in the in-app browser, showing a fixed title instead of the page URL.
	/// </summary>
	public void OnButtonClicked()
	{
		InAppBrowser.DisplayOptions options = new InAppBrowser.DisplayOptions();
		// enable this option to output the URL on top of the view
		options.displayURLAsPageTitle = false;
		// set the page title
		options.pageTitle = "InAppBrowser example";
		// open URL
		InAppBrowser.OpenURL(pageToOpen, options);
	}

	public void OnClearCacheClicked()
	{
		InAppBrowser.ClearCache();
	}
}

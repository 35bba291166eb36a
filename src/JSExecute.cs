using UnityEngine;

public class JSExecute : MonoBehaviour
{
	public string javaScriptCode = "alert('pong!')";
	
	/// <summary>
	/// Subscribes only once, in Start, so the InAppBrowserBridge must already exist in the scene by
	/// then.
	/// </summary>
	void Start()
	{
		// get the InAppBrowserBridge object to subscribe to its events
		InAppBrowserBridge inAppBrowser = GameObject.FindObjectOfType<InAppBrowserBridge>();
		// subscribe to the onJSCallback event using a simple method implemented below
		inAppBrowser.onJSCallback.AddListener(OnMessageFromJS);
	}
	
	// simple event listener method that gets notified every time we get a 
	// communication from within the webpage JavaScript.
	private void OnMessageFromJS(string jsMessage)
	{
		// check if the message is what we are expecting
		if (jsMessage.Equals("ping"))
		{
			// Only an exact, case-sensitive "ping" reaches this point; every other message is
			// ignored.
			Debug.Log("Ping message received!");
			// send a response back to the browser by executing JS pong message
			// and use the inAppBrowser instance to trigger it
			InAppBrowser.ExecuteJS(javaScriptCode);
		}
	}
	
}

// Stand-in for the AppsFlyer analytics SDK: an event is printed, not sent.
using System.Collections.Generic;

public class AppsFlyer
{
    public static void sendEvent(string eventName, Dictionary<string, string> eventValues) =>
        UnityEngine.Debug.Log("AppsFlyer event " + eventName);
}

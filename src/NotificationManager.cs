using UnityEngine;

public class NotificationManager : MonoBehaviour
{
    public int hours;
    public int minutes;
    public int seconds;
    public string title;
    public string message;
    // Start is called before the first frame update
    void Start()
    {
        // Builds an Android Java class, so this only runs on Android builds.
        AndroidJavaObject notifPlugin = new AndroidJavaObject("com.wakeup.custom_push_notifications.DailyNotifyPlugin");
        // Init is called before the time and appearance are set.
        notifPlugin.Call("Init");
        // Daily reminder time comes from the inspector fields.
        notifPlugin.Call("SetNotifyTime", hours, minutes, seconds);
        notifPlugin.Call("SetNotifyAppearance", title, message);
        // Releases the native reference once the reminder is handed over.
        notifPlugin.Dispose();
    }

}

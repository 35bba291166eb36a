/*
 * Holds game-wide state in static fields that scenes and scripts read and change directly.
 * LoadData fills them from PlayerPrefs, using each field's current value as the default when no
 * key is stored, and picks a web view type from the Android API level. SaveData writes them back
 * and runs whenever this component is destroyed or the application quits.
 */
using System.Linq;
using UnityEngine;

public class GameInfo : MonoBehaviour
{

    public static GameThemes LevelTheme = new GameThemes();
    public static string TargetLink;
    public static string RedirectLink;
    public static bool IPCorrect = false;
    public static int IsTargetLinkOpened;
    public static int IsDepositMade;
    public static int IsRegistrationComplete;

    public static string SessionID;

    public static int Coins = 50000, FirstTimePlayer = 1;
    public static float Level = 1, Experience;
    public static bool FreeSpin;
    /// <summary>
    /// BetAmount is an index into BetButtonsController.BetAmount, not a coin value; BetNumber
    /// receives the total bet after it is capped at Coins.
    /// </summary>
    public static int BetLines = 25, BetAmount, BetNumber;
    public static string LoginScene = "LoginScene";
    public static int AndroidVersion;

    public static class AFCustomEvents
    {
        public static string TARGET_LINK_OPENED = "af_target_link_opened";
        public static string WEBVIEW_LOAD = "af_webview_load";
        public static string WEBVIEW_CRASH = "af_webview_crash";
        public static string REPEATED_SIGNUP = "af_repetaed_signup";
        public static string REPEATED_PAYMENT = "af_repetaed_payment";
        public static string GAMEPLAY_OPENED = "af_game_play_opened";
        public static string DEFERRED_SUCCESS = "af_deferred_success";
        public static string DEFERRED_ERROR = "af_deferred_error";
    }

    public static string Webview;
    public static bool RequestSuccessful = false;

    public static string RequestLink = "WebView";
    public static bool MusicMuted = false;

    public static void RiseExperience()
    {
        // Gains shrink as Level grows: at level 1 each call adds 0.1, so about ten calls level up;
        // at level 2 each adds 0.05, needing about twenty.
        Experience += (0.1f / Level);
        if (Experience >= 1)
        {
            Level += 1;
            Experience = 0;
        }
    }

    public static void LoadData()
    {        
        SessionID = PlayerPrefs.GetString("SessionID", SessionID);        
        FirstTimePlayer = PlayerPrefs.GetInt("FirstTimePlayer", FirstTimePlayer);
        Coins = PlayerPrefs.GetInt("Coins", Coins);
        IsDepositMade = PlayerPrefs.GetInt("IsDepositMade", IsDepositMade);
        IsRegistrationComplete = PlayerPrefs.GetInt("IsRegistrationComplete", IsRegistrationComplete);

        Level = PlayerPrefs.GetFloat("Level", Level);
        Experience = PlayerPrefs.GetFloat("Experience", Experience);

        int v = GetAndroidVersion();                
        // API levels 1 to 20 select InAppBrowser; anything else, including the -1 returned when no
        // API marker is found, selects WebView.
        Webview = (v > 0 && v < 21) ? "InAppBrowser" : "WebView";
    }

    private static int GetAndroidVersion()
    {
        int ver = -1;
        string os = SystemInfo.operatingSystem;                 // Android OS 7.0.0 / API-24 (...)
        int start = os.IndexOf("API-", System.StringComparison.Ordinal);
        // Returns -1 when the marker is missing or fewer than two characters follow it, because
        // exactly six characters are cut out.
        if (start < 0 || start + 6 > os.Length)
            return ver;
        string subString = os.Substring(start, 6);              // "API-24"        
        ver = int.Parse(subString.Split('-').Last());
        return ver;
    }

    public static void SaveData()
    {
        // A null or empty session ID is not written, so it cannot overwrite one stored earlier.
        if (!string.IsNullOrEmpty(SessionID))
        {
            PlayerPrefs.SetString("SessionID", SessionID);
        }

        PlayerPrefs.SetInt("Coins", Coins);
        PlayerPrefs.SetInt("IsDepositMade", IsDepositMade);
        PlayerPrefs.SetInt("IsRegistrationComplete", IsRegistrationComplete);
        PlayerPrefs.SetFloat("Level", Level);
        PlayerPrefs.SetFloat("Experience", Experience);
        PlayerPrefs.Save();
    }
   
    void OnDestroy()
    {
        SaveData();
    }

    void OnApplicationQuit()
    {
        SaveData();
    }
    
}

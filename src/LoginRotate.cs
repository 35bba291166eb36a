/*
 * Locks the screen to landscape and reports a gameplay launch.
 */
using UnityEngine;

public class LoginRotate : MonoBehaviour
{
    private void Start()
    {
        Screen.orientation = ScreenOrientation.Landscape;
        AFEventManager.TrackGameplayLaunch();
    }

}

using UnityEngine;
using UnityEngine.UI;

public class SettingsPanelController : MonoBehaviour
{
    public Toggle MusicButton;
    
    // Start is called before the first frame update
    void Start()
    {
        // The toggle is on when music plays, the inverse of MusicMuted.
        MusicButton.isOn = !GameInfo.MusicMuted;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ToggleMusic()
    {
        GameInfo.MusicMuted = !MusicButton.isOn;
        // Pauses every sound through the listener.
        AudioListener.pause = GameInfo.MusicMuted;
    }
}

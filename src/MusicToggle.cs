/*
 * Sets the toggle from MusicOn (on when unset), writes that value back once, then saves MusicOn
 * whenever the player changes the toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicToggle : MonoBehaviour
{
    public Toggle toggle;

    private void Start()
    {
        bool isMusicOn = PlayerPrefs.GetInt("MusicOn", 1) == 1;
        toggle.isOn = isMusicOn;
        ToggleMusic(isMusicOn);

        toggle.onValueChanged.AddListener(ToggleMusic);
    }

    private void ToggleMusic(bool isMusicOn)
    {
        PlayerPrefs.SetInt("MusicOn", isMusicOn ? 1 : 0);
        PlayerPrefs.Save();
    }
}

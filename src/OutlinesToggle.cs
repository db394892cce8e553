using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Binds a UI toggle to the "Outline" setting, defaulting to on.
/// </summary>
public class OutlinesToggle : MonoBehaviour
{
    public Toggle toggle;

    private void Start()
    {
        bool ExtraLocksOn = PlayerPrefs.GetInt("Outline", 1) == 1;
        toggle.isOn = ExtraLocksOn;
        // Stores the current value at start so a missing key gets saved as 1.
        ToggleMusic(ExtraLocksOn);

        toggle.onValueChanged.AddListener(ToggleMusic);
    }

    private void ToggleMusic(bool ExtraLocksOn)
    {
        PlayerPrefs.SetInt("Outline", ExtraLocksOn ? 1 : 0);
        PlayerPrefs.Save();
    }
}

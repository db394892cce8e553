/*
 * Sets the toggle from the saved Outline setting (on when unset), writes it back once, then saves
 * Outline whenever the toggle changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutlinesToggle : MonoBehaviour
{
    public Toggle toggle;

    private void Start()
    {
        bool isOutlineOn = PlayerPrefs.GetInt("Outline", 1) == 1;
        toggle.isOn = isOutlineOn;
        ToggleOutline(isOutlineOn);

        toggle.onValueChanged.AddListener(ToggleOutline);
    }

    private void ToggleOutline(bool isOutlineOn)
    {
        PlayerPrefs.SetInt("Outline", isOutlineOn ? 1 : 0);
        PlayerPrefs.Save();
    }
}

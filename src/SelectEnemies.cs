/*
 * Loads the saved enemy choices into the UI, writes each back once, then saves each control
 * whenever it changes. MomOn holds the dropdown's option index and defaults to 0, while BabyOn and
 * GrannyOn default to on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectEnemies : MonoBehaviour
{
    public Dropdown MomToggle;
    public Toggle BabyToggle;
    public Toggle GrannyToggle;

    private void Start()
    {
        int isMomOn = PlayerPrefs.GetInt("MomOn");
        bool isBabyOn = PlayerPrefs.GetInt("BabyOn", 1) == 1;
        bool isGrannyOn = PlayerPrefs.GetInt("GrannyOn", 1) == 1;
        MomToggle.value = isMomOn;
        BabyToggle.isOn = isBabyOn;
        GrannyToggle.isOn = isGrannyOn;
        ToggleMom(isMomOn);
        ToggleBaby(isBabyOn);
        ToggleGranny(isGrannyOn);

        MomToggle.onValueChanged.AddListener(ToggleMom);
        BabyToggle.onValueChanged.AddListener(ToggleBaby);
        GrannyToggle.onValueChanged.AddListener(ToggleGranny);
    }

    private void ToggleMom(int isMomOn)
    {
        // The argument is replaced by the dropdown's current value, which is what gets stored.
        isMomOn = MomToggle.value;
        PlayerPrefs.SetInt("MomOn", isMomOn);
        PlayerPrefs.Save();
    }
    private void ToggleBaby(bool isBabyOn)
    {
        PlayerPrefs.SetInt("BabyOn", isBabyOn ? 1 : 0);
        PlayerPrefs.Save();
    }
    private void ToggleGranny(bool isGrannyOn)
    {
        PlayerPrefs.SetInt("GrannyOn", isGrannyOn ? 1 : 0);
        PlayerPrefs.Save();
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Binds a UI toggle to the "Nightmare" setting, which defaults to off.
/// </summary>
public class NightmareToggle : MonoBehaviour
{
    public Toggle nightmareToggle;

    private void Start()
    {
        // PlayerPrefs'ten checkbox durumunu al
        if (PlayerPrefs.HasKey("Nightmare"))
        {
            bool nightmareEnabled = PlayerPrefs.GetInt("Nightmare") == 1;
            nightmareToggle.isOn = nightmareEnabled;
        }
        else
        {
            // Stores the default so the key exists afterwards; this write is not saved to disk
            // until a later Save.
            PlayerPrefs.SetInt("Nightmare", 0); // Varsayılan olarak kapalı
            nightmareToggle.isOn = false;
        }

        // nightmareToggle'ın değer değişikliğine yanıt verecek olan yöntemi ekle
        nightmareToggle.onValueChanged.AddListener(delegate
        {
            ToggleValueChanged(nightmareToggle);
        });
    }

    /// <summary>
    /// Stores 1 for on and 0 for off, then saves at once so the choice survives a crash.
    /// </summary>
    private void ToggleValueChanged(Toggle change)
    {
        // Checkbox durumunu PlayerPrefs'e kaydet
        if (change.isOn)
        {
            PlayerPrefs.SetInt("Nightmare", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Nightmare", 0);
        }

        PlayerPrefs.Save(); // Değişikliği kalıcı olarak kaydet
    }
}

/*
 * Applies the saved FPS and VSYNC settings. FPS shows or hides the FPS object, and VSYNC sets
 * vSyncCount to 1 or 0; both count as on when the key is unset. With Menu true, both are reapplied
 * every frame so menu changes take effect at once. With Menu false, they are applied once in
 * Start.
 */
using UnityEngine;

public class LoadExtraOptions : MonoBehaviour
{
    public GameObject FPS;
    public bool Menu;

    void Update()
    {
        if (Menu == true)
        {
            if (PlayerPrefs.GetInt("FPS", 1) == 1)
            {
                FPS.SetActive(true);
            }
            else
            {
                FPS.SetActive(false);
            }
        }
        if (Menu == true)
        {
            if (PlayerPrefs.GetInt("VSYNC", 1) == 1)
            {
                QualitySettings.vSyncCount = 1;
            }
            else
            {
                QualitySettings.vSyncCount = 0;
            }
        }
    }

    private void Start()
    {
        if (Menu == false)
        {
            if (PlayerPrefs.GetInt("FPS", 1) == 1)
            {
                FPS.SetActive(true);
            }
            else
            {
                FPS.SetActive(false);
            }
        }
        if (Menu == false)
        {
            if (PlayerPrefs.GetInt("VSYNC", 1) == 1)
            {
                QualitySettings.vSyncCount = 1;
            }
            else
            {
                QualitySettings.vSyncCount = 0;
            }
        }
    }
}

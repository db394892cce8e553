using UnityEngine;

/// <summary>
/// Shows or hides the fog object from the saved "Fog" setting, re-read every frame, with a missing
/// key meaning on.
/// </summary>
public class LoadFog : MonoBehaviour
{
    public GameObject Obje;
    // Update is called once per frame
    void  Update()
    {
        if (PlayerPrefs.GetInt("Fog", 1) == 1)
        {
            Obje.SetActive(true);
        }
        else
        {
            Obje.SetActive(false);
        }
    }
}

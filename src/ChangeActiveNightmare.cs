/*
 * Shows or hides Obje from the stored Nightmare preference. Non-menu objects read it once in
 * Start, while menu objects read it again every frame, so a change shows at once.
 */
using UnityEngine;

public class ChangeActiveNightmare : MonoBehaviour
{
  public GameObject Obje;
  public bool Menu;
  private AudioSource Sound;

  private void Start()
  {
    Sound = GetComponent<AudioSource>();
    // With no saved Nightmare key nothing is changed, so Obje keeps the active state it has in the
    // scene.
    if (PlayerPrefs.HasKey("Nightmare") && !Menu)
    {
      if (PlayerPrefs.GetInt("Nightmare") == 1)
      {
        SetNightmareTextures();
      }
      else
      {
        SetNormalTextures();
      }
    }
  }

  private void SetNightmareTextures()
  {
    Obje.SetActive(true);
  }

  private void SetNormalTextures()
  {
    Obje.SetActive(false);
  }

  private void Update()
  {
    if (PlayerPrefs.HasKey("Nightmare") && Menu)
    {
      if (PlayerPrefs.GetInt("Nightmare") == 1)
      {
        SetNightmareTextures();
      }
      else
      {
        SetNormalTextures();
      }
    }
  }
}

/*
 * Picks the Normal or Nightmare clip for this AudioSource from the stored Nightmare preference,
 * only when Menu is set. It starts playback again only when the mode switches, not on every frame.
 */
using UnityEngine;

public class ChangeMusicNightmare : MonoBehaviour
{
  public AudioClip Normal;
  public AudioClip Nightmare;
  public bool Menu;
  /// <summary>
  /// Played and Played2 mark which clip was started last; each setter clears the other flag, so
  /// switching back plays that clip again.
  /// </summary>
  public bool Played;
  public bool Played2;
  private AudioSource Sound;

  private void Start()
  {
    Sound = GetComponent<AudioSource>();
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

  private void SetNightmareTextures()
  {
    Sound.clip = Nightmare;
    if (Played == false)
    {
      Played2 = false;
      Played = true;
      Sound.Play();
    }
  }

  private void SetNormalTextures()
  {
    Sound.clip = Normal;
    if (Played2 == false)
    {
      Played2 = true;
      Played = false;
      Sound.Play();
    }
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

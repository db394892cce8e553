/*
 * Swaps the main textures of this object's materials between a normal set and a nightmare set,
 * according to the stored Nightmare preference. Non-menu objects apply the choice once in Start.
 * Menu objects apply it again in every Update, so a change to the preference shows immediately.
 */
using UnityEngine;

public class ChangeTexturesNightmare : MonoBehaviour
{
  public Texture normalTextureMain;
  public Texture normalTextureSecondary;
  public Texture normalTextureTertiary;
  public bool Menu;
  public Texture nightmareTextureMain;
  public Texture nightmareTextureSecondary;
  public Texture nightmareTextureTertiary;
  private Renderer objRenderer;

  private void Start()
  {
    objRenderer = GetComponent<Renderer>();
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
    // A renderer with three or more materials gets one texture in each of its first three slots,
    // and any further slots are left as they are. A renderer with fewer gets only the main texture
    // on its first material.
    if (objRenderer.materials.Length >= 3)
    {
      objRenderer.materials[0].mainTexture = nightmareTextureMain;
      objRenderer.materials[1].mainTexture = nightmareTextureSecondary;
      objRenderer.materials[2].mainTexture = nightmareTextureTertiary;
    }
    else
    {
      objRenderer.material.mainTexture = nightmareTextureMain;
    }
  }

  private void SetNormalTextures()
  {
    if (objRenderer.materials.Length >= 3)
    {
      objRenderer.materials[0].mainTexture = normalTextureMain;
      objRenderer.materials[1].mainTexture = normalTextureSecondary;
      objRenderer.materials[2].mainTexture = normalTextureTertiary;
    }
    else
    {
      // This is the same slot that renderer.material targets in the nightmare branch: the first
      // material.
      objRenderer.materials[0].mainTexture = normalTextureMain; // Assuming only one material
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

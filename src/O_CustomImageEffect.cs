/*
 * Copies each rendered camera frame through imageEffect, or unchanged when none is set, also in
 * edit mode.
 */
using UnityEngine;

[ExecuteAlways]
public class O_CustomImageEffect : MonoBehaviour
{
    public Material imageEffect;

    private void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        if (imageEffect != null)
        {
            Graphics.Blit(src, dest, imageEffect);
        }
        else
        {
            Graphics.Blit(src, dest);
        }
    }
}

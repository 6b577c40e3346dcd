/*
 * Two components pass frames to BaseCRTEffect's processing. One does it from Unity's OnRenderImage
 * on a camera. The other processes the camera texture after the camera renders, with a null
 * destination.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/CRT/Ultimate CRT")]
public class CRTEffect : BaseCRTEffect
{
    void OnRenderImage(RenderTexture src, RenderTexture dest) { ProcessEffect(src, dest);}
}

[AddComponentMenu("Image Effects/CRT/Ultimate CRT (standalone)")]
public class StandaloneCRTEffect : BaseCRTEffect
{
    protected override RenderTexture CreateCameraTexture(RenderTexture currentCameraTexture)
    {
        var cameraTexture = base.CreateCameraTexture(currentCameraTexture);
        // If the base class returns null, it falls back to a screen-sized texture with no depth
        // buffer.
        return cameraTexture != null ? cameraTexture : new RenderTexture(Screen.width, Screen.height, 0);
    }

    protected override void OnCameraPostRender(Texture texture)
    {
        ProcessEffect(texture, null);
    }
}

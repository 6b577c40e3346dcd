// Stand-in for the Ultimate CRT base effect: each frame's render steps call the subclass hooks; nothing is drawn.
using UnityEngine;

public class BaseCRTEffect : MonoBehaviour
{
    /// <summary>How many times ProcessEffect ran, with its last source and destination (null = the screen).</summary>
    public int processedCount;
    public Texture lastSource;
    public RenderTexture lastDestination;

    RenderTexture cameraTexture;

    /// <summary>Applies the CRT effect from source to destination (null = the screen); here it only blits.</summary>
    protected void ProcessEffect(Texture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination);
        processedCount++;
        lastSource = source;
        lastDestination = destination;
    }

    /// <summary>The texture the camera renders into: the current one while it matches the screen, else null.</summary>
    protected virtual RenderTexture CreateCameraTexture(RenderTexture currentCameraTexture)
    {
        bool fits = currentCameraTexture != null && currentCameraTexture.width == Screen.width && currentCameraTexture.height == Screen.height;
        return fits ? currentCameraTexture : null;
    }

    /// <summary>Called after the camera has rendered into its texture.</summary>
    protected virtual void OnCameraPostRender(Texture texture)
    {
    }

    // Unity renders cameras after LateUpdate; the engine stand-in sends only OnWillRenderObject and OnRenderImage, so these steps run here.
    void LateUpdate()
    {
        PrepareCameraTexture();
        if (cameraTexture != null)
        {
            OnCameraPostRender(cameraTexture);
        }
    }

    // Before rendering: the camera (if on this object) is pointed at the texture, made anew when needed.
    void PrepareCameraTexture()
    {
        Camera cam = GetComponent<Camera>();
        cameraTexture = CreateCameraTexture(cam != null ? cam.targetTexture : cameraTexture);
        if (cam != null && cameraTexture != null)
        {
            cam.targetTexture = cameraTexture;
        }
    }
}

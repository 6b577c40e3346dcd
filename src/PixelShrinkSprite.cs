using UnityEngine;

/// <summary>
/// Shows the sprite shrink whole pixels narrower and shorter than it is, down to nothing.
/// </summary>
public class PixelShrinkSprite : MonoBehaviour
{
    // Raised step by step by SpaceShipDrift; only the whole part counts, so 2.7 shrinks by 2.
    public float shrink = 0f;

    private Vector3 startScale;

    private void Awake()
    {
        startScale = transform.localScale;
    }

    /// <summary>
    /// Counts in the sprite's own pixels: a 32-pixel-wide sprite with shrink 8 shows at 24/32 of
    /// its starting scale.
    /// </summary>
    private void LateUpdate()
    {
        Rect rect = transform.GetComponent<SpriteRenderer>().sprite.rect;
        int pixels = Mathf.FloorToInt(shrink);
        float widthScale = Mathf.Max(0f, rect.width - pixels) / rect.width;
        float heightScale = Mathf.Max(0f, rect.height - pixels) / rect.height;
        transform.localScale = new Vector3(startScale.x * widthScale, startScale.y * heightScale, startScale.z);
    }
}

using UnityEngine;

/// <summary>
/// Overrides the target glyph height for the TextMesh on this object.
/// </summary>
public class SOPixelPerfectTargetFontHeight : MonoBehaviour
{
    public float fontHeightInUnits = SOPixelPerfectTextSettings.DEFAULT_FONT_HEIGHT;
}

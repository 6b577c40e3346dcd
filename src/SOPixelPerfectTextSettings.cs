/// <summary>
/// Shared values for the pixel-perfect TextMesh sizing in SOPixelPerfectBase.
/// </summary>
public static class SOPixelPerfectTextSettings
{
    // Target glyph height in world units when no SOPixelPerfectTargetFontHeight is present.
    public const float DEFAULT_FONT_HEIGHT = 1f;

    // A TextMesh line is fontSize * characterSize / 10 units high, so characterSize = height * 10 / fontSize.
    public const float UNITS_TO_CHARACTER_SIZE = 10f;

    // Largest fontSize in pixels.
    public const int MAX_FONT_SIZE = 40;
}

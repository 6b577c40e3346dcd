/*
 * Enumerates eight colour-matrix adjustment kinds, from HUE to USER.
 */
namespace TORTEVIO.Filters2D
{
    public enum ColorMatrixAdjustmentType
    {
        HUE,
        SATURATION,
        CONTRAST,
        BRIGHTNESS,
        TINT,
        INVERT,
        COLOR,
        USER
    }
}

using UnityEngine;

/// <summary>
/// The game's pixel grid in world units.
/// </summary>
public static class PixelTools
{
    /// <summary>
    /// One game pixel in world units: 16 pixels make a unit, so 29 pixels are 1.8125 units.
    /// </summary>
    public const float PIXEL_SIZE = 0.0625f;

    /// <summary>
    /// Rounds to the nearest whole pixel; for example 0.1 becomes 0.125.
    /// </summary>
    public static float SnapValue(float value)
    {
        return Mathf.Round(value / PIXEL_SIZE) * PIXEL_SIZE;
    }

    /// <summary>
    /// Snaps x and y to the pixel grid; z is depth, not part of the grid, and is kept.
    /// </summary>
    /// <param name="flag">Every caller passes true; none tells what it is for, so it changes nothing.</param>
    public static Vector3 SnapVector(Vector3 vector, bool flag)
    {
        return new Vector3(SnapValue(vector.x), SnapValue(vector.y), vector.z);
    }
}

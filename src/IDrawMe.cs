using UnityEngine;

/// <summary>
/// Something that draws itself with IMGUI inside a box at a font size.
/// </summary>
public interface IDrawMe
{
    void Display(Rect boundingBox, int fontSize);
}

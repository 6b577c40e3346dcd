using UnityEngine;

/// <summary>
/// Required beside SOPixelPerfectTextMesh; holds nothing that the game reads.
/// </summary>
public class SOPixelPerfectEditor : MonoBehaviour
{
}

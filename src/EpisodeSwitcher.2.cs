using UnityEngine;

/// <summary>
/// Empty component; it has no fields or methods, so adding it to an object has no effect.
/// </summary>
public class EpisodeSwitcher : MonoBehaviour
{
}

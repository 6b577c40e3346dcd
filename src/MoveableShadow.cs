using UnityEngine;
using AC;

/// <summary>
/// Base of the player shadows: the settings and working values their MovePlayer uses, and the
/// copy of the player's sprite.
/// </summary>
public class MoveableShadow : MonoBehaviour
{
    public float xCompensation;
    public float zCompensation;
    public float zOnXInfluence;
    public float zMultiplier;
    public float xMultiplier;
    public int xDirection;

    public Vector3 offsetCorrection;
    public Vector3 offsetFineTuning;

    // Worked out again by MovePlayer on every move.
    public float x_comp;
    public float z_comp;

    /// <summary>
    /// Shows the player's current sprite on this object, so the shadow animates along with it.
    /// The player's SpriteRenderer may sit on its sprite child.
    /// </summary>
    protected void CopySprite()
    {
        SpriteRenderer spriteRenderer = KickStarter.player.gameObject.GetComponentInChildren<SpriteRenderer>();
        transform.GetComponent<SpriteRenderer>().sprite = spriteRenderer.sprite;
    }
}

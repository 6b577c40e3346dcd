using UnityEngine;

/// <summary>
/// On the player: keeps its CircleCollider2D off while ForceDisableCollider is true.
/// </summary>
public class PlayerWalkAnimationStopper : MonoBehaviour
{
    // Set and cleared by PlayerColliderDisabler.
    public bool ForceDisableCollider = false;

    // LateUpdate runs after every Update, so anything that turns the collider back on in the
    // frame is undone before the physics step.
    private void LateUpdate()
    {
        if (ForceDisableCollider)
        {
            transform.GetComponent<CircleCollider2D>().enabled = false;
        }
    }
}

/*
 * Enables one of the first two PolygonCollider2D components on this object and disables the other,
 * with InitCollider taking the choice from local variable 3.
 */
using UnityEngine;

public class ClosetHotspotSelector : MonoBehaviour {

    public void SetCollider(int colliderIndex)
    {
        PolygonCollider2D[] colliders = this.GetComponents<PolygonCollider2D>();
        // Only 0 selects the first collider; any other value, including negatives, selects the
        // second, and fewer than two colliders throws.
        if (colliderIndex == 0)
        {
            colliders[0].enabled = true;
            colliders[1].enabled = false;
        }
        else
            {
            colliders[0].enabled = false;
            colliders[1].enabled = true;

        }
    }

    public void InitCollider()
    {
        SetCollider(AC.LocalVariables.GetIntegerValue(3));
    }
}

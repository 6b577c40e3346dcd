/*
 * Turns off this object's PolygonCollider2D so it stops taking part in 2D collisions.
 */
using UnityEngine;

public class HoleDisabler : MonoBehaviour
{
    void DisableHole()
    {
        transform.GetComponent<PolygonCollider2D>().enabled = false;
    }
}

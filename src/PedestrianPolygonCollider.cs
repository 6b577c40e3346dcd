/*
 * Swaps which of two 2D colliders on this object is active; each call enables one and disables the
 * other.
 */
using UnityEngine;

public class PedestrianPolygonCollider : MonoBehaviour
{
    BoxCollider2D boxCollider;
    PolygonCollider2D polygonCollider;
    /// <summary>
    /// The references are cached here, so the toggle methods depend on Start having run.
    /// </summary>
    void Start()
    {
        boxCollider = GetComponent<BoxCollider2D>();
        polygonCollider = GetComponent<PolygonCollider2D>();
    }

    public void EnableBoxCollider2D()
    {
        polygonCollider.enabled = false;
        boxCollider.enabled = true;

        Debug.Log("Enable box collider");
    }
    
    public void EnablePolygonCollider2D()
    {
        polygonCollider.enabled = true;
        boxCollider.enabled = false;

        Debug.Log("Enable Poly collider");
    }
}

/*
 * Enables every PolygonCollider2D on this object through a private method.
 */
using UnityEngine;

public class WorkbenchHotspotHoleEnabler : MonoBehaviour
{

	private void EnablePolygonColliders2D()
	{
		PolygonCollider2D[] colliders = this.GetComponents<PolygonCollider2D> ();

		foreach(PolygonCollider2D collider in colliders)
		{
			collider.enabled = true;
		}

	}
}

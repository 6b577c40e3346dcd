/*
 * Switches which of the object's two 2D colliders is active, so that exactly one of them is
 * enabled after either call.
 */
using UnityEngine;

public class BeggarHotspotSwitcher : MonoBehaviour
{

	public void SetDefaultCollider()
	{
		this.GetComponent<PolygonCollider2D> ().enabled = true;
		this.GetComponent<BoxCollider2D> ().enabled = false;
	}

	public void SetAlternativeCollider()
	{
		this.GetComponent<PolygonCollider2D> ().enabled = false;
		this.GetComponent<BoxCollider2D> ().enabled = true;
	}
}

/*
 * After all Update calls in each frame, snaps the transform position of the Rigidbody2D through
 * PixelTools.SnapVector.
 */
using UnityEngine;

public class PositionSnapper : MonoBehaviour
{
	public Rigidbody2D rb;

	private void Update()
	{
	}

	private void Start()
	{
		// Overwrites any rb assigned in the Inspector with this object's own Rigidbody2D.
		rb = GetComponent<Rigidbody2D>();
	}

	private void FixedUpdate()
	{
	}

	private void Snap()
	{
		rb.transform.position = PixelTools.SnapVector(rb.transform.position, true);
	}

	private void LateUpdate()
	{
		Snap();
	}
}

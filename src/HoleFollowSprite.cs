/*
 * Each frame, moves this object to the followed sprite's position plus a fixed offset.
 */
using UnityEngine;

public class HoleFollowSprite : MonoBehaviour
{
	public GameObject SpriteToFollow;

	public Vector3 offset;

	private void Update()
	{
		base.transform.position = SpriteToFollow.transform.position + offset;
	}
}

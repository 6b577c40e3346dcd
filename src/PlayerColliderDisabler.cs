/*
 * While this object is enabled, the player's CircleCollider2D is off and
 * PlayerWalkAnimationStopper's ForceDisableCollider flag is set; disabling the object turns the
 * collider back on and clears the flag, reversing the order in which they were set.
 */
using UnityEngine;
using AC;

public class PlayerColliderDisabler : MonoBehaviour 
{
	private void OnEnable () 
	{
		KickStarter.player.gameObject.transform.GetComponent<PlayerWalkAnimationStopper>().ForceDisableCollider = true;
		KickStarter.player.gameObject.transform.GetComponent<CircleCollider2D>().enabled = false;
	}

	private void OnDisable()
	{
		KickStarter.player.gameObject.transform.GetComponent<CircleCollider2D>().enabled = true;
		KickStarter.player.gameObject.transform.GetComponent<PlayerWalkAnimationStopper>().ForceDisableCollider = false;
	}
}

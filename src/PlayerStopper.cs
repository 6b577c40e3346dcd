/*
 * Exposes StopMovement, which cancels the player's walk toward a hotspot.
 */
using UnityEngine;
using AC;

public class PlayerStopper : MonoBehaviour {

	void StopMovement(){
		KickStarter.playerInteraction.StopMovingToHotspot ();
	}
}

/*
 * On each enable, switches the inventory background to its alternate looping animation when the
 * active player object has the checked name; otherwise the Animator keeps its current state.
 */
using UnityEngine;
using AC;

public class InventoryBackgroundSelector : MonoBehaviour 
{
	public GameObject NathanInventoryAnimator;
	public GameObject JayInventoryAnimator;

	private void OnEnable()
	{
		if (KickStarter.player.gameObject.name == "The Player (Jay)")
		{
			transform.GetComponent<Animator>().Play("InventoryLoop_Jay");
		}
	}
}

/*
 * Stops the current player interaction as soon as this object starts, then destroys the object at
 * once, so it acts a single time.
 */
using UnityEngine;
using AC;

public class CancelPlayerInteraction : MonoBehaviour 
{
	public void Start()
	{
		this.CancelInteractionImmediately();
		Object.DestroyImmediate(this.gameObject);
	}

	public void CancelInteractionImmediately()
	{
		KickStarter.playerInteraction.StopInteraction();	
	}
}

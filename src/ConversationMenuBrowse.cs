/*
 * When the game uses direct movement, stops this canvas group from blocking raycasts and runs the
 * assigned action list; with any other movement method it does nothing.
 */
using UnityEngine;
using AC;

public class ConversationMenuBrowse : MonoBehaviour 
{
	public ActionListAsset forceDirectControlActionList;

    public void CheckForJoypad()
	{
		if (KickStarter.settingsManager.movementMethod == MovementMethod.Direct)
		{
			transform.GetComponent<CanvasGroup>().blocksRaycasts = false;
			forceDirectControlActionList.Interact();
		}
	}

}

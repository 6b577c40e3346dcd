/*
 * On start, destroys the object named CloseInventory and then this object, so it runs once.
 */
using UnityEngine;

public class InventoryCloseGarbageCollector : MonoBehaviour 
{
	private void Start()
	{
		DeleteAllCloseCutscenes();
	}

	private void DeleteAllCloseCutscenes()
	{
		GameObject.Destroy(GameObject.Find("CloseInventory"));
		GameObject.Destroy(this.gameObject);
	}
}

/*
 * Every frame, while the Inventory menu is locked, turns off and locks the DisableInventoryGhost
 * menu; nothing here unlocks it again.
 */
using AC;
using UnityEngine;

public class InventoryGhostDisabler : MonoBehaviour 
{
    private void LateUpdate()
    {
        if (PlayerMenus.GetMenuWithName("Inventory").isLocked)
        {
            PlayerMenus.GetMenuWithName("DisableInventoryGhost").TurnOff(true);
            PlayerMenus.GetMenuWithName("DisableInventoryGhost").isLocked = true;
        }
    }
}

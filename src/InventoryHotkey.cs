/*
 * Only holds an action list assigned in the inspector; it has no behaviour of its own.
 */
using UnityEngine;
using AC;

public class InventoryHotkey : MonoBehaviour 
{
    public ActionListAsset inventoryActionList;
}

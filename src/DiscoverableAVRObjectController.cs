using UnityEngine;
using AC;
using UnityEngine.UI;

/// <summary>
/// Resets draw mode and hides every painted object when the scene starts and when this object is
/// destroyed.
/// </summary>
public class DiscoverableAVRObjectController : MonoBehaviour
{
    public GameObject[] AVRObjects;

    public void Start()
    {
        // An empty array in the inspector means every object with the tag is collected instead.
        LoadObjects();
        DestroyAll();
    }

    private void OnDestroy()
    {
        DestroyAll();
    }

    public void DestroyAll()
    {
        Debug.Log("Disabling Draw mode...");
        // Locks the draw-mode menu so that it stays hidden.
        Menu drawModeMenu = PlayerMenus.GetMenuWithName("DisableDrawMode (UI)");
        if (drawModeMenu != null)
        {
            if (drawModeMenu.isLocked == false)
            {
                drawModeMenu.isLocked = true;
            }
        }

        foreach (GameObject obj in AVRObjects)
        {
            // Objects already destroyed with the scene are skipped.
            if (obj == null)
            {
                continue;
            }
            if (obj.GetComponent<DiscoverableAVRObject>() != null)
            {               
                // Disappear skips objects that are not visible, so the hotspot is then turned off
                // directly.
                obj.GetComponent<DiscoverableAVRObject>().Disappear();
                obj.GetComponent<DiscoverableAVRObject>().DisableHotspot();
            }
            else
            {
                Debug.Log(obj.name + " is tagged as DiscoverableAVRObject but has no DiscoverableAVRObject component");
            }
        }

        // Clears the flag so later disappears turn hotspots off.
        GlobalVariables.SetBooleanValue(271, false);
    }

    public void EnableAll()
    {
        foreach (GameObject obj in AVRObjects)
        {
            if (obj.GetComponent<DiscoverableAVRObject>() != null)
            {
                obj.GetComponent<DiscoverableAVRObject>().EnableHotspot();
            }
            else
            {
                Debug.Log(obj.name + " is tagged as DiscoverableAVRObject but has no DiscoverableAVRObject component");
            }
        }
    }

    private void LoadObjects()
    {
        if (AVRObjects.Length == 0)
        {
            AVRObjects = GameObject.FindGameObjectsWithTag("DiscoverableAVRObject");
        }
        
    }
}

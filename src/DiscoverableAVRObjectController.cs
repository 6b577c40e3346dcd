/*
 * Collects the discoverable objects and hides them all on Start and again when this component is
 * destroyed. If the inspector array is empty, LoadObjects fills it with the active objects tagged
 * DiscoverableAVRObject. DestroyAll locks the draw-mode menu, makes each object disappear with its
 * hotspot off, and clears global boolean 271. EnableAll turns every hotspot back on.
 */
using UnityEngine;
using AC;
using UnityEngine.UI;

public class DiscoverableAVRObjectController : MonoBehaviour
{
    public GameObject[] AVRObjects;

    public void Start()
    {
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
        Menu drawModeMenu = PlayerMenus.GetMenuWithName("DisableDrawMode (UI)");
        if (drawModeMenu != null)
        {
            if (drawModeMenu.isLocked == false)
            {
                drawModeMenu.isLocked = true;
            }
        }

        foreach (GameObject avrObject in AVRObjects)
        {
            // Objects already destroyed with the scene are skipped.
            if (avrObject == null)
            {
                continue;
            }
            if (avrObject.GetComponent<DiscoverableAVRObject>() != null)
            {               
                // Disappear may turn the hotspot on when global boolean 271 is true, and it
                // returns early for a hidden object, so the next line turns the hotspot off in
                // either case.
                avrObject.GetComponent<DiscoverableAVRObject>().Disappear();
                avrObject.GetComponent<DiscoverableAVRObject>().DisableHotspot();
            }
            else
            {
                Debug.Log(avrObject.name + " is tagged as DiscoverableAVRObject but has no DiscoverableAVRObject component");
            }
        }

        // This is cleared only after the loop, so the Disappear calls above still read its
        // previous value.
        GlobalVariables.SetBooleanValue(271, false);
    }

    public void EnableAll()
    {
        foreach (GameObject avrObject in AVRObjects)
        {
            if (avrObject.GetComponent<DiscoverableAVRObject>() != null)
            {
                avrObject.GetComponent<DiscoverableAVRObject>().EnableHotspot();
            }
            else
            {
                Debug.Log(avrObject.name + " is tagged as DiscoverableAVRObject but has no DiscoverableAVRObject component");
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

/*
 * Pressing O flips the enabled state of the outline and the shadow component together. Each is
 * inverted on its own, so matching states stay matching and differing states swap.
 */
using UnityEngine;

public class HotSpotsTextDecorationSwitcher : MonoBehaviour
{

    private BetterOutline outlineComponent;
    private ToJShadow shadowComponent;

    // Use this for initialization
    void Start () {
		
        outlineComponent = GetComponent<BetterOutline>();
        shadowComponent = GetComponent<ToJShadow>();
    }
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyUp(KeyCode.O))
        {
            shadowComponent.enabled = !shadowComponent.enabled;
            outlineComponent.enabled = !outlineComponent.enabled;
        }

	}
}

/*
 * Toggles the outline and shadow components each time the O key is released. Each is flipped on
 * its own, so if both start enabled, both turn off together.
 */
using UnityEngine;

public class TextDecorationSwitcher : MonoBehaviour
{
    private BetterOutline outlineComponent;
    private ToJShadow shadowComponent;

    private void Start() {
        outlineComponent = GetComponent<BetterOutline>();
        shadowComponent = GetComponent<ToJShadow>();
    }

    private void Update() {
        if (Input.GetKeyUp(KeyCode.O)) {
            shadowComponent.enabled = !shadowComponent.enabled;
            outlineComponent.enabled = !outlineComponent.enabled;
        }
    }
}

using UnityEngine;

public class SubtitlesTextDecorationSwitcher : MonoBehaviour
{

    private BetterOutline outlineComponent;
    private ToJShadow shadowComponent;
    private int decorationState = 0;

    // Use this for initialization
    void Start()
    {

        outlineComponent = GetComponent<BetterOutline>();
        shadowComponent = GetComponent<ToJShadow>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.S))
        {
            // The counter is incremented before the switch, so presses cycle shadow only, outline
            // only, then both off. Case 2 sets the counter to -1, so the next press reaches 0.
            decorationState++;

            switch (decorationState)
            {
                case 0:
                    shadowComponent.enabled = false;
                    outlineComponent.enabled = false;
                    break;
                case 1:
                    shadowComponent.enabled = true;
                    outlineComponent.enabled = false;
                    break;
                case 2:
                    shadowComponent.enabled = false;
                    outlineComponent.enabled = true;
                    decorationState = -1;
                    break;
            }
        }
    }
}

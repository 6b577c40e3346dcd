/*
 * Each frame, a sprite named "EmptySlot" on this button's Image makes EmptyImage its transition
 * target, and nothing switches it back.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class SaveButtonForceEmptyImage : MonoBehaviour
{
    public Graphic EmptyImage;

    private void Update()
    {

        if (transform.GetComponent<Image>().sprite.name == "EmptySlot")
        {
            transform.GetComponent<Button>().targetGraphic = EmptyImage;
        }

    }
}

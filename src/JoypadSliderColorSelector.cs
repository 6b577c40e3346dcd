/*
 * Every frame, paints the slider's background and fill with the selected colours while the event
 * system's selection has this object's name, and with the normal colours otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AC;

public class JoypadSliderColorSelector : MonoBehaviour
{

    public GameObject Background;
    public GameObject FillArea;
    public Color SelectedBackgroundColour;
    public Color SelectedFillAreaColour;

    public Color NormalBackgroundColour;
    public Color NormalFillAreaColour;


    // Update is called once per frame
    void Update()
    {
        // The comparison is by name, so another selected object with the same name also triggers
        // the selected colours.
        if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.name == gameObject.name)
        {

            Background.transform.GetComponent<Image>().color = SelectedBackgroundColour;
            FillArea.transform.GetComponent<Image>().color = SelectedFillAreaColour;
        }
        else
        {
            Background.transform.GetComponent<Image>().color = NormalBackgroundColour;
            FillArea.transform.GetComponent<Image>().color = NormalFillAreaColour;
        }
    }
}

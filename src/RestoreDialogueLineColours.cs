/*
 * Resets the dialogue option buttons each time this object is enabled. The four
 * ButtonDialogueOption objects have their hover colour and mouse-over state cleared, the refresh
 * button's click is fired twice, and both shift buttons become interactable. Option and shift
 * buttons that cannot be found are skipped.
 */
using UnityEngine;

public class RestoreDialogueLineColours : MonoBehaviour
{
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        
        // Only names 0 to 3 are handled, and each button found must carry
        // DialogueLineTextHoverColor.
        GameObject go0 = GameObject.Find("ButtonDialogueOption0");
        if (go0)
        {
            go0.GetComponent<DialogueLineTextHoverColor>().setTextColour(false);
            go0.GetComponent<DialogueLineTextHoverColor>().setIsMouseOver(false);
        }
        GameObject go1 = GameObject.Find("ButtonDialogueOption1");
        if (go1)
        {
            go1.GetComponent<DialogueLineTextHoverColor>().setTextColour(false);
            go1.GetComponent<DialogueLineTextHoverColor>().setIsMouseOver(false);
        }
        GameObject go2 = GameObject.Find("ButtonDialogueOption2");
        if (go2)
        {
            go2.GetComponent<DialogueLineTextHoverColor>().setTextColour(false);
            go2.GetComponent<DialogueLineTextHoverColor>().setIsMouseOver(false);
        }
        GameObject go3 = GameObject.Find("ButtonDialogueOption3");
        if (go3)
        {
            go3.GetComponent<DialogueLineTextHoverColor>().setTextColour(false);
            go3.GetComponent<DialogueLineTextHoverColor>().setIsMouseOver(false);
        }


        // Unlike the others, this button must exist; its click listeners run twice in a row.
        GameObject resetColorButton = GameObject.Find("RefreshDialogueLinesButton");
        resetColorButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        resetColorButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();

        GameObject ShiftUpButton = GameObject.Find("ShiftUpButton");
        if (ShiftUpButton)
        {
            ShiftUpButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
        GameObject ShiftDownButton = GameObject.Find("ShiftDownButton");
        if (ShiftDownButton)
        {
            ShiftDownButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
    }
}

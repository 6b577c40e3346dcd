/*
 * Shows four-rune code entry. Each KeyPress draws the rune numbered by local integer 0 into the
 * next slot. After the fourth press the entries are compared with local integers 1 to 4, and one
 * of two cutscenes plays. Sprites are looked up by name in a table built in Start.
 */
using System.Collections;
using UnityEngine;

public class RuneKeyboardDisplay : MonoBehaviour
{
    public GameObject [] slots;
    public int currentSlot = 0;
    public int[] slotValues = new int[4];
    Sprite[] charsetSprites;//all the sprites with name

    Hashtable charset;       //chars to sprites
    public AC.Cutscene WrongCombinationCutscene;
    public AC.Cutscene CorrectCombinationCutscene;

    void Start()
    {
        charsetSprites = Resources.LoadAll<Sprite>("Sprites/IcelandRuneKeyboard/runes");

        charset = new Hashtable();
        for(int i=0;i< charsetSprites.Length; i++) {
            charset.Add(charsetSprites[i].name, charsetSprites[i]);
        }
        ResetKeys();
    }

    public void KeyPress()
    {
        int id = AC.LocalVariables.GetIntegerValue(0);
        // A name that is missing from the table gives null, which clears the slot's sprite.
        Sprite runeSprite = (Sprite)charset["rune"+id];
        slotValues[currentSlot] = id;
        slots[currentSlot++].GetComponent<SpriteRenderer>().sprite = runeSprite;

        if (currentSlot==4)
        {
            // Only the index wraps; the four runes stay on screen, and the next press overwrites
            // slot 0.
            currentSlot = 0;
            CheckCombination();
        }
    }

    public void CheckCombination()
    {
        if (slotValues[0] == AC.LocalVariables.GetIntegerValue(1) && slotValues[1] == AC.LocalVariables.GetIntegerValue(2) && slotValues[2] == AC.LocalVariables.GetIntegerValue(3) && slotValues[3] == AC.LocalVariables.GetIntegerValue(4) )
        {
            CorrectCombinationCutscene.Interact();
        }
        else
        {
            WrongCombinationCutscene.Interact();
        }
    }

    public void ResetKeys()
    {
        for(int i=0;i< slots.Length;i++)
        {
            slots[i].transform.GetComponent<SpriteRenderer>().sprite = (Sprite) charset["rune0"];
            slotValues[i] = 0;
        }
        return;
    }
}

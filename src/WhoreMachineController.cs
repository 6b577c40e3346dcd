/*
 * Runs a skin selector. Sprites from one Resources folder go into a name lookup, with the highest
 * selectable index in local integer 0 and the current choice in local integer 2. The display shows
 * the sprite named "skin" plus that index. InitMachineDisplay loads the choice from global integer
 * 77, and ApplyChanges writes it back.
 */
using System.Collections;
using UnityEngine;

public class WhoreMachineController : MonoBehaviour
{
    public GameObject SkinSelected;

    UnityEngine.Sprite[] girlSprites;
    Hashtable sortedSprites;

    SpriteRenderer spriteRenderer;

    int skinNumber;

    // Start is called before the first frame update
    void Start()
    {
        RefreshSkins();
    }

    void RefreshSkins()
    {
        spriteRenderer = SkinSelected.GetComponent<SpriteRenderer>();
        girlSprites = Resources.LoadAll<Sprite>("Sprites/ClubWhoreMachine/Whore Machine Girl Sprites");
        sortedSprites = new Hashtable();

        for (int i = 0; i < girlSprites.Length; i++)
        {
            // Hashtable.Add throws if two sprites in the folder share a name.
            sortedSprites.Add(girlSprites[i].name, girlSprites[i]);
        }

        skinNumber = girlSprites.Length;

        // With five sprites, the top index is 3, unless global bool 114 or local bool 4 is set,
        // which raises it to 4.
        if (!AC.GlobalVariables.GetBooleanValue(114) && !AC.LocalVariables.GetBooleanValue(4))
        {
            AC.LocalVariables.SetIntegerValue(0, skinNumber - 2);
        }
        else
        {
            AC.LocalVariables.SetIntegerValue(0, skinNumber - 1);
        }
    }

    void NextSkin()
    {
        // Stepping past the top index wraps to 0, and PreviousSkin below 0 wraps to the top.
        if (AC.LocalVariables.GetIntegerValue(2) + 1 <= AC.LocalVariables.GetIntegerValue(0))
        {
            //increase index by one
            AC.LocalVariables.SetIntegerValue(2, AC.LocalVariables.GetIntegerValue(2) + 1);
        }
        else
        {
            AC.LocalVariables.SetIntegerValue(2, 0);
        }
        UpdateMachineDisplay();
    }

    void PreviousSkin()
    {
        if (AC.LocalVariables.GetIntegerValue(2) > 0)
        {
            AC.LocalVariables.SetIntegerValue(2, AC.LocalVariables.GetIntegerValue(2) - 1);
        }
        else
        {
            AC.LocalVariables.SetIntegerValue(2, AC.LocalVariables.GetIntegerValue(0));
        }
        UpdateMachineDisplay();
    }

    void BeepSound()
    {
    }

    public void UpdateMachineDisplay()
    {
        string currSkin = "skin" + AC.LocalVariables.GetIntegerValue(2);
        // A name with no sprite, such as skin7 when there are fewer sprites, yields null and
        // clears the renderer's sprite.
        spriteRenderer.sprite = (UnityEngine.Sprite)sortedSprites[currSkin];
    }

    public void InitMachineDisplay()
    {
        AC.LocalVariables.SetIntegerValue(2, AC.GlobalVariables.GetIntegerValue(77));
        UpdateMachineDisplay();
    }

    void ApplyChanges()
    {
        AC.GlobalVariables.SetIntegerValue(77, AC.LocalVariables.GetIntegerValue(2));
    }
}

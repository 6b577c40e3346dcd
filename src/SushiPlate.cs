/*
 * Randomizes how one sushi plate looks and whether it is shown, and tags it as a "fat" or "thin"
 * plate for the diners in ScrollingSushi. GetRandomPlate draws a sprite different from the last
 * one recorded on the "Scrolling Sushi" object. The other methods hide the plate or copy its
 * sprite name and type into local and global variables for cutscenes.
 */
using UnityEngine;
using AC;

public class SushiPlate : MonoBehaviour
{
    public string PlateType;
    private Sprite[] plateSprites;

    public bool forceInvisible = false;
    public bool isCloseup = false;
    public string plateID;
    public Cutscene readPlateDescCutscene;
    public bool forcePickup;
    public bool isVisible = true;

    private string ThinGuyPlateName = "sushi3";
    private string ThinGuyPlateNameCloseup = "sushi04";
    private float isVisibleChance = 0.7f;
    private float isVisibleChanceInCloseup = 0.85f;

    private void Awake()
    {
        // isCloseup must be set before Awake runs, since it decides which sprite folder is loaded.
        if (!isCloseup)
        {
            plateSprites = Resources.LoadAll<Sprite>("Sprites/Restaurant/SushiPlates");
        }           
        else
        {
            plateSprites = Resources.LoadAll<Sprite>("Sprites/SushiCloseup/SushiPlatesCloseup");
        }
    }
    public void GetRandomPlate()
    {
        PlateType = "fat";
        float visibleChance = isVisibleChance;
        if (isCloseup)
        {
            visibleChance = isVisibleChanceInCloseup;
        }
        // A plate is shown with a 70% chance, or 85% in the closeup, unless forceInvisible is set.
        // A hidden plate keeps its previous sprite and is typed "fat".
        if (Random.Range(0f, 1f) <= visibleChance && forceInvisible == false)
        {
            isVisible = true;
            GetComponent<SpriteRenderer>().enabled = true;
            if (isCloseup)
            {
                GetComponent<PolygonCollider2D>().enabled = true;
            }
 

            Sprite sprite = null;
            
            // Redraws until the name differs from the last shown plate, so the folder needs at
            // least two differently named sprites. The type is re-derived on each draw.
            while (sprite == null || sprite.name == GameObject.Find("Scrolling Sushi").GetComponent<ScrollingSushi>().LastPlateName)
            {
                sprite = plateSprites[Random.Range(0, plateSprites.Length)];
                GetComponent<SpriteRenderer>().sprite = sprite;
                PlateType = "fat";
                if (!isCloseup)
                {
                    if (sprite.name == ThinGuyPlateName)
                    {
                        PlateType = "thin";
                    }
                }
                else
                {
                    if(sprite.name == ThinGuyPlateNameCloseup)
                    {
                        PlateType = "thin";
                    }
                }
            }

            GameObject.Find("Scrolling Sushi").GetComponent<ScrollingSushi>().LastPlateName = sprite.name;
        }
        else
        {
            isVisible = false;
            GetComponent<SpriteRenderer>().enabled = false;
            if (isCloseup)
            {
                GetComponent<PolygonCollider2D>().enabled = false;
            }
           
        }

        // This is read from the renderer even when the plate is hidden, so a hidden plate reports
        // the sprite it last showed.
        plateID = GetComponent<SpriteRenderer>().sprite.name;
    }

    public void PickUp()
    {
        isVisible = false;
        GetComponent<SpriteRenderer>().enabled = false;
    }

    public void DescribePlate()
    {
        LocalVariables.SetStringValue(0, plateID);
        readPlateDescCutscene.Interact();
    }

    public void SetPollutedPlate()
    {
        GlobalVariables.SetStringValue(94, PlateType);
        LocalVariables.SetStringValue(2, GetComponent<SpriteRenderer>().sprite.name);
    }

    public void ForceToBluePlate()
    {
        isVisible = true;
        PlateType = "thin";
        forcePickup = true;
        // Uses the fourth sprite in the loaded array, so at least four must be loaded. forcePickup
        // makes the thin diner take this plate and set local boolean 5.
        GetComponent<SpriteRenderer>().sprite = plateSprites[3];
        GetComponent<SpriteRenderer>().enabled = true;
    }
}

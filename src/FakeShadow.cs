using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using AC;

/// <summary>
/// Each frame copies the followed object's current sprite and position plus shiftOffset, so the
/// shadow animates along with it.
/// </summary>
public class FakeShadow : MonoBehaviour
{
    public GameObject spriteObject;						//this is the object to which this object refers for position and rotation;
    private Sprite[] shadowSprites;
    private Hashtable sortedSprites;
    
    public bool isPlayer = false;

    public bool useAlternativeShadows = false;
    public string shadowedSpritesDirectory;

    public Vector3 shiftOffset = new Vector3(0.0f, 0.0f, 0.0f);

    public bool alternativeOffsetEnabled = false;
    public int alternativeOffsetValue = 0;

    
    // Use this for initialization
    void Start()
    {
        if(isPlayer)
        {
            // The player version always follows the object named "Guy" and ignores the assigned
            // spriteObject.
            spriteObject = GameObject.Find("Guy");
        }
    }

    // Update is called once per frame
    void Update()
    {
        //offsets
        transform.position = spriteObject.transform.position+shiftOffset;
        CopySprite();
    }

    protected void CopySprite()
    {

        SpriteRenderer spriteRenderer = spriteObject.GetComponent<SpriteRenderer>();
        transform.GetComponent<SpriteRenderer>().sprite = spriteRenderer.sprite;
        
    }

}

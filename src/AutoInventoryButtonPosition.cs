using UnityEngine;

public class AutoInventoryButtonPosition : MonoBehaviour
{
    private float inventoryBarWidth = 319.8537f;
    private float inventoryBarHeight = 179.8355f;

    public float localPositionX = 111.0f;
    public float localPositionY = 31.9f;

    void Start()
    {
        setPosition();
    }
    void Update()
    {
        setPosition();
    }
    void setPosition()
    {
        // Looked up by name every frame, so an active "InventoryBar" must exist.
        RectTransform rtrInventory = GameObject.Find("InventoryBar").GetComponent<RectTransform>();
        // The design position is scaled by the bar's size ratio. A 639.7074 x 359.671 bar gives
        // (222, 63.8). Assigning a Vector2 sets z to 0.
        this.transform.localPosition = new Vector2(getNewCohordinateValue(inventoryBarWidth, rtrInventory.rect.width, localPositionX), getNewCohordinateValue(inventoryBarHeight, rtrInventory.rect.height, localPositionY));
    }
    private float getNewCohordinateValue(float oldDim, float newDim, float coord)
    {
        return (newDim * coord) / oldDim;
    }
}

/*
 * Every frame during play, scales an inventory grid to its panel's current width, measured against
 * a design width of 319.8537 with 35-unit cells. The cell size and the position correction use the
 * same ratio, so the grid is shifted by the amount each cell grew or shrank.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class AutoGridResizer : MonoBehaviour
{
    private float inventoryBarWidth = 319.8537f;
    private float cellX = 35.0f;

    public float posX = 3.67f;
    public float posY = 1.33f;
    public float offsetCorrX = 1.0f;
    public float offsetCorrY = 1.0f;

    public GameObject panel;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Application.isPlaying)
        {
            RectTransform panelRect = panel.GetComponent<RectTransform>();
            GridLayoutGroup grid = transform.GetComponent<GridLayoutGroup>();
            RectTransform gridRect = transform.GetComponent<RectTransform>();
            grid.cellSize = Vector2.one * getNewCellSize(inventoryBarWidth, panelRect.rect.width, cellX);

			// Example: a 639.7074-wide panel gives 70-unit cells and a correction of -35, so with
			// both factors at 1 the position is (-31.33, 36.33).
			float correction = cellX - getNewCohordinateValue(inventoryBarWidth, panelRect.rect.width, cellX);
			gridRect.localPosition = new Vector2(posX+(correction*offsetCorrX), posY-(correction*offsetCorrY) );

		}
    }

    protected void OnRectTransformDimensionsChange()
    {

    }

    private float getNewCellSize (float larghezza, float newLarghezza, float cellx)
    {
        return ((newLarghezza * cellx) / larghezza);
    }
    private float getNewCohordinateValue(float oldDim, float newDim, float coord)
    {
        return (newDim * coord) / oldDim;
    }


}

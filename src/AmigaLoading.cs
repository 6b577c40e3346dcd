using UnityEngine;

public class AmigaLoading : MonoBehaviour {

	public Color[] loadingColors;

	/// <summary>
	/// colorIndex indexes loadingColors. Values outside the array throw IndexOutOfRangeException.
	/// </summary>
	public void SetColor(int colorIndex)
    {
        this.transform.GetComponent<SpriteRenderer>().color = loadingColors[colorIndex];
    }
}

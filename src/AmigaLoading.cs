using UnityEngine;

public class AmigaLoading : MonoBehaviour {

	public Color[] loadingColors;

	/// <summary>
	/// color indexes loadingColors. Values outside the array throw IndexOutOfRangeException.
	/// </summary>
	public void SetColor(int color)
    {
        this.transform.GetComponent<SpriteRenderer>().color = loadingColors[color];
    }
}

using UnityEngine;

/// <summary>
/// Each frame, places this sprite two sorting orders in front of or behind the referenced sprite,
/// based on height.
/// </summary>
public class DynamicOrderingUsingSprite : MonoBehaviour
{
	public GameObject RelativeSprite;

	private SpriteRenderer RelativeSpriteRenderer;

	public float YCorrection;

	private void Update()
	{
		if ((bool)RelativeSprite)
		{
			RelativeSpriteRenderer = RelativeSprite.transform.GetComponent<SpriteRenderer>();
			int sortingOrder = RelativeSpriteRenderer.sortingOrder;
			// At or below the reference's y (after YCorrection) draws in front. A reference order
			// of 10 gives 12 in front and 8 behind.
			int sortingOrder2 = ((base.transform.position.y + YCorrection <= RelativeSprite.transform.position.y) ? (sortingOrder + 2) : (sortingOrder - 2));
			base.transform.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder2;
		}
	}
}

/*
 * Each frame, sets this sprite's sorting order to two above or two below a reference sprite's
 * order, depending on which of them sits lower on screen.
 */
using UnityEngine;

public class DynamicOrderingUsingSprite : MonoBehaviour
{
	public GameObject RelativeSprite;

	private SpriteRenderer RelativeSpriteRenderer;

	public float YCorrection;

	private void Update()
	{
		if (RelativeSprite)
		{
			RelativeSpriteRenderer = RelativeSprite.transform.GetComponent<SpriteRenderer>();
			int relativeSortingOrder = RelativeSpriteRenderer.sortingOrder;
			// Example: with a reference order of 10, this y plus YCorrection at or below the
			// reference y gives 12, and above it gives 8.
			int newSortingOrder = ((base.transform.position.y + YCorrection <= RelativeSprite.transform.position.y) ? (relativeSortingOrder + 2) : (relativeSortingOrder - 2));
			base.transform.GetComponent<SpriteRenderer>().sortingOrder = newSortingOrder;
		}
	}
}

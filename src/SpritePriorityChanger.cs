/*
 * Applies one of two sets of sorting orders to a list of sprites, choosing at Start according to
 * setHighPriorityOnStart.
 */
using UnityEngine;

public class SpritePriorityChanger : MonoBehaviour {

	public GameObject[] spritesList;
	public int[] lowPrioritySortOrder;
	public int[] highPrioritySortOrder;
	public bool setHighPriorityOnStart;

	// Use this for initialization
	void Start () 
	{
		if(setHighPriorityOnStart)
		{
			SetHighPriority();
		}
		else
		{
			SetLowPriority();
		}
	}

	public void SetHighPriority()
	{

		// Both order arrays are read in parallel with spritesList, so each must be at least as
		// long as it.
		for (int i = 0; i < spritesList.Length; i++) 
		{
			spritesList [i].transform.GetComponent<SpriteRenderer> ().sortingOrder = highPrioritySortOrder [i];
		}
	}

	public void SetLowPriority()
	{
		for (int i = 0; i < spritesList.Length; i++) 
		{
			spritesList [i].transform.GetComponent<SpriteRenderer> ().sortingOrder = lowPrioritySortOrder [i];
		}
	}
}

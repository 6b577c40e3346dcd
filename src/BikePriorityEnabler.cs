/*
 * Sets this object's SpriteRenderer sorting order to one of two configured values through private
 * methods.
 */
using UnityEngine;

public class BikePriorityEnabler : MonoBehaviour 
{

	public int HighPriorityOrder;
	public int LowPriorityOrder;



	void SetHighPriority()
	{
		SetOrderInLayer (HighPriorityOrder);
	}

	void SetLowPriority()
	{
		SetOrderInLayer (LowPriorityOrder);
	}

	void SetOrderInLayer(int priority)
	{
		this.GetComponent<SpriteRenderer> ().sortingOrder = priority;
	}
}

/*
 * Switches this object's SpriteRenderer sorting order between two inspector values, so it draws
 * above or below overlapping sprites.
 */
using UnityEngine;

public class ClimbingAnimPriorityChanger : MonoBehaviour {

    public int HighPriority;
    public int LowPriority;

    public void SetHighPriority() {
        transform.GetComponent<SpriteRenderer>().sortingOrder = HighPriority;
    }
    public void SetLowPriority() {
        transform.GetComponent<SpriteRenderer>().sortingOrder = LowPriority;
    }

}

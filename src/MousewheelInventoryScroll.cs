using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Steps the inventory by clicking its shift-up or shift-down button.
/// </summary>
public class MousewheelInventoryScroll : MonoBehaviour
{
    public GameObject ShiftUpButton;
    public GameObject ShiftDownButton;

    /// <summary>
    /// A positive direction clicks shift-up and a negative one shift-down. A hidden button (see
    /// ShiftDownButtonDisabler) is not clicked, as only an active button is.
    /// </summary>
    public void Scroll(int direction)
    {
        GameObject scrollButton = null;
        if (direction > 0)
        {
            scrollButton = ShiftUpButton;
        }
        else if (direction < 0)
        {
            scrollButton = ShiftDownButton;
        }

        if (scrollButton != null && scrollButton.activeInHierarchy)
        {
            scrollButton.GetComponent<Button>().onClick.Invoke();
        }
    }
}

/*
 * Turns mouse-wheel movement into clicks on the Up or Down button, one click per frame in which
 * the wheel moves, and only while global boolean variable 38 reads true.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class BikeMenuScrollWheelScroller : MonoBehaviour
{
    public GameObject UpButton;
    public GameObject DownButton;
    void Update()
    {
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (scroll > 0f)
        {
            if (GlobalVariables.GetBooleanValue(38, true))
            {
                UpButton.GetComponent<Button>().onClick.Invoke();
            }
        }
        else if (scroll < 0f)
        {
            if (GlobalVariables.GetBooleanValue(38, true))
            {
                DownButton.GetComponent<Button>().onClick.Invoke();
            }
        }
    }
}

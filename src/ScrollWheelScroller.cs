/*
 * Clicks the object named UpButton when the mouse wheel moves up, and DownButton when it moves
 * down, once per frame of movement. Both names are hidden from the inspector, and when no active
 * object has the name, nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollWheelScroller : MonoBehaviour
{

    void Update()
    {

        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (scroll > 0f)
        {
            GameObject scrollButton = GameObject.Find(UpButton);
            if (scrollButton)
                scrollButton.GetComponent<Button>().onClick.Invoke();
        }
        else
        if (scroll < 0f)
        {
            GameObject scrollButton = GameObject.Find(DownButton);
            if (scrollButton)
                scrollButton.GetComponent<Button>().onClick.Invoke();
        }
    }

    [HideInInspector]
    public
    string UpButton = "";
    [HideInInspector]
    public
    string DownButton = "";
}

/*
 * On Awake, copies the ghost element's text into this object's Text once, and recolours it when
 * enableColor is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyTextFromGhostElement : MonoBehaviour
{
    public GameObject ghostElement;

    public bool enableColor;
    public Color selectedColor;
    void Awake()
    {

        transform.GetComponent<Text>().text = ghostElement.transform.GetComponent<Text>().text;
        if(enableColor)
        {
            transform.GetComponent<Text>().color = selectedColor;
        }
    }
}

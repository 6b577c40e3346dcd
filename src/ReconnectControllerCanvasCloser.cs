/*
 * Holds translation strings and label, image and sprite references; its Update is empty, so
 * nothing runs.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class ReconnectControllerCanvasCloser : MonoBehaviour
{
    public string[] translations;
    public GameObject label;
	public GameObject russianImage;

    public GameObject[] translations_sprites;
	
	void Update () 
	{}
}

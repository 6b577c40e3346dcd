using UnityEngine;
using UnityEngine.UI;

public class AutoResizer : MonoBehaviour {

	private RectTransform rt;
	private Text txt;

	public GameObject TextElement;

	// Use this for initialization
	void Start ()
	{
		this.rt = gameObject.GetComponent<RectTransform>();
		this.txt = TextElement.GetComponent<Text>();
	}

	// Update is called once per frame
	void Update () {

		// Tracks the text's preferred size every frame, so the box grows and shrinks with its
		// content.
		this.rt.sizeDelta = new Vector2(this.txt.preferredWidth, this.txt.preferredHeight);
	}


}

using UnityEngine;
using UnityEngine.UI;

public class AutoResizerSubtitles : MonoBehaviour {

	private RectTransform rt;
	private Text txt;

	// Use this for initialization
	void Start ()
	{
		this.rt = gameObject.GetComponent<RectTransform>();
        // Looked up once; SubtitlesLabel must exist and be active when Start runs.
        this.txt = GameObject.Find("SubtitlesLabel").GetComponent<Text>();
	}

	// Update is called once per frame
	void Update () {

		this.rt.sizeDelta = new Vector2(this.txt.preferredWidth, this.txt.preferredHeight);
	}


}

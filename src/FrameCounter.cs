/*
 * Counts Update calls from the moment the component is enabled and shows the running total in a
 * labelled box near the lower-right corner of the screen.
 */
using UnityEngine;

public class FrameCounter : MonoBehaviour
{
	public static int fontSize = 24;

	public int frameCount;

	private int safeZone;

	private void Start()
	{
		// The margin is 5% of the screen width, taken once at Start; a 1920-pixel width gives 96,
		// so the box is 104 pixels wide.
		safeZone = (int)(Screen.width * 0.05f);
	}

	private void Update()
	{
		frameCount++;
	}

	private void OnGUI()
	{
		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		// This edits the skin's shared Label and Box styles in place, so these settings also apply
		// to later labels that use them.
		labelStyle.fontSize = fontSize;
		labelStyle.alignment = TextAnchor.LowerLeft;
		labelStyle.wordWrap = false;
		GUIStyle boxStyle = GUI.skin.GetStyle("Box");
		boxStyle.alignment = TextAnchor.UpperRight;
		float boxHeight = labelStyle.lineHeight + 16f;
		Rect position = new Rect(Screen.width - 200, Screen.height - 100, 200 - safeZone, boxHeight);
		GUI.Box(position, "frame", boxStyle);
		GUI.Label(position, frameCount.ToString());
	}
}

using UnityEngine;

/// <summary>
/// Shows a running count of Update calls in the bottom-right corner. This is frames since Start,
/// not a per-second rate.
/// </summary>
public class FrameCounter : MonoBehaviour
{
	public static int fontSize = 24;

	public int frameCount;

	private int safeZone;

	private void Start()
	{
		// Measured once, so later resolution changes keep the old margin. At 1920 wide this is 96,
		// which leaves the box 104 wide.
		safeZone = (int)((float)Screen.width * 0.05f);
	}

	private void Update()
	{
		frameCount++;
	}

	private void OnGUI()
	{
		GUIStyle gUIStyle = GUI.skin.GetStyle("Label");
		gUIStyle.fontSize = fontSize;
		gUIStyle.alignment = TextAnchor.LowerLeft;
		gUIStyle.wordWrap = false;
		GUIStyle gUIStyle2 = GUI.skin.GetStyle("Box");
		gUIStyle2.alignment = TextAnchor.UpperRight;
		// The 16 pixels of padding stop the box border from clipping the number.
		float num = gUIStyle.lineHeight + 16f;
		Rect position = new Rect(Screen.width - 200, Screen.height - 100, 200 - safeZone, num);
		GUI.Box(position, "frame", gUIStyle2);
		GUI.Label(position, frameCount.ToString());
	}
}

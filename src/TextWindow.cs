using UnityEngine;

/// <summary>
/// Draws one unwrapped, upper-left-aligned IMGUI label holding the given text.
/// </summary>
public class TextWindow : IDrawMe
{
	public string text;

	public TextWindow(string output)
	{
		text = output;
	}

	public void Display(Rect boundingBox, int fontSize)
	{
		// A copy of the skin's shared Label style, so these settings don't carry over to other labels.
		GUIStyle gUIStyle = new GUIStyle(GUI.skin.GetStyle("Label"));
		gUIStyle.fontSize = fontSize;
		gUIStyle.alignment = TextAnchor.UpperLeft;
		gUIStyle.wordWrap = false;
		GUI.Label(boundingBox, text, gUIStyle);
	}
}

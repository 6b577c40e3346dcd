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
		// GetStyle returns the skin's shared Label style, so these settings carry over to later
		// labels drawn with it.
		GUIStyle gUIStyle = GUI.skin.GetStyle("Label");
		gUIStyle.fontSize = fontSize;
		gUIStyle.alignment = TextAnchor.UpperLeft;
		gUIStyle.wordWrap = false;
		GUI.Label(boundingBox, text, gUIStyle);
	}
}

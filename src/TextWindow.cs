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
		GUIStyle labelStyle = new GUIStyle(GUI.skin.GetStyle("Label"));
		labelStyle.fontSize = fontSize;
		labelStyle.alignment = TextAnchor.UpperLeft;
		labelStyle.wordWrap = false;
		GUI.Label(boundingBox, text, labelStyle);
	}
}

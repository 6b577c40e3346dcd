/*
 * Draws a single 60 by 20 pixel "Scene 1" button in an area anchored 120 pixels from the right and
 * 60 from the bottom of the screen.
 */
using UnityEngine;

public class DemoScene2Script : MonoBehaviour
{
	private void OnGUI()
	{
		GUILayout.BeginArea(new Rect(Screen.width - 120, Screen.height - 60, Screen.width - 10, 100f));
		GUILayout.BeginHorizontal();
		GUILayout.Button("Scene 1", GUILayout.Width(60f), GUILayout.Height(20f));
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
}

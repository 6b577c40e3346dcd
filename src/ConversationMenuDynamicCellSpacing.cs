/*
 * On each enable, sets the grid layout's cell size and spacing by the current language index.
 */
using UnityEngine;
using AC;

public class ConversationMenuDynamicCellSpacing : MonoBehaviour 
{
	private void OnEnable()
	{
		// Language index 9 gets taller 8.3 cells drawn together by a -1.89 vertical gap; every
		// other language gets 6.51 cells with no gap.
		if (Options.GetLanguage() == 9)
		{
			transform.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize = new Vector2(100,8.3f);
			transform.GetComponent<UnityEngine.UI.GridLayoutGroup>().spacing = new Vector2(0,-1.89f);
		}
		else
		{
			transform.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize = new Vector2(100,6.51f);
			transform.GetComponent<UnityEngine.UI.GridLayoutGroup>().spacing = new Vector2(0,0);
		}
	}
}

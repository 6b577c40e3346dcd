/*
 * Sets the chat grid's cell height each time the object is enabled: 6.8 when the language index is
 * 9, otherwise 6.45, with the width fixed at 186.54.
 */
using UnityEngine;
using AC;
using UnityEngine.UI;

public class ChatDynamicCellSpacing : MonoBehaviour
{
    private void OnEnable()
    {
        int language_id = AC.Options.GetLanguage();
        if (language_id == 9)
        {
            transform.GetComponent<GridLayoutGroup>().cellSize = new Vector2(186.54f,6.8f);
        }
        else
        {
            transform.GetComponent<GridLayoutGroup>().cellSize = new Vector2(186.54f,6.45f);
        }
    }
}

/*
 * Picks the UI Text font from the active language index whenever the object is enabled, and on
 * every GUI event while ForceOnGUI is set.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class FontSwitcher : MonoBehaviour
{
    public int currentLanguageID = 0;

    public Font DefaultFont;
    public Font ChineseFont;
    public Font JapaneseFont;

    public bool ForceOnGUI = false;
    public void OnGUI()
    {
        if(ForceOnGUI)
            SetFont();
    }
    public void OnEnable() 
    {
        SetFont();
    }
    public void SetFont() 
    {
        int languageId = Options.GetLanguage();
        currentLanguageID = languageId;

        // Indexes below 8 use DefaultFont, 8 uses ChineseFont and 9 uses JapaneseFont; 10 and
        // above leave the font unchanged.
        if(languageId < 8)//Default (which is generic)
        {
            transform.GetComponent<Text>().font = DefaultFont; 
        }
        else if(languageId == 8)//Chinese
        {
            transform.GetComponent<Text>().font = ChineseFont; 
        }
        else if(languageId == 9)//Japanese
        {
            transform.GetComponent<Text>().font = JapaneseFont; 
        }
        
        
    }
}

/*
 * Shows global string 84 as the build label when global boolean 86 is true and hides the Text
 * otherwise; this is checked only once, in Start.
 */
using UnityEngine;
using AC;
using UnityEngine.UI;

public class GameBuildSign : MonoBehaviour {
	void Start () {
        Text buildText = this.GetComponent<Text>();
        
        if(GlobalVariables.GetBooleanValue(86, true))
        {
            buildText.text = GlobalVariables.GetStringValue(84, true, 0);
            buildText.enabled = true;
        }            
        else
            buildText.enabled = false;
	}
}

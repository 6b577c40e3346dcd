/*
 * On console platforms, sets the attached Text to a fixed bug-report line; on every other
 * platform, destroys the whole GameObject at Start instead.
 */
using UnityEngine;
using UnityEngine.UI;


public class BugReportLabelTranslator : MonoBehaviour {


	void Start () {
        if (PlatformTools.IsConsole())
        {
            GetComponent<Text>().text = "Bug report: info@studio.example";
        } else
        {
            Destroy(gameObject);
        }
	}
}

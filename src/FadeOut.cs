/*
 * Freezes the player through a loaded action list, then fades this Image and fadeOutText from
 * opaque to transparent in about a third of a second. After one fade, enabledFade stays false, so
 * later calls only run the freeze again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using AC;

public class FadeOut : MonoBehaviour
{
    public Text fadeOutText;

    bool enabledFade = true;

    public void FadeAway()
    {
        ActionListAsset actionListAsset = (ActionListAsset) Resources.Load("ActionLists/ThePlayer/FreezePlayer");
        Debug.Log(actionListAsset);
        AC.AdvGame.RunActionListAsset(actionListAsset);
        if (enabledFade)
        {
            StartCoroutine(FadeImage(true));
        }
    }

    private IEnumerator FadeImage(bool fadeAway)
    {
        // fade from opaque to transparent
        if (fadeAway)
        {
            // loop backwards down to zero alpha
            for (float i = 1; i >= 0; i -= Time.deltaTime * 3)
            {
                // set color with i as alpha
                GetComponent<Image>().color = new Color(1, 1, 1, i);
                fadeOutText.color = new Color(1, 1, 1, i);
                yield return null;
            }

            // Once alpha passes below zero, further fades are blocked and the text is hidden.
            enabledFade = false;
            fadeOutText.enabled = false;
        }

    }
}

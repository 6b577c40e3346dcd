/*
 * Shows one of five translated credit lines on this object's Text and fades its alpha in or out
 * over half a second, keeping white RGB in every colour it sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextFader : MonoBehaviour
{
    /// <summary>
    /// textID must be 0 to 4, so 1 gives the key "CodeBy"; any other value throws when the array is
    /// indexed.
    /// </summary>
    string getTextString(int textID)
    {
        string[] texts = new string[] { "MusicBy", "CodeBy", "GfxBy", "GameBy", "ProducedBy" };
        return TranslationTools.GetTextString(texts[textID]);
    }
    public void FadeIn(int textID)
    {
        transform.GetComponent<Text>().text = getTextString(textID);
        StartCoroutine(FadeTo(1.0f, 0.5f));
    }

    public void FadeOut()
    {
        StartCoroutine(FadeTo(0.0f, 0.5f));
    }

    public void SetTransparent()
    {
        Color newColor = new Color(1, 1, 1, 0);
        transform.GetComponent<Text>().color = newColor;
    }

    IEnumerator FadeTo(float aValue, float aTime)
    {
        float alpha = transform.GetComponent<Text>().color.a;
        // A 0.5 second fade at 60 fps takes about 30 frames; the final assignment sets the exact
        // target, since the loop can stop short of t = 1.
        for (float t = 0f; t <= 1f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
            transform.GetComponent<Text>().color = newColor;
            yield return null;
        }
        Color newColorFinal = new Color(1, 1, 1, aValue);
        transform.GetComponent<Text>().color = newColorFinal;
    }
}

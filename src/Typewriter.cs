using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reveals its Text's current text one character at a time each time it is enabled; hasFinished
/// turns true once all of it shows.
/// </summary>
public class Typewriter : MonoBehaviour
{
    // Seconds between two characters.
    public float delay = 0.05f;
    public bool hasFinished = false;

    private void OnEnable()
    {
        hasFinished = false;
        StartCoroutine(TypeText(transform.GetComponent<Text>()));
    }

    /// <summary>
    /// Stops the typing, so enabling again starts over on whatever text is set meanwhile.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator TypeText(Text text)
    {
        string fullText = text.text;
        text.text = "";
        for (int i = 0; i < fullText.Length; i++)
        {
            yield return new WaitForSeconds(delay);
            text.text = fullText.Substring(0, i + 1);
        }
        hasFinished = true;
    }
}

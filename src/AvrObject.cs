/*
 * Makes a sprite pulse its transparency between alphaMin and alphaMax without end. Update starts
 * one fade whenever mustFade is set, and the fade coroutine sets it again and flips fadeState when
 * done. Fades therefore alternate direction, each with a random length between fadeLoopMin and
 * fadeLoopMax.
 */
using UnityEngine;
using System.Collections;

public class AvrObject : MonoBehaviour
{
    public float alphaMin = 0.25f;
    public float alphaMax = 0.75f;

    public float fadeLoopMin = 3.5f;
    public float fadeLoopMax = 3.5f;

    private float currentAlpha;
    private bool fadeState;
    private bool mustFade;

    SpriteRenderer sprite;

    // Use this for initialization
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        sprite.color = new Color(1, 1, 1, alphaMin);
        mustFade = true;
    }

    private IEnumerator FadeTo(float startValue, float endValue, float aTime)
    {
        // t reaches 1 after about aTime seconds, so the last alpha drawn falls just short of the
        // target.
        for (float t = 0f; t < 1; t += Time.deltaTime / aTime)
        {
            // Lerp runs from endValue to startValue, so the first call, FadeTo(alphaMax,
            // alphaMin), climbs from alphaMin to alphaMax.
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(endValue, startValue, t));
            sprite.color = newColor;

            yield return null;
        }
        mustFade = true;
        fadeState = !fadeState;
    }

    void Update()
    {
        if (mustFade)
        {
            mustFade = false;
            if (fadeState)
            {
                StartCoroutine(FadeTo(alphaMin, alphaMax, UnityEngine.Random.Range(fadeLoopMin, fadeLoopMax)));
            }
            else
            {
                StartCoroutine(FadeTo(alphaMax, alphaMin, UnityEngine.Random.Range(fadeLoopMin, fadeLoopMax)));
            }
        }    
    }
}

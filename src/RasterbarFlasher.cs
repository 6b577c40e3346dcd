/*
 * Flashes a Rasterbar's lines to flashColour and back. Each Fade adds fadeSpeed to fadeCt; when
 * fadeCt reaches 1 it resets and the direction flips, and two flips finish one flash. Colors
 * change only after StartFlashing sets canFlash and fxStarted. From then on a coroutine starts a
 * new flash every flashDelay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AC;


public class RasterbarFlasher : MonoBehaviour
{
    public Color flashColour;

    public int lineCount;

    public bool fadeDir;

    public GameObject[] rasterLines;

    public bool isFading;
    public float fadeCt;
    public float fadeSpeed;
    public int fadeState;

    public bool fadeDirection;

    public float flashDelay;
    
    public bool canFlash;

    public bool fxStarted;

    void Start()
    {
        lineCount = transform.GetComponent<Rasterbar>().lineCount;

        // Sized to the bar's line count; Fade reads the lines from the Rasterbar itself.
        rasterLines = new GameObject[lineCount];

    }

    void StartFx()
    {
        StartCoroutine(TimerFlash());
    }

    /// <summary>
    /// Runs on the fixed timestep, so a flash lasts about 2 / fadeSpeed physics steps at any frame
    /// rate. Example: fadeSpeed 0.1 gives about 20 steps.
    /// </summary>
    void FixedUpdate()
    {
        if (isFading)
        {
            Fade();
        }
    }

    void OnEnable()
    {
        isFading = true;

    }

    public void FadeFx()
    {
        isFading = true;
    }


    public void Fade()
    {
        int lineIndex = 0;
        foreach (GameObject line in transform.GetComponent<Rasterbar>().rasterLines)
        {
            var currentColour = line.transform.GetComponent<SpriteRenderer>().color;

            switch (fadeDirection)
            {
                case true:
                    if (canFlash && fxStarted)
                    {
                        // Each step lerps from the color already moved, so the approach to
                        // flashColour speeds up as fadeCt grows.
                        line.transform.GetComponent<SpriteRenderer>().color = Color.Lerp(currentColour, flashColour, fadeCt);
                    }
                    break;

                case false:
                    if (canFlash && fxStarted)
                    {
                        // lineIndex walks the lines in order, so line n goes back to its palette
                        // colour n.
                        line.transform.GetComponent<SpriteRenderer>().color = Color.Lerp(flashColour, transform.GetComponent<Rasterbar>().GetOriginalColor(lineIndex), fadeCt);
                        lineIndex++;
                    }
                    break;
            }



        }

        // fadeCt advances even while canFlash or fxStarted is false, so a flash can complete with
        // no visible change.
        fadeCt += fadeSpeed;
        if (fadeCt >= 1.00f)
        {
            fadeState++;
            fadeCt = 0;
            fadeDirection = !fadeDirection;

        }

        // fadeState counts half-flashes. After two flips, fadeDirection is back where it started,
        // so the next flash begins the same way.
        if (fadeState == 2)
        {
            isFading = false;
            fadeState = 0;

        }

    }

    public void StartFlashing()
    {
        canFlash = true;
        fxStarted = true;

        // Each call starts another TimerFlash loop alongside any that are already running.
        StartFx();

    }

    IEnumerator TimerFlash()
    {
        while (true)
        {
            yield return new WaitForSeconds(flashDelay);
            isFading = true;
        }
    }

}

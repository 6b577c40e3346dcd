/*
 * Drives club music settings through numbered global variables and the scene object named
 * MusicEngine. The randomize methods store a random offset and set a flag, and the volume pair
 * saves and restores music volume through global float 127. For the equaliser, this object's own
 * low- and high-pass filters serve as the template. AttachEqComponents mirrors which of them are
 * enabled onto MusicEngine and saves their settings into globals 128 to 131. Then
 * ApplyEqValuesInstant copies the settings across at once, or CrossFadeEq eases MusicEngine's
 * filters toward the saved values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClubMusicManager : MonoBehaviour
{
    /// <summary>
    /// Completion flags checked by each interpolation loop; each coroutine start resets its own
    /// flag to false.
    /// </summary>
    bool audioLowPassFinishedInterpolating = false;
    bool audioHighPassFinishedInterpolating = false;

    /// <summary>
    /// Integer Range excludes its upper bound, so global int 120 gets 0 to 6923919 before the flag
    /// in 121 is set.
    /// </summary>
    void RandomizeStartOfConcert()
    {
        //Pick a random spot in the song
        AC.GlobalVariables.SetIntegerValue(120, UnityEngine.Random.Range(0, 6923920));

        //Flag that the song has been randomized
        AC.GlobalVariables.SetBooleanValue(121, true);
        Debug.Log("Randomizing start of concert to " + AC.GlobalVariables.GetIntegerValue(120));
    }

    /// <summary>
    /// Same pattern with globals 125 and 126, giving an offset of 0 to 1099999.
    /// </summary>
    void RandomizeCrowdNoise()
    {
        //Pick a random spot in the song
        AC.GlobalVariables.SetIntegerValue(125, UnityEngine.Random.Range(0, 1100000));

        //Flag that the song has been randomized
        AC.GlobalVariables.SetBooleanValue(126, true);
    }

    /// <summary>
    /// Writes the same globals as RandomizeCrowdNoise with a bound of 1040000, so whichever runs
    /// last decides the value.
    /// </summary>
    void RandomizeCrowdNoiseMainHall()
    {
        //Pick a random spot in the song
        AC.GlobalVariables.SetIntegerValue(125, UnityEngine.Random.Range(0, 1040000));

        //Flag that the song has been randomized
        AC.GlobalVariables.SetBooleanValue(126, true);
    }

    /// <summary>
    /// Must run before ResetVolume, which reads global float 127 back; until then 127 holds
    /// whatever was stored there earlier.
    /// </summary>
    void SetVolumeToZero()
    {
        float currentMusicVolume = AC.Options.GetMusicVolume();
        AC.GlobalVariables.SetFloatValue(127, currentMusicVolume);
        AC.KickStarter.music.SetVolume(0f);
        Debug.Log("Music volume set to 0");
    }

    void ResetVolume()
    {
        AC.KickStarter.music.SetVolume(AC.GlobalVariables.GetFloatValue(127));
        Debug.Log("Music volume restored to " + AC.Options.GetMusicVolume());
    }

    /// <summary>
    /// Order matters: AttachEqComponents saves the targets in globals 128 to 131 that the crossfade
    /// coroutines read, so swapping the calls would fade toward older values.
    /// </summary>
    void ApplyEq()
    {
        AttachEqComponents();
        CrossFadeEq(3.6f);
    }

    void ApplyEqInstant()
    {
        AttachEqComponents();
        ApplyEqValuesInstant();
    }

    /// <summary>
    /// Needs both filter components on this object and a MusicEngine object; for each filter
    /// enabled here, AttachEqComponents has already put a matching one on MusicEngine.
    /// </summary>
    void ApplyEqValuesInstant()
    {
        AudioLowPassFilter audioLowPassFilter = transform.GetComponent<AudioLowPassFilter>();
        AudioHighPassFilter audioHighPassFilter = transform.GetComponent<AudioHighPassFilter>();
        if (audioHighPassFilter.isActiveAndEnabled)
        {
            GameObject.Find("MusicEngine").transform.GetComponent<AudioHighPassFilter>().cutoffFrequency = audioHighPassFilter.cutoffFrequency;
            GameObject.Find("MusicEngine").transform.GetComponent<AudioHighPassFilter>().highpassResonanceQ = audioHighPassFilter.highpassResonanceQ;
        }
        else if (GameObject.Find("MusicEngine").transform.GetComponent<AudioHighPassFilter>())
        {
            GameObject.Find("MusicEngine").transform.GetComponent<AudioHighPassFilter>().cutoffFrequency = audioHighPassFilter.cutoffFrequency;
            GameObject.Find("MusicEngine").transform.GetComponent<AudioHighPassFilter>().highpassResonanceQ = audioHighPassFilter.highpassResonanceQ;
        }

        if (audioLowPassFilter.isActiveAndEnabled)
        {
            GameObject.Find("MusicEngine").transform.GetComponent<AudioLowPassFilter>().cutoffFrequency = audioLowPassFilter.cutoffFrequency;
            GameObject.Find("MusicEngine").transform.GetComponent<AudioLowPassFilter>().lowpassResonanceQ = audioLowPassFilter.lowpassResonanceQ;
        }
        else if (GameObject.Find("MusicEngine").transform.GetComponent<AudioLowPassFilter>())
        {

            // With this object's low-pass disabled, an existing MusicEngine low-pass gets cutoff 0
            // and Q 0 instead of copied settings.
            GameObject.Find("MusicEngine").transform.GetComponent<AudioLowPassFilter>().cutoffFrequency = 0f;
            GameObject.Find("MusicEngine").transform.GetComponent<AudioLowPassFilter>().lowpassResonanceQ = 0f;
        }
    }

    /// <summary>
    /// Targets come from globals 128 and 129, written by SaveEqValues, so start this only after
    /// AttachEqComponents. While the MusicEngine filter is disabled, the loop keeps yielding
    /// without changes.
    /// </summary>
    IEnumerator InterpolateLowFilterEq(float lerpSpeed)
    {
        float cutoffFrequency = AC.GlobalVariables.GetFloatValue(128);
        float lowPassResonanceQ = AC.GlobalVariables.GetFloatValue(129);
        AudioLowPassFilter audioLowPassFilter = GameObject.Find("MusicEngine").transform.GetComponent<AudioLowPassFilter>();
        audioLowPassFinishedInterpolating = false;
        while (!audioLowPassFinishedInterpolating)
        {
            if (audioLowPassFilter.isActiveAndEnabled && !audioLowPassFinishedInterpolating)
            {
                // Each frame covers lerpSpeed times deltaTime of the remaining gap; at 3.6 and 60
                // fps that is about 6 percent.
                audioLowPassFilter.cutoffFrequency = Mathf.Lerp(audioLowPassFilter.cutoffFrequency, cutoffFrequency, lerpSpeed * Time.deltaTime);
                audioLowPassFilter.lowpassResonanceQ = Mathf.Lerp(audioLowPassFilter.lowpassResonanceQ, lowPassResonanceQ, lerpSpeed * Time.deltaTime);
                // Ends within a hertz and a hundredth of Q: repeated lerping stalls just short of
                // the targets.
                if (Mathf.Abs(audioLowPassFilter.cutoffFrequency - cutoffFrequency) < 1f && Mathf.Abs(audioLowPassFilter.lowpassResonanceQ - lowPassResonanceQ) < 0.01f)
                {
                    // Example at 60 fps and speed 3.6: the gap shrinks to 94 percent each frame,
                    // so a 21500 Hz cutoff gap falls under 1 Hz after about 161 frames, close to
                    // 2.7 seconds.
                    audioLowPassFinishedInterpolating = true;
                }
            }
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Mirror of InterpolateLowFilterEq for the high-pass filter, with targets from globals 130 and
    /// 131 and the same 1 Hz and 0.01 Q tolerances.
    /// </summary>
    IEnumerator InterpolateHighFilterEq(float lerpSpeed)
    {
        float cutoffFrequency = AC.GlobalVariables.GetFloatValue(130);
        float highpassResonanceQ = AC.GlobalVariables.GetFloatValue(131);
        AudioHighPassFilter audioHighPassFilter = GameObject.Find("MusicEngine").transform.GetComponent<AudioHighPassFilter>();
        audioHighPassFinishedInterpolating = false;
        while (!audioHighPassFinishedInterpolating)
        {
            if (audioHighPassFilter.isActiveAndEnabled && !audioHighPassFinishedInterpolating)
            {
                audioHighPassFilter.cutoffFrequency = Mathf.Lerp(audioHighPassFilter.cutoffFrequency, cutoffFrequency, lerpSpeed * Time.deltaTime);
                audioHighPassFilter.highpassResonanceQ = Mathf.Lerp(audioHighPassFilter.highpassResonanceQ, highpassResonanceQ, lerpSpeed * Time.deltaTime);
                if (Mathf.Abs(audioHighPassFilter.cutoffFrequency - cutoffFrequency) < 1f && Mathf.Abs(audioHighPassFilter.highpassResonanceQ - highpassResonanceQ) < 0.01f)
                {
                    audioHighPassFinishedInterpolating = true;
                }
            }
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Each filter enabled here is added to MusicEngine if absent and then enabled there; each one
    /// disabled here is disabled there if present. Without a MusicEngine, nothing happens, not even
    /// the save.
    /// </summary>
    void AttachEqComponents()
    {
        Debug.Log("attaching component..");
        GameObject musicEngine = GameObject.Find("MusicEngine");
        if (musicEngine)
        {
            AudioLowPassFilter audioLowPassFilter = transform.GetComponent<AudioLowPassFilter>();
            AudioHighPassFilter audioHighPassFilter = transform.GetComponent<AudioHighPassFilter>();
            if (audioLowPassFilter.isActiveAndEnabled)
            {
                if (!musicEngine.GetComponent<AudioLowPassFilter>())
                {
                    // A new filter starts from default settings, which the crossfade then moves
                    // toward the saved targets.
                    musicEngine.AddComponent(typeof(AudioLowPassFilter));
                }
                musicEngine.GetComponent<AudioLowPassFilter>().enabled = true;
            }
            else if (musicEngine.GetComponent<AudioLowPassFilter>())
            {
                musicEngine.GetComponent<AudioLowPassFilter>().enabled = false;
            }

            if (audioHighPassFilter.isActiveAndEnabled)
            {
                if (!musicEngine.GetComponent<AudioHighPassFilter>())
                {
                    musicEngine.AddComponent(typeof(AudioHighPassFilter));
                }
                musicEngine.GetComponent<AudioHighPassFilter>().enabled = true;
            }
            else if (musicEngine.GetComponent<AudioHighPassFilter>())
            {
                musicEngine.GetComponent<AudioHighPassFilter>().enabled = false;
            }

            // Saving here means both the instant path and the crossfade path find current targets
            // in globals 128 to 131.
            SaveEqValues();
        }
    }

    /// <summary>
    /// Starts a coroutine for each MusicEngine filter that exists and is enabled; starting by
    /// method name passes lerpSpeed as the single argument and allows StopCoroutine by the same
    /// name.
    /// </summary>
    void CrossFadeEq(float lerpSpeed)
    {
        GameObject musicEngine = GameObject.Find("MusicEngine");
        if (musicEngine && musicEngine.GetComponent<AudioLowPassFilter>() && musicEngine.GetComponent<AudioLowPassFilter>().enabled)
        {
            StartCoroutine("InterpolateLowFilterEq", lerpSpeed);
        }
        if (musicEngine && musicEngine.GetComponent<AudioHighPassFilter>() && musicEngine.GetComponent<AudioHighPassFilter>().enabled)
        {
            StartCoroutine("InterpolateHighFilterEq", lerpSpeed);
        }
    }

    /// <summary>
    /// High-pass settings go to globals 130 and 131, or zeros when this object's high-pass is
    /// disabled; low-pass settings go to 128 and 129 from this object's filter in either case.
    /// </summary>
    void SaveEqValues()
    {
        AudioLowPassFilter audioLowPassFilter = transform.GetComponent<AudioLowPassFilter>();
        AudioHighPassFilter audioHighPassFilter = transform.GetComponent<AudioHighPassFilter>();
        if (audioHighPassFilter.isActiveAndEnabled)
        {
            AC.GlobalVariables.SetFloatValue(130, audioHighPassFilter.cutoffFrequency);
            AC.GlobalVariables.SetFloatValue(131, audioHighPassFilter.highpassResonanceQ);
        }
        else
        {
            AC.GlobalVariables.SetFloatValue(130, 0f);
            AC.GlobalVariables.SetFloatValue(131, 0f);
        }

        if (audioLowPassFilter.isActiveAndEnabled)
        {
            AC.GlobalVariables.SetFloatValue(128, audioLowPassFilter.cutoffFrequency);
            AC.GlobalVariables.SetFloatValue(129, audioLowPassFilter.lowpassResonanceQ);
        }
        else
        {
            AC.GlobalVariables.SetFloatValue(128, audioLowPassFilter.cutoffFrequency);
            AC.GlobalVariables.SetFloatValue(129, audioLowPassFilter.lowpassResonanceQ);
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so GetComponent still finds the filters until
    /// then.
    /// </summary>
    void RemoveEqFilters()
    {
        Debug.Log("removing filters from Game engine..");
        GameObject musicEngine = GameObject.Find("MusicEngine");
        if (musicEngine)
        {
            if (musicEngine.GetComponent<AudioLowPassFilter>())
            {
                Destroy(musicEngine.GetComponent<AudioLowPassFilter>());
            }
            if (musicEngine.GetComponent<AudioHighPassFilter>())
            {
                Destroy(musicEngine.GetComponent<AudioHighPassFilter>());
            }
        }
    }
}

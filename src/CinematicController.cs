/*
 * Steps through a row of clip objects in time with the music. Each physics step compares the
 * MusicEngine AudioSource time with timings[currentClip]. Once that time is reached, it hides the
 * previous clip, shows and animates the current one and runs its cutscene if one is set. Until
 * musicEngine is found by InitController or assigned, nothing advances.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class CinematicController : MonoBehaviour
{
    public GameObject[] clips;
    public int currentClip = 1;
    public float[] timings;
    bool finished = false;
    public AC.ActionList[] cutscenes;
    public GameObject musicEngine;

    public void InitController()
    {
        musicEngine = GameObject.Find("MusicEngine");
    }

    public void StartClip()
    {
        if (currentClip != 0)
        {
            clips[currentClip - 1].SetActive(false);
        }
        clips[currentClip].SetActive(true);
        clips[currentClip].transform.GetComponent<Animator>().Play("start");
        if (cutscenes[currentClip] != null)
        {
            cutscenes[currentClip].Interact();
        }

        currentClip++;
        // Example with three clips: starts at index 1 and then 2 leave currentClip at 3, so the
        // checks stop.
        if (currentClip >= clips.Length)
        {
            finished = true;
        }
    }

    public void FixedUpdate()
    {
        if (!finished)
        {
            CheckForTime();
        }
    }

    void CheckForTime()
    {
        if (musicEngine == null) return;
        if (musicEngine.transform.GetComponent<AudioSource>().time >= timings[currentClip])
        {
            StartClip();
        }
    }
}

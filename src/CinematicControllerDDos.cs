/*
 * Starts animated clip objects one by one as the music engine's AudioSource time passes each entry
 * in timings. InitController must run first, since CheckForTime returns early while musicEngine is
 * null. After that, FixedUpdate calls StartClip each time the audio time reaches
 * timings[currentClip], until currentClip reaches clips.Length. timings and cutscenes are read at
 * the same index as clips, and a null cutscene entry is skipped.
 */
using UnityEngine;
using UnityEngine.Video;
using AC;

public class CinematicControllerDDos : MonoBehaviour
{
    public int currentClip = 1;
    public GameObject[] clips;
    public float[] timings;

    private bool finished;

    public ActionList[] cutscenes;

    public GameObject musicEngine;

    public void InitController()
    {
        musicEngine = GameObject.Find("MusicEngine");
    }

    public void StartClip()
    {
        // Earlier clips are left active; from index 6 on, starting a clip hides the one before it.
        if(currentClip > 5)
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

    private void CheckForTime()
    {
        if(musicEngine == null)
        {
            return;
        }
        
        if(musicEngine.transform.GetComponent<AudioSource>().time >= timings[currentClip])
        {
            StartClip();
        }
    }
}

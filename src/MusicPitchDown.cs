/*
 * Once PitchDown is called, slides the MusicEngine AudioSource pitch from 1 toward -0.1 over about
 * 1/time seconds; RestorePitch sets it back to 1.
 */
using UnityEngine;

public class MusicPitchDown : MonoBehaviour
{
    float normalPitch = 1.0f;
    float lowPitch = -0.1f;
    public float time = 1.0f;
    bool isPitchingDown = false;
    GameObject musicEngine;

    float t;

    // Start is called before the first frame update
    void Start()
    {
        musicEngine = GameObject.Find("MusicEngine");
    }

    public void PitchDown()
    {
        isPitchingDown = true;
    }

    void Update()
    {
        if (isPitchingDown)
        {
            musicEngine.transform.GetComponent<AudioSource>().pitch = Mathf.Lerp(normalPitch, lowPitch, t);
            // With time 1 at 60 fps, t passes 1 after about 60 frames; t is never reset, so a
            // later PitchDown goes straight to the end value.
            t += time * Time.deltaTime;
            if (t > 1f)
            {
                isPitchingDown = false;
            }
        }
    }

    void RestorePitch()
    {
        musicEngine.transform.GetComponent<AudioSource>().pitch = normalPitch;
    }
}

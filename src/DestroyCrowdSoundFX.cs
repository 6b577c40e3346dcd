using UnityEngine;

public class DestroyCrowdSoundFX : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Stops the sound before destroying it, and only if the object exists.
        GameObject crowdSFX = GameObject.Find("Crowd_AngrySFX");
        if (crowdSFX != null)
        {
            crowdSFX.transform.GetComponent<AudioSource>().Stop();
            DestroyImmediate(crowdSFX);
        }
    }
}

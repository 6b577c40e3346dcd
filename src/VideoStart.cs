/*
 * Plays the VideoPlayer on this object when StartVideo is invoked.
 */
using UnityEngine;
using UnityEngine.Video;

public class VideoStart : MonoBehaviour
{
    private void StartVideo()
    {
        transform.GetComponent<VideoPlayer>().Play();
    }
}

/*
 * Moves a cloud left by one pixel every delay seconds once StartMove is called, and wraps it to
 * rightMarker's x after it passes leftMarker. When it reaches leftMargin it starts SlaveCloud's
 * own movement a single time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundClouds : MonoBehaviour
{
    public float delay = 1f;
    public GameObject leftMarker;
    public GameObject rightMarker;
    /// <summary>
    /// A fixed world x, used as the lower bound for the random start position and as the point
    /// where the slave cloud is started.
    /// </summary>
    float leftMargin = -15.39f;

    public GameObject SlaveCloud;
    // Start is called before the first frame update
    public void Start()
    {
        // pos is applied only in the else branch; a cloud that has a SlaveCloud gets a random x
        // instead.
        Vector3 pos = transform.position;
        pos.x = rightMarker.transform.position.x;
        if (SlaveCloud != null)
        {
            RandomizePosition();
        }
        else
        {
            transform.position = pos;
        }
 
    }

    void RandomizePosition()
    {
        // The float Random.Range includes both ends, so x falls between -15.39 and rightMarker's
        // x.
        float x = Random.Range(leftMargin, rightMarker.transform.position.x);
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }

    public void StartMove()
    {
 
        StartCoroutine(MoveClouds());
    }

    IEnumerator MoveClouds()
    {
        while(true){
            yield return new WaitForSeconds(delay);
            transform.position += PixelTools.PIXEL_SIZE * Vector3.left;
            

            if (transform.position.x < leftMarker.transform.position.x)
            {
                transform.position = new Vector3(rightMarker.transform.position.x, transform.position.y, transform.position.z);
            }
            if (transform.position.x <= leftMargin)
            {
                if (SlaveCloud != null)
                {
                    SlaveCloud.transform.GetComponent<BackgroundClouds>().StartMove();
                    // Clearing the reference means the handoff happens once, even though later
                    // laps pass leftMargin again.
                    SlaveCloud = null;
                }
            }
        }
    }
}

/*
 * Puts the cloud at a random x between the two markers on Start. After StartMove, it steps one
 * pixel left every delay seconds in an endless loop and jumps back to the right marker once it
 * passes the left one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DarkClouds : MonoBehaviour
{
    public float delay = 1f;
    public GameObject leftMarker;
    public GameObject rightMarker;
    // Start is called before the first frame update
    void Start()
    {
        RandomizePosition();
    }

    void RandomizePosition(){
        float x = Random.Range(leftMarker.transform.position.x, rightMarker.transform.position.x);
        transform.position = new Vector3(x, transform.position.y, transform.position.z); 
    }

    public void StartMove()
     {
 
        // Every call starts another coroutine, so calling it twice makes the cloud move two pixels
        // per delay.
        StartCoroutine(MoveClouds());
     }

    IEnumerator MoveClouds()
    {
        while(true){
            yield return new WaitForSeconds(delay);
            transform.position += PixelTools.PIXEL_SIZE * Vector3.left;
            if (transform.position.x < leftMarker.transform.position.x)
            {
                // Wraps to the right marker's x; y and z stay.
                transform.position = new Vector3(rightMarker.transform.position.x, transform.position.y, transform.position.z);
            }
        }
    }
}

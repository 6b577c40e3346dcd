/*
 * Scrolls a belt of pieces alongside the sushi conveyor, stepping by the same distance and delay
 * as the ScrollingSushi component. Pieces start spaced out from piece 0 and step right each tick.
 * Once past leftBorder plus tableSize pixels, a piece jumps back to piece 0's starting position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScrollingThreadmill : MonoBehaviour
{
    public GameObject[] threadPieces;
    public int xSpeed;
    public float leftBorder;
    public float tableSize;
    public int xSpaceBetweenPieces;
    public float scrollSpeedDelay;
    public Vector3 PieceStartPosition;
    public GameObject ScrollingSushi;
    public int BaseSortOrder = 12;


    private void Start()
    {
        // These are inspector values that ScrollingSushi does not change, so the order in which
        // the two Start methods run does not matter.
        scrollSpeedDelay = this.ScrollingSushi.GetComponent<ScrollingSushi>().scrollSpeedDelay;
        xSpeed = this.ScrollingSushi.GetComponent<ScrollingSushi>().xSpeed;
        leftBorder = this.transform.position.x;
        InitThreadmill();
        StartCoroutine(ScrollThreadmill());
    }

    private void InitThreadmill()
    {
        for (int i = 1; i < threadPieces.Length; i++)
        {
            // Fixed spacing of 29 pixels.
            threadPieces[i].transform.position = new Vector3(threadPieces[i].transform.position.x + i * 29 * PixelTools.PIXEL_SIZE, threadPieces[i].transform.position.y, threadPieces[i].transform.position.z);
        }
        PieceStartPosition = threadPieces[0].transform.position;
    }

    private IEnumerator ScrollThreadmill()
    {
        while (true)
        {
            for (int i = 0; i < threadPieces.Length; i++)
            {
                if (threadPieces[i].transform.position.x >= leftBorder + tableSize * PixelTools.PIXEL_SIZE)
                {
                    // Move the piece back to the start position
                    threadPieces[i].transform.position = PieceStartPosition;

                    // Each recycled piece gets the next order, which draws it over earlier
                    // recycled pieces. Orders cycle from 12 to 24: for example, a piece given 24
                    // leaves BaseSortOrder at 25, which wraps to 12.
                    threadPieces[i].transform.GetComponent<SpriteRenderer>().sortingOrder = BaseSortOrder;
                    BaseSortOrder++;


                    if (BaseSortOrder > 24)
                    {
                        BaseSortOrder = 12;
                    }
                }

                // Update the current x position with the speed
                threadPieces[i].transform.position =
                    new Vector3(threadPieces[i].transform.position.x + xSpeed * PixelTools.PIXEL_SIZE, threadPieces[i].transform.position.y, threadPieces[i].transform.position.z);
            }

            yield return new WaitForSeconds(scrollSpeedDelay);
        }
    }
}

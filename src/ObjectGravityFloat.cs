/*
 * Makes a resting object bob by one pixel. Every waitTime seconds it checks whether the object is
 * still at oldPosition. If it is, the object moves one pixel away from that point, alternating
 * down and up through isDown. Otherwise the current position is recorded as the new oldPosition.
 */
using UnityEngine;

public class ObjectGravityFloat : MonoBehaviour
{
    public float waitTime = 0.75f;

    public Vector3 oldPosition;
    public Vector3 newPosition;
    public Vector3 wobPosition;

    private float timer = 0f;

    public bool isDown;
    public bool isWobbing;

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > waitTime)
        {
            timer -= waitTime;
            checkForPosition();
            if (isWobbing == true)
            {
                transform.GetComponent<Rigidbody2D>().transform.position = wobPosition;
            }
            else
            {
                oldPosition = transform.GetComponent<Rigidbody2D>().transform.position;
            }
        }                   
    }

    void checkForPosition()
    {
        // Trace from rest at y: tick 1 moves the object to y minus one pixel. Tick 2 sees the
        // change and stores that as oldPosition. Tick 3 moves it back up to y, and tick 4 stores y
        // again.
        if (transform.position == oldPosition)
        {

            isWobbing = true;
            if (isDown == true)
            {
                wobPosition = new Vector3(oldPosition.x, oldPosition.y + PixelTools.PIXEL_SIZE, oldPosition.z);
            }
            else
            {
                wobPosition = new Vector3(oldPosition.x, oldPosition.y - PixelTools.PIXEL_SIZE, oldPosition.z);
            }

            isDown = !isDown;

        }
        else
        {
            isWobbing = false;
        }
    }
}

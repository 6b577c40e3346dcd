/*
 * Animates a sprite each frame: it spins, pulses its scale, cycles its colour and swings along the
 * line between two target objects. Spin, scale and colour follow game time, while the swing uses
 * real time since startup.
 */
using UnityEngine;

public class CheckerBoard : MonoBehaviour
{
    public float zoomFactor;
    public GameObject childChecker;
    public GameObject targetLeft;
    public GameObject targetRight;
    public Color color1;
    public Color color2;
    public bool direction;
    public bool snapValue;
    public float speed;
    public float xDistance;
    public float rotateSpeed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);

        // Scale runs from 0.6 up to 0.6 + zoomFactor, e.g. zoomFactor 0.4 gives 0.6 when the
        // cosine is 0 and 1.0 when it is ±1.
        transform.localScale = new Vector3(0.6f + zoomFactor * Mathf.Abs(Mathf.Cos(Time.time)), 0.6f + zoomFactor * Mathf.Abs(Mathf.Cos(Time.time)), 1);

        // PingPong goes from color1 to color2 and back every 2 seconds.
        GetComponent<SpriteRenderer>().color = Color.Lerp(color1, color2, Mathf.PingPong(Time.time, 1));

        Swing();
    }

    void Swing()
    {
        float xOffset = targetRight.transform.position.x - targetLeft.transform.position.x;
        float yOffset = targetRight.transform.position.y - targetLeft.transform.position.y;

        Vector3 newPosition = transform.position;
        // Cosine starts at targetRight and sine at targetLeft; both swing from targetLeft minus
        // the offset up to targetRight, e.g. left x 0 and right x 2 give x from -2 to 2.
        if (direction)
        {
            newPosition.x = targetLeft.transform.position.x + Mathf.Cos(Time.realtimeSinceStartup * speed) * xOffset;
            newPosition.y = targetLeft.transform.position.y + Mathf.Cos(Time.realtimeSinceStartup * speed) * yOffset;
        }
        else
        {
            newPosition.x = targetLeft.transform.position.x + Mathf.Sin(Time.realtimeSinceStartup * speed) * xOffset;
            newPosition.y = targetLeft.transform.position.y + Mathf.Sin(Time.realtimeSinceStartup * speed) * yOffset;
        }

        if(snapValue)
        {
            // Only x is snapped to the pixel grid.
            newPosition.x = PixelTools.SnapValue(newPosition.x);
        }
  
        transform.position = newPosition;
    }
}

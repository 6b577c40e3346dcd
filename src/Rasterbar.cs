/*
 * Builds lineCount sprite lines, one pixel apart, as children of this object, and colors each line
 * through lineColors into palette. While movement is on, the colors cycle every wobDelay seconds.
 * Per frame it can also bob the bar on a wave, switch the lines' sorting order at two markers, or,
 * after Disappear, glide to goAwayMarker and destroy itself. RasterbarFlasher reads rasterLines
 * and lineCount from here.
 */
using System.Collections.Generic;
using UnityEngine;
using AC;
using UnityEngine.UI;

public class Rasterbar : MonoBehaviour
{
    public int lineCount;

    public Color[] palette;
    /// <summary>
    /// Each entry is an index into palette, and the cycle runs over this array's length.
    /// </summary>
    public int[] lineColors;

    public List<GameObject> rasterLines;

    public GameObject rasterLine;
    public int baseColour;

    private float previousTime;

    public float wobDelay;

    public bool movement;

    public int sortOrder;

    public bool moveOnY;
    public float height = 30;
    public bool moveDirection;
    public float wobBase;
    public float wobAmount;
    private float timeSinceStart;

    public bool prioritySwitch;
    public int lowPriority;
    public int highPriority;
    public GameObject highPriorityMarker;
    public GameObject lowPriorityMarker;

    public bool mustGoAway;
    public float goAwaySpeed;
    public GameObject goAwayMarker;


    private void Start()
    {
        CreateLines();
    }
    private void CreateLines()
    {
        rasterLines = new List<GameObject>();
        for (int i = 0; i < lineCount; i++)
        {
            // The lines are parented to this object, so they move with it when the bar bobs or
            // glides away.
            GameObject thisLine = Instantiate(rasterLine, transform, true);
            Vector3 thisPos = transform.position;
            thisPos.y += i * PixelTools.PIXEL_SIZE;
            thisLine.transform.position = thisPos;

            rasterLines.Add(thisLine);
        }
        // Turns wobBase from an offset into an absolute y. This runs once, from Start.
        wobBase = transform.position.y + wobBase;
        // force skips the wobDelay check, so the lines are colored as soon as they are created.
        Recolour(true);

    }

    public Color GetOriginalColor(int rasterBarLine)
    {

        return palette[lineColors[rasterBarLine]];
    }
    void Recolour(bool force = false)
    {
        float time = Time.time;
        if ((time - previousTime >= wobDelay) || force)
        {
            previousTime = time;
            for (int i = 0; i < lineCount; i++)
            {
                var colorIndex = (i + baseColour) % lineColors.Length;
                rasterLines[i].transform.GetComponent<SpriteRenderer>().color = palette[lineColors[colorIndex]];
                // Each recolor also resets every line to sortOrder. When the bar is past a
                // priority marker, SetPriority runs later in the same Update and overrides it.
                rasterLines[i].transform.GetComponent<SpriteRenderer>().sortingOrder = sortOrder;
            }
            // Moves the cycle forward by one slot and wraps to 0 at lineColors.Length, so the
            // pattern shifts one line per tick.
            baseColour++;
            if (baseColour == lineColors.Length)
            {
                baseColour = 0;
            }
        }
    }
    void Update()
    {
        if (movement)
        {
            Recolour();
        }
        if (moveOnY)
        {
            VerticalMovement();
        }
        if (prioritySwitch)
        {
            SetPriority();
        }
        if (mustGoAway)
        {
            MoveAway();
        }
    }

    public void Disappear()
    {
        moveOnY = false;
        // Turns off the bobbing so it doesn't fight MoveTowards over the position.
        mustGoAway = true;
    }

    void MoveAway()
    {
        float step = goAwaySpeed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, goAwayMarker.transform.position, step);
        // Destroys the object once it is within 0.001 units. MoveTowards lands exactly on the
        // target when a step covers the remaining gap.
        if (Vector3.Distance(transform.position, goAwayMarker.transform.position) < 0.001f)
        {
            Destroy(this.gameObject);
        }
    }
    void SetPriority()
    {
        // Between the two markers neither branch runs, so the lines keep the order they last
        // received.
        if (transform.position.y >= highPriorityMarker.transform.position.y)
        {
            for (int i = 0; i < lineCount; i++)
            {
                rasterLines[i].transform.GetComponent<SpriteRenderer>().sortingOrder = highPriority;
            }
        }
        else if (transform.position.y <= lowPriorityMarker.transform.position.y)
        {
            for (int i = 0; i < lineCount; i++)
            {
                rasterLines[i].transform.GetComponent<SpriteRenderer>().sortingOrder = lowPriority;
            }

        }

    }

    void VerticalMovement()
    {
        timeSinceStart += Time.deltaTime;
        Vector3 currentPos = transform.position;
        var wave = 0f;
        if (moveDirection) { wave = Mathf.Sin(wobAmount + Time.time); }
        else { wave = Mathf.Cos(wobAmount + Time.time); }

        // wobAmount shifts the wave's phase and height sets its size. Example: with height 30 and
        // wave 1, y is wobBase + 30.
        currentPos.y = wobBase + height * wave;
        transform.position = currentPos;
    }
}

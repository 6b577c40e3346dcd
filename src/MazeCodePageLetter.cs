/*
 * Moves one letter sprite each frame. While isMoving is set, it either orbits the player on an
 * ellipse or walks toward a target point, and two coroutines change its width. MoveToPoint
 * switches it from orbiting to walking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AC;


public class MazeCodePageLetter : MonoBehaviour
{
    public int symbolId;
    public float angleOffset;
    //Rotation center
    public Vector2 _centre; // set from external script

    public float RotateSpeed = 5f;
    public float Radius = 2f;

    // set from external script
    public float _angle;

    public float yCorr;
    public float yDistortion;
    public float a;
    public float b;

    public string letterSpriteName;
    public int colorId;
    //-------------
    public GameObject ThePlayer;
    public bool IsRotating;
    public bool isMoving;
    public float WalkSpeed;
    public Vector3 TargetDestination;
    public float ShrinkAmount;
    public float ShrinkSpeed;
    
    //marker movement offset
    public float MarkerYOffset;


    void Start()
    {
        //Initialisiation
        _centre = transform.position;
        ThePlayer = GameObject.Find("Guy");
    }

    void Update()
    {
        if (isMoving)
        {
            if(IsRotating)
                Rotate();
            else
                MoveToDoor();
        }
    }

    void Rotate()
    {
        // set angle
        _angle += RotateSpeed * Time.deltaTime;

        // E.g. a 1, b 0.5, Radius 2 at phase 0 gives the offset (0, 1).
        Vector2 offset = new Vector2(a * Mathf.Sin(_angle + angleOffset), b * Mathf.Cos(_angle + angleOffset)) * Radius;
        _centre = ThePlayer.transform.position;
        Vector2 newCentre = _centre + offset;
        // x adds the offset a second time on top of newCentre, so the horizontal reach is doubled;
        // y is newCentre.y plus yCorr.
        Vector3 orbitPosition = new Vector3(newCentre.x + offset.x, newCentre.y + yCorr, 0);
        this.transform.position = PixelTools.SnapVector(orbitPosition, true);
    }

    void MoveToDoor()
    {
        float step = WalkSpeed * Time.deltaTime;
        
        // MoveTowards does not overshoot, so the letter stops MarkerYOffset above the target.
        Vector3 newPos = Vector3.MoveTowards(transform.position, TargetDestination + Vector3.up * MarkerYOffset, step);
        transform.position = newPos;
    }

    public void MoveToPoint(Vector3 point)
    {
        IsRotating = false;
        isMoving = true;
        TargetDestination = point;
    }

    public IEnumerator Shrink()
    {
        // E.g. x scale 1.0 with ShrinkAmount 0.25 steps to 0.75, 0.5 and 0.25, then stops.
        while (transform.localScale.x > ShrinkAmount)
        {
            transform.localScale -= new Vector3(ShrinkAmount, 0, 0);
            yield return new WaitForSeconds(ShrinkSpeed);
        }
    }
    
    public IEnumerator Grow()
    {
        // E.g. from 0.25 in steps of 0.25 it ends at 1.25, the first value above 1.
        while (transform.localScale.x <= 1)
        {
            transform.localScale += new Vector3(ShrinkAmount, 0, 0);
            yield return new WaitForSeconds(ShrinkSpeed);
        }
    }
}

/*
 * Once StartDrift is called, this drifts the object up and to the left in pixel steps while
 * growing a PixelShrinkSprite's shrink value. Three timers run: one adds ShrinkAmount to shrink,
 * one moves the object XSpeed pixels left and YSpeed pixels up, and one multiplies ShrinkAmount by
 * shrinkSpeedIncrement.
 */
using UnityEngine;

public class SpaceShipDrift : MonoBehaviour
{
    public bool canDriftAndShrink;
    public float EffectSpeed;
    public float ShrinkAmount;
    public float waitTimeShrink = 0.75f;
    public float waitTimeMove = 0.75f;
    public float waitTimeShrinkBoost = 0.75f;
    private float timerShrink = 0f;
    private float timerMove = 0f;

    public int movementCounter = 0;
    public float XSpeed;
    public float YSpeed;

    public float shrinkSpeedIncrement;
    public float timerShrinkBoost = 0f;

    void Update()
    {
        if(canDriftAndShrink == true)
        {
            Drift();
            timerShrinkBoost += Time.deltaTime;
            // Each interval is scaled by EffectSpeed, so a larger value slows every effect.
            // Subtracting the interval keeps the leftover time, but even a long frame triggers at
            // most one step.
            if (timerShrinkBoost > waitTimeShrinkBoost *  EffectSpeed)
            {
                // With ShrinkAmount 1 and an increment of 1.5, successive boosts make the amount
                // 1.5, then 2.25, so shrink steps grow geometrically.
                ShrinkAmount = ShrinkAmount * shrinkSpeedIncrement;
                timerShrinkBoost -= waitTimeShrinkBoost *  EffectSpeed;
            }
        }                
    }
    void Drift()
    {
        timerShrink += Time.deltaTime;
        if (timerShrink > waitTimeShrink *  EffectSpeed)
        {
            timerShrink -= waitTimeShrink *  EffectSpeed;
            if (transform.GetComponent<PixelShrinkSprite>() != null)
            {
                transform.GetComponent<PixelShrinkSprite>().shrink += ShrinkAmount;
            }
        }       
        timerMove += Time.deltaTime;
        if (timerMove > waitTimeMove *  EffectSpeed)
        {
            timerMove -= waitTimeMove *  EffectSpeed;

            MoveLeft();
            MoveUp();
            movementCounter = 0;
        }     
        
    }

    private void MoveLeft()
    {
        transform.GetComponent<Rigidbody2D>().position = transform.GetComponent<Rigidbody2D>().position + new Vector2(-PixelTools.PIXEL_SIZE * XSpeed, 0 * YSpeed);
    }

    private void MoveUp()
    {
        transform.GetComponent<Rigidbody2D>().position = transform.GetComponent<Rigidbody2D>().position + new Vector2(0, PixelTools.PIXEL_SIZE * YSpeed);
    }

    public void StartDrift()
    {
        canDriftAndShrink = true;
    }
}

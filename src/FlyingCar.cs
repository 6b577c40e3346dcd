/*
 * Moves a car sprite back and forth between two markers. Cars share an active-car counter in local
 * integer 7, limited by local integer 6, and share animators taken from a FlyingCarController.
 * MoveCar waits until the counter is below the limit, then claims a slot and an animator and moves
 * the car in pixel steps. When a marker is passed, WaitForMove resets the car, frees its slot and
 * animator, and polls until it can claim them again.
 */
using UnityEngine;
using System.Collections;
using AC;

public class FlyingCar : MonoBehaviour 
{

	public GameObject leftMarker;
	public GameObject rightMarker;
	public bool canMove = true;
	public float initialDelay = 5f;
	public float movementDelay;
	public float waitForMoveDelay = 5f;
	public bool isMovingLeft = false;
	public int speed;
	public FlyingCarController carsController;
	public int animatorID;

	void Start ()
	{
		PositionCar ();
		StartCoroutine (MoveCar ());
	}

	void PositionCar()
	{
		// This is a coin flip: a car moving left starts at the right marker, and one moving right
		// starts at the left marker.
		isMovingLeft = (Random.Range (0f, 100f) >= 50f) ? true : false;
		Vector3 pos = transform.position;

		if (isMovingLeft) 
		{
			pos.x = rightMarker.transform.position.x;
		} 
		else 
		{ 
			pos.x = leftMarker.transform.position.x;
		}

		// Height is random between the two markers' y values, and the position is snapped to the
		// pixel grid.
		pos.y = Random.Range (leftMarker.transform.position.y, rightMarker.transform.position.y);

		transform.position = PixelTools.SnapVector (pos, true);

		FaceDirection ();
		// The integer Random.Range excludes its upper bound, so speed is 1 or 2.
		speed = Random.Range (1, 3);
	}


	IEnumerator MoveCar()
	{
		yield return new WaitForSeconds (Random.Range (0f, initialDelay));

		// Waits until there is room below the limit before it increments the shared counter and
		// takes an animator, so waiting cars hold none.
		while (!CanAddNewCar ()) 
		{
			yield return new WaitForSeconds (Random.Range (0f, initialDelay));
		}

		SignalNewCar ();
		RandomizeAnimator ();

		while(true)
		{
			// Steps come movementDelay / 100 seconds apart. For example, a movementDelay of 5
			// gives 0.05 s.
			yield return new WaitForSeconds (movementDelay/100);

			if (canMove) 
			{
				if (isMovingLeft) 
				{
					MoveLeft ();
				} 
				else 
				{
					MoveRight ();
				}
			}
		}
	}

	void MoveLeft()
	{    
		transform.position += (speed*PixelTools.PIXEL_SIZE*(Vector3.left));

		if(transform.position.x < leftMarker.transform.position.x)
		{
			// Stopping movement here keeps the step loop idle until WaitForMove sets canMove
			// again.
			canMove = false;
			isMovingLeft = !isMovingLeft;
			StartCoroutine (WaitForMove ());

		}
	}

	void MoveRight()
	{    
		transform.position += (speed*PixelTools.PIXEL_SIZE*(Vector3.right));

		if(transform.position.x > rightMarker.transform.position.x)
		{
			canMove = false;
			isMovingLeft = !isMovingLeft;
			StartCoroutine (WaitForMove ());
		}
	}


	IEnumerator WaitForMove()
	{
		PositionCar ();
		// The animator and the counter slot are released before waiting, so other cars can use
		// them while this car is parked.
		ReleaseAnimator ();
		FaceDirection ();
		RemoveNewCar ();
		yield return new WaitForSeconds (Random.Range (0f, waitForMoveDelay));

		while (!canMove) 
		{
			yield return new WaitForSeconds (Random.Range (0f, waitForMoveDelay));

			if (CanAddNewCar ()) 
			{
				SignalNewCar ();
				RandomizeAnimator ();
				canMove = true;
			}
		}
	}

	void RandomizeAnimator()
	{
		Animator animator = GetComponent <Animator>();
		animatorID = carsController.GetAnimatorIndex ();
		animator.runtimeAnimatorController = carsController.animators[animatorID];
	}

	void ReleaseAnimator()
	{
		carsController.ReleaseAnimator (animatorID);
	}

	void FaceDirection()
	{
		if(isMovingLeft)
		{
			// A Y rotation of 0 faces left, and 180 mirrors the sprite to face right.
			transform.localRotation = Quaternion.Euler (new Vector3 (0.0f, 0.0f, 0.0f));
		}
		else
		{
			transform.localRotation = Quaternion.Euler (new Vector3 (0.0f, 180.0f, 0.0f));
		}
	}

	void SignalNewCar()
	{
		int carCounter = LocalVariables.GetIntegerValue(7);
		LocalVariables.SetIntegerValue (7, carCounter + 1);
	}

	void RemoveNewCar()
	{
		int carCounter = LocalVariables.GetIntegerValue(7);
		LocalVariables.SetIntegerValue (7, carCounter - 1);
	}

	bool CanAddNewCar()
	{
		// For example, with 3 active cars and a limit of 4, one more car may start.
		return (LocalVariables.GetIntegerValue (7) < LocalVariables.GetIntegerValue (6));
	}
}

using UnityEngine;


/// <summary>
/// Hands out animator controllers so no two cars use the same one at a time.
/// </summary>
public class FlyingCarController : MonoBehaviour 
{
	
	public RuntimeAnimatorController[] animators;
	public bool[] AnimatorBusy;

	// Use this for initialization
	void Start () 
	{
		AnimatorBusy = new bool[animators.Length];
	}

	public int GetAnimatorIndex()
	{
		int animationToPick = 0;
		bool animatorFound = false;

		// This never ends if every animator is busy, so there must be at least as many animators
		// as active cars.
		while (!animatorFound) 
		{
			animationToPick = Random.Range (0, animators.Length);

			if (!AnimatorBusy [animationToPick]) 
			{
				AnimatorBusy [animationToPick] = true;
				animatorFound = true;
			}
		}

		return animationToPick;
	}

	public void ReleaseAnimator(int animatorIndex)
	{
		AnimatorBusy [animatorIndex] = false;
	}
}

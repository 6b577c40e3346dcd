/*
 * Hands out animator controllers so that no two callers hold the same index at once, and tracks
 * which indices are taken in AnimatorBusy.
 */
using UnityEngine;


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
		int animatorIndex = 0;
		bool animatorFound = false;

		while (!animatorFound) 
		{
			// Random indices are tried until a free one turns up, so at least one entry must be
			// free when this is called.
			animatorIndex = Random.Range (0, animators.Length);

			if (!AnimatorBusy [animatorIndex]) 
			{
				AnimatorBusy [animatorIndex] = true;
				animatorFound = true;
			}
		}

		return animatorIndex;
	}

	public void ReleaseAnimator(int animatorIndex)
	{
		AnimatorBusy [animatorIndex] = false;
	}
}

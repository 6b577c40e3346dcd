/*
 * Gives this object's Animator a random controller from animators other than the one whose index
 * is stored in local variable 8, then stores the new index there for the next call.
 */
using UnityEngine;

public class NormieRandomizer : MonoBehaviour {

    public RuntimeAnimatorController[] animators;

    public void RandomizeNormie()
    {
        int currentAnimatorId = AC.LocalVariables.GetIntegerValue(8);
        int animatorId = Random.Range(0, animators.Length);

        // Rerolls until the index differs, so when the stored index is a valid one, at least two
        // controllers are needed for this loop to end.
        while (animatorId == currentAnimatorId)
        {
            animatorId = Random.Range(0, animators.Length);
        }

        this.transform.GetComponent<Animator>().runtimeAnimatorController = animators[animatorId];

        AC.LocalVariables.SetIntegerValue(8, animatorId);
    }
}

/*
 * Sets this object's Animator controller from Adventure Creator global boolean 25: AVRAnimator
 * when it is true, NonAVRAnimator otherwise. Each call re-reads the variable.
 */
using UnityEngine;
using AC;

public class AVRAnimatorSwitcher: MonoBehaviour
{
    public RuntimeAnimatorController NonAVRAnimator;
    public RuntimeAnimatorController AVRAnimator;


    public void SetAnimator()
    {
        if (GlobalVariables.GetBooleanValue(25 /* AVRisRunning */, true))
        {
            transform.GetComponent<Animator>().runtimeAnimatorController = AVRAnimator;
        }
        else
        {
            transform.GetComponent<Animator>().runtimeAnimatorController = NonAVRAnimator;
        }
    }
}

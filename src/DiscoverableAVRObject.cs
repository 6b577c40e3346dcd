/*
 * Shows and hides a group of animated objects tied to a hotspot on the same GameObject. The Appear
 * coroutine runs a sound action list and a pre-cutscene, then waits for global boolean 270 to turn
 * false. It then turns the hotspot off, plays each object's "appear" state, starts a 20-second
 * timer that calls Disappear, and runs a post-cutscene. Disappear plays "disappear", runs the
 * optional cutscene and sets the hotspot from global boolean 271. isVisible links the two, so
 * Disappear does nothing unless Appear ran since the last hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AC;
using UnityEngine.UI;

public class DiscoverableAVRObject : MonoBehaviour
{
    public GameObject[] AVRObjects;
    public Cutscene CutsceneOnDisappear;

    public bool isVisible = false;

    /// <summary>
    /// Jumps every object to its "idle" state at 0.2 speed and leaves isVisible unchanged, so a
    /// later Disappear still returns early unless Appear set it.
    /// </summary>
    public void AppearInstant()
    {
        foreach (GameObject avrObject in AVRObjects)
        {           
            if (avrObject.GetComponent<Animator>() != null)
            {
                Animator anim = avrObject.GetComponent<Animator>();
                anim.speed = 0.2f;
                anim.Play("idle");
            }
            else
            {
                Debug.Log(avrObject.name + "has no animator.. mumble mumble.");
            }
        }
    }

    /// <summary>
    /// Plays "disappear" at 0.2 speed without touching isVisible, the hotspot or
    /// CutsceneOnDisappear, unlike Disappear.
    /// </summary>
    public void DisappearInstant()
    {
        foreach (GameObject avrObject in AVRObjects)
        {
            if (avrObject.GetComponent<Animator>() != null)
            {
                Animator anim = avrObject.GetComponent<Animator>();
                anim.speed = 0.2f;
                anim.Play("disappear");                
            }
            else
            {
                Debug.Log(avrObject.name + "has no animator.. mumble mumble.");
            }
        }
    }

    private IEnumerator Appear()
    {
        isVisible = true;
        AdvGame.RunActionListAsset((ActionListAsset)Resources.Load("ActionLists/AVRDrawingTool/AVRDrawingTool_SFXRandomPaintStart"));

        RunActionList("ActionLists/AVRDrawingTool/DiscoverAVRHotspot_PreCutscene");

        // Polls every 0.25 seconds. RunActionList set the flag to true, so this waits until it
        // reads false again.
        while (GlobalVariables.GetBooleanValue(270) == true)
        {
            yield return new WaitForSeconds(0.25f);
        }

        DisableHotspot();

        foreach (GameObject avrObject in AVRObjects)
        {           

            if (avrObject.GetComponent<Animator>() != null)
            {
                Animator anim = avrObject.GetComponent<Animator>();
                anim.speed = 0.2f;
                anim.Play("appear");
            }
            else
            {
                Debug.Log(avrObject.name + "has no animator.. mumble mumble.");
            }
        }

        // Stopping by name before starting again restarts the 20-second countdown, so two timers
        // never run at once.
        StopCoroutine("DelayedDisappear");
        StartCoroutine("DelayedDisappear");

        RunActionList("ActionLists/AVRDrawingTool/DiscoverAVRHotspot_PostCutscene");

        while (GlobalVariables.GetBooleanValue(270) == true)
        {
            yield return new WaitForSeconds(0.25f);
        }
    }

    private void RunActionList(string ActionListName)
    {
        // The flag is raised before Interact so the waiting loops in Appear see it as true on
        // their first check.
        GlobalVariables.SetBooleanValue(270, true);
        ActionListAsset actionAsset = (ActionListAsset)Resources.Load(ActionListName);
        actionAsset.Interact();
    }

    public void DisableHotspot()
    {
        transform.GetComponent<Hotspot>().TurnOff();
    }

    public void EnableHotspot()
    {
        transform.GetComponent<Hotspot>().TurnOn();
    }
    private IEnumerator DelayedDisappear()
    {
        yield return new WaitForSeconds(20);
        Disappear();
    }

    public void Disappear(bool playAnimation = true)
    {
        if(isVisible == false)
        {
            return;
        }

        // Cancels any pending timed hide started by Appear.
        StopCoroutine("DelayedDisappear");

        isVisible = false;
        if (playAnimation)
        {
            foreach (GameObject avrObject in AVRObjects)
            {
                if (avrObject.GetComponent<Animator>() != null)
                {
                    avrObject.GetComponent<Animator>().Play("disappear");
                }
                else
                {
                    Debug.Log(avrObject.name + "has no animator.. mumble mumble.");
                }
            }
        }
        

        if (CutsceneOnDisappear != null)
        {
            CutsceneOnDisappear.Interact();
        }

        if(GlobalVariables.GetBooleanValue(271) == true)
        {
            EnableHotspot();
        }
        else
        {
            DisableHotspot();
        }
    }
}

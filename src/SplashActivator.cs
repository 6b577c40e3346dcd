/*
 * Deactivates XboxOneBlackBackground at start. After one second it activates RewiredManagers,
 * EventSystemComponentSelector and ForceSaveSystem in that order, and activating ForceSaveSystem
 * sets off its scene switch. OnPlayerPrefsInit starts the same delayed activation again, and
 * coroutine keeps only the latest one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashActivator : MonoBehaviour
{
    public GameObject ForceSaveSystem;
    public GameObject EventSystemComponentSelector;
    public GameObject SwitchExitNotificationHandler;
    public GameObject SonySaveDataHandler;
    public GameObject XboxOneStorageManager;
    public GameObject XboxOneBlackBackground;
    public GameObject RewiredManagers;
    private IEnumerator coroutine;

    void Start()
    {
        XboxOneBlackBackground.SetActive(false);
        coroutine = WaitAndStart(1f);
        StartCoroutine(coroutine);
    }

    void OnPlayerPrefsInit()
    {
        coroutine = WaitAndStart(1f);
        StartCoroutine(coroutine);
    }


    IEnumerator WaitAndStart(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        RewiredManagers.SetActive(true);
        EventSystemComponentSelector.SetActive(true);
        ForceSaveSystem.SetActive(true);
    }
}

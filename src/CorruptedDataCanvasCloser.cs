/*
 * Every frame, a press of InteractionA forces the menu named PS4_CorruptedData off, closing it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AC;

public class CorruptedDataCanvasCloser : MonoBehaviour
{
    void Update()
    {
        if(KickStarter.playerInput.InputGetButtonDown("InteractionA")) PlayerMenus.GetMenuWithName("PS4_CorruptedData").ForceOff();
    }
}

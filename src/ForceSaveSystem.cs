/*
 * Acts only in the ConsoleSplash scene. It sets keyboard-or-controller input and direct movement
 * in the settings manager and records matching overrides in PlayerPrefs. Then it waits a quarter
 * second and loads LogoSplash asynchronously. It runs when SplashActivator activates this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using AC;

public class ForceSaveSystem : MonoBehaviour
{
    bool loaded = false;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadScene(0.25f));
    }

    IEnumerator LoadScene(float waitTime)
    {
        // In any other scene nothing happens; the flag keeps a second run on the same instance
        // from repeating the switch.
        if (SceneManager.GetActiveScene().name == "ConsoleSplash" && !loaded)
        {
            loaded = true;
            AC.KickStarter.settingsManager.inputMethod = AC.InputMethod.KeyboardOrController;
            AC.KickStarter.settingsManager.movementMethod = AC.MovementMethod.Direct;
            PlayerPrefs.SetString("movementMethodOverride", "direct");
            PlayerPrefs.SetString("inputMethodOverride", "joystick");

            yield return new WaitForSeconds(waitTime);
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("LogoSplash");
            
            while (!asyncLoad.isDone)
            {
                yield return null;
            }
        }
    }
}

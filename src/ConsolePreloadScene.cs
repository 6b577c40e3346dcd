using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConsolePreloadScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadNextScene(0.25f));
    }

    IEnumerator LoadNextScene(float waittime)
    {
        yield return new WaitForSeconds(waittime);
        string nextScene = "ConsolePreload_2";
        // On Switch the second preload scene is skipped.
        if(PlatformTools.IsSwitch())
        {
            nextScene = "ConsoleSplash";
        }
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(nextScene);
        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}

/*
 * Boot sequence: loads the addressable prefab keyed "ResourceLoader" and spawns one copy under
 * that same name. After a two-second wait it switches on the assigned GameEngine object, writes a
 * status line to debugText and loads the ConsoleSplash scene. Control runs from Start to the load
 * callback and then to the coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;

using AC;

public class BundledObjectLoader : MonoBehaviour
{
    [HideInInspector] public GameObject myGameObject;
    public GameObject GameEngine;
    public UnityEngine.UI.Text debugText;
    public UnityEngine.Object References;
    // Start is called before the first frame update
    void Start()
    {
        OnPlayerPrefsInit();
    }

    void OnPlayerPrefsInit()
    {
        // Returns at once; the rest of the sequence continues in OnLoadDone when the load
        // completes.
        Addressables.LoadAssetAsync<GameObject>("ResourceLoader").Completed += OnLoadDone;
    }

    void OnLoadDone(AsyncOperationHandle<GameObject> handle)
    {
        Debug.Log("Finished loading Resource loader");
        myGameObject = handle.Result;
        GameObject mySpawnedObject = GameObject.Instantiate(myGameObject);
        // Instantiate would add a "(Clone)" suffix, so the name is reset; that lets
        // ResourceLoaderInterface find this instance with GameObject.Find("ResourceLoader").
        mySpawnedObject.name = "ResourceLoader";

        Debug.Log("Succesfully instantiated " + mySpawnedObject.name);
        
        StartCoroutine(ActivateGameEngine(2.0f));

    }

    IEnumerator ActivateGameEngine(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GameEngine.SetActive(true);
        Debug.Log("Game Engine activated");
        debugText.text = "Game Engine activated";
        // Loading the splash scene replaces the open scene, so this step comes last.
        SceneManager.LoadScene("ConsoleSplash");
    }
}

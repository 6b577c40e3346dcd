using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using Rewired;
using AC;

public class RotateObject : MonoBehaviour
{
    public GameObject RewiredManagers;
    public GameObject GameEngine;
    public UnityEngine.UI.Text testText;
    public GameObject db;

    void Start()
    {
    }
    void Update()
    {
        // Only the z rotation is scaled by frame time; x and y turn a fixed amount each frame.
        transform.Rotate(0.5f, 1.04f, 0.5f * Time.deltaTime);
    }

    /// <summary>
    /// Turns on the Rewired managers after a delay.
    /// </summary>
    IEnumerator StartRewiredManagers(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        print("WaitAndPrint " + Time.time);
        RewiredManagers.SetActive(true);
    }
}

/*
 * Boots the game from an object kept alive across scene loads. On its first Start it activates the
 * connector for the chosen marketplace, restores the saved audio, subtitle and input preferences,
 * and logs the platform type. Unless PreventGameStart is set, it then loads LogoSplash one second
 * later. On Linux players, a screen at or below 200 by 100 is switched to the last entry of
 * Screen.resolutions in full-screen window mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlatformConnector : MonoBehaviour
{
    [System.Serializable]
    public enum PlatformType { PC, Switch };
    public PlatformType platformType;
    [System.Serializable]
    public enum MarketPlace { None, Steam, GOG };
    public MarketPlace marketPlace;

    [SerializeField]
    public GameObject steamConnector;

    [SerializeField]
    public GameObject gogConnector;
    /// <summary>
    /// Set at the end of the first Start, so the setup and the scene load happen once per instance.
    /// </summary>
    bool initialized = false;

    public bool PreventGameStart = false;

    // Use this for initialization
    void Start()
    {
        if (!initialized)
        {
            InitializeMarketplace();
            InitializeGame();
            InitializePlatform();
            initialized = true;
            if (!PreventGameStart)
            {
                StartCoroutine(StartGame());
            }
        }
    }

    IEnumerator StartGame()
    {
        // Waits one second of scaled time before the scene change.
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("LogoSplash");
    }

    // Difference between awake and start: Awake() is executed when an object is initialized, Start() is executed before the first @Update()
    public void Awake()
    {
        // Keeps this object, and so the connectors it activates, alive when LogoSplash and later
        // scenes load.
        DontDestroyOnLoad(this.gameObject);
    }

    void InitializeGame()
    {
        CheckAudioVolume();
        CheckSubtitles();
        SetPreferredInputMethod();
        if (Application.platform == RuntimePlatform.LinuxPlayer)
        {
            // Either dimension at or below its limit counts: a 1920 by 80 screen triggers the
            // change, as does 150 by 1080.
            if (Screen.width <= 200 || Screen.height <= 100)
            {
                Debug.Log("Invalid resolution detected! Forcing a safe resolution...");
                ForceSafeResolution();
            }
        }
    }

    void SetPreferredInputMethod()
    {
        // Loads the action list from this Resources path and runs it, so the asset must exist
        // there as an ActionListAsset or this call throws.
        var restoreActionList = (AC.ActionListAsset)UnityEngine.Resources.Load("ActionLists/InputRestore/Input_RestorePreferredMethod");
        restoreActionList.Interact();
    }

    void CheckSubtitles()
    {
        PlatformTools.CheckSubtitles();
    }

    void CheckAudioVolume()
    {
       PlatformTools.CheckAudioVolume();
    }

    void ForceSafeResolution()
    {
        Resolution[] resolutions = Screen.resolutions;
        // Takes the last element of the array, so an empty Screen.resolutions throws here.
        var resolution = resolutions[resolutions.Length - 1]; // Selecting the maximum resolution available
        Screen.SetResolution(resolution.width, resolution.height, FullScreenMode.FullScreenWindow);
        Debug.Log("Resolution changed to " + resolution.width + "X" + resolution.height);
    }

    void InitializePlatform()
    {
        switch (platformType)
        {
            case PlatformType.PC:
                {
                    Debug.Log("Initializing PC version");
                    break;
                }
            case PlatformType.Switch:
                {
                    Debug.Log("Initializing Switch version");
                    break;
                }
        }
    }

    void InitializeMarketplace()
    {
        // MarketPlace.None matches no case, so neither connector is touched.
        switch (marketPlace)
        {
            case MarketPlace.Steam:
                {
                    Debug.Log("Current marketplace: Steam");
                    // Steam's connector is activated only when it is inactive, while the GOG
                    // branch calls SetActive(true) every time.
                    if (!steamConnector.activeSelf)
                    {
                        steamConnector.SetActive(true);
                    }                   
                    break;
                }
            case MarketPlace.GOG:
                {
                    Debug.Log("Current marketplace: Gog");
                    gogConnector.SetActive(true);
                    break;
                }
        }
    }

}

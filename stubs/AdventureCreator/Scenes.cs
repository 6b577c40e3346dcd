// Stand-in for Adventure Creator's scene changes and saved scene data (SceneChanger, SceneInfo, LevelStorage, RememberConversation).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AC
{
    public enum LoadingGame { No, InSameScene, InNewScene, JustSwitchingPlayer }

    /// <summary>A scene by name, and its number (its index among SceneManager.buildScenes, -1 if absent).</summary>
    public class SceneInfo
    {
        public string name;
        public int number;

        public SceneInfo(string name)
        {
            this.name = name;
            number = SceneManager.buildScenes.IndexOf(name);
        }
    }

    public class SceneChanger
    {
        SceneInfo previousSceneInfo;

        /// <summary>Records the scene left, loads the next one through SceneManager, then raises EventManager.OnAfterChangeScene.</summary>
        public void ChangeScene(SceneInfo nextSceneInfo, bool saveRoomData)
        {
            previousSceneInfo = new SceneInfo(SceneManager.GetActiveScene().name);
            SceneManager.LoadScene(nextSceneInfo.name);
            EventManager.Call_OnAfterChangeScene(LoadingGame.No);
        }

        /// <summary>The scene the last ChangeScene left (null before any).</summary>
        public SceneInfo GetPreviousSceneInfo()
        {
            return previousSceneInfo;
        }
    }

    /// <summary>The saved data of the scenes' objects, per scene (the host fills it).</summary>
    public class LevelStorage
    {
        public List<SingleLevelData> allLevelData = new List<SingleLevelData>();
    }

    [System.Serializable]
    public class SingleLevelData
    {
        public int sceneNumber;
        public List<ScriptData> allScriptData = new List<ScriptData>();
    }

    /// <summary>One object's saved data, by the object's constant id.</summary>
    [System.Serializable]
    public class ScriptData
    {
        public int objectID;
        public string data;
    }

    /// <summary>Saves a conversation's state under its constant id; LoadData keeps the data it is given.</summary>
    public class RememberConversation : MonoBehaviour
    {
        public int constantID;
        public string loadedData;

        public void LoadData(string stringData)
        {
            loadedData = stringData;
        }
    }
}

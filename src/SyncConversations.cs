/*
 * Copies saved conversation state from the scene just left onto this object's RememberConversation
 * after a scene change. While enabled, it listens for scene changes. On a normal change or a
 * player switch, it searches stored level data for the previous scene's entries with the same
 * constant ID and loads any non-empty data.
 */
using UnityEngine;
using AC;

[RequireComponent(typeof(RememberConversation))]
public class SyncConversations : MonoBehaviour
{

    private int constantID;
    private RememberConversation rememberConversation;
    private void OnEnable()
    {
        rememberConversation = GetComponent<RememberConversation>();
        // The ID is read once here, so a constantID of 0 at enable time turns the sync off until
        // the component is enabled again.
        constantID = rememberConversation.constantID;
        EventManager.OnAfterChangeScene += OnAfterChangeScene;
    }


    private void OnDisable()
    {
        EventManager.OnAfterChangeScene -= OnAfterChangeScene;
    }

    private void OnAfterChangeScene(LoadingGame loadingGame)
    {
        if (constantID == 0) return;

        if (loadingGame == LoadingGame.No || loadingGame == LoadingGame.JustSwitchingPlayer)
        {
            SceneInfo sceneInfo = KickStarter.sceneChanger.GetPreviousSceneInfo();
            Debug.Log("Load data for scene " + sceneInfo.name + " - " + sceneInfo.number + ", Searching for data ID: " + constantID);

            foreach (SingleLevelData levelData in KickStarter.levelStorage.allLevelData)
            {
                if (levelData.sceneNumber == sceneInfo.number)
                {
                    foreach (ScriptData scriptData in levelData.allScriptData)
                    {
                        

                        // Every matching entry is loaded in turn, so if several match, the last
                        // one wins.
                        if (scriptData.data != null && scriptData.data.Length > 0 && scriptData.objectID == constantID)
                        {
                            Debug.Log("Found save data in last scene, applying to self.", gameObject);
                            rememberConversation.LoadData(scriptData.data);
                        }
                    }
                }
            }
        }
    }
}

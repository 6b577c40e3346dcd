// Stand-in for Adventure Creator's KickStarter and EventManager: the engine's references, set by the host, and its events.
using UnityEngine;

namespace AC
{
    public static class KickStarter
    {
        // The host builds these and sets them (they stay null until then).
        public static Player player { get; set; }
        public static PlayerInput playerInput { get; set; }
        public static PlayerInteraction playerInteraction { get; set; }
        public static PlayerMenus playerMenus { get; set; }
        public static StateHandler stateHandler { get; set; }
        public static SettingsManager settingsManager { get; set; }
        public static SaveSystem saveSystem { get; set; }
        public static SceneChanger sceneChanger { get; set; }
        public static LevelStorage levelStorage { get; set; }
        public static RuntimeLanguages runtimeLanguages { get; set; }
        public static MainCamera mainCamera { get; set; }
        public static Music music { get; set; }

        /// <summary>
        /// Host: clears every static of the stand-in (these references, the variables, the menus,
        /// the options, the event handlers and the run records) so a test starts clean.
        /// </summary>
        public static void ResetStandIn()
        {
            player = null;
            playerInput = null;
            playerInteraction = null;
            playerMenus = null;
            stateHandler = null;
            settingsManager = null;
            saveSystem = null;
            sceneChanger = null;
            levelStorage = null;
            runtimeLanguages = null;
            mainCamera = null;
            music = null;
            GlobalVariables.Clear();
            LocalVariables.Clear();
            PlayerMenus.Clear();
            Options.Clear();
            EventManager.Clear();
            AdvGame.runs.Clear();
        }
    }

    public static class EventManager
    {
        public delegate void Delegate_AfterChangeScene(LoadingGame loadingGame);

        /// <summary>Raised once a scene change has loaded the new scene.</summary>
        public static event Delegate_AfterChangeScene OnAfterChangeScene;

        /// <summary>Raises OnAfterChangeScene (the SceneChanger calls it; the host may too, e.g. for a loaded save).</summary>
        public static void Call_OnAfterChangeScene(LoadingGame loadingGame)
        {
            if (OnAfterChangeScene != null)
            {
                OnAfterChangeScene(loadingGame);
            }
        }

        internal static void Clear()
        {
            OnAfterChangeScene = null;
        }
    }
}

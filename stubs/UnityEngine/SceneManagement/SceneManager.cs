// Stand-in for UnityEngine.SceneManagement: loading a scene makes it active, destroys what DontDestroyOnLoad didn't keep and raises sceneLoaded.
// Scene contents are not written: a loaded scene holds only what the host builds in it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal string sceneName;
        internal int index;
        public string name { get { return sceneName; } }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { sceneName = "", index = 0 };
        /// <summary>Host: scene names in build order, for loads by index.</summary>
        public static readonly List<string> buildScenes = new List<string>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        /// <summary>
        /// The whole load, including destroying the old scene and raising the events, happens
        /// inside this call; Unity finishes a LoadScene on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Scene previous = active;
            if (mode == LoadSceneMode.Single)
            {
                Engine.UnloadScene();
                sceneUnloaded?.Invoke(previous);
                int i = buildScenes.IndexOf(sceneName);
                active = new Scene { sceneName = sceneName, index = i };
                Time.levelLoadTime = Time.time;
                activeSceneChanged?.Invoke(previous, active);
            }
            sceneLoaded?.Invoke(mode == LoadSceneMode.Single ? active : new Scene { sceneName = sceneName, index = buildScenes.IndexOf(sceneName) }, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // The load has already finished when the operation is returned; Unity's LoadSceneAsync
            // loads over later frames.
            LoadScene(sceneName, mode);
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        static string NameOf(int index) { return index >= 0 && index < buildScenes.Count ? buildScenes[index] : "Scene" + index; }

        internal static void ResetScenes()
        {
            active = new Scene { sceneName = "", index = 0 };
            sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
            buildScenes.Clear();
        }
    }
}

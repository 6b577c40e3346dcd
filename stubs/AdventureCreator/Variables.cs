// Stand-in for Adventure Creator's GlobalVariables and LocalVariables: bool, int, float, string and Vector3 values kept by id.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AC
{
    // One value per id; an id never set (or read as another type) reads as the type's default, text as "".
    internal class VariableStore
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();

        public T Get<T>(int id, T defaultValue)
        {
            object value;
            if (values.TryGetValue(id, out value) && value is T)
            {
                return (T)value;
            }
            return defaultValue;
        }

        public void Set(int id, object value)
        {
            values[id] = value;
        }

        public void Clear()
        {
            values.Clear();
        }
    }

    /// <summary>Variables of the whole game. The synchronise flag and the language are accepted and have no effect here.</summary>
    public static class GlobalVariables
    {
        static readonly VariableStore store = new VariableStore();

        public static bool GetBooleanValue(int id, bool synchronise = true) => store.Get(id, false);
        public static int GetIntegerValue(int id, bool synchronise = true) => store.Get(id, 0);
        public static float GetFloatValue(int id, bool synchronise = true) => store.Get(id, 0f);
        public static string GetStringValue(int id, bool synchronise = true, int languageNumber = 0) => store.Get(id, "");
        public static Vector3 GetVector3Value(int id, bool synchronise = true) => store.Get(id, Vector3.zero);

        public static void SetBooleanValue(int id, bool value, bool synchronise = true) => store.Set(id, value);
        public static void SetIntegerValue(int id, int value, bool synchronise = true) => store.Set(id, value);
        public static void SetFloatValue(int id, float value, bool synchronise = true) => store.Set(id, value);
        public static void SetStringValue(int id, string value, bool synchronise = true) => store.Set(id, value);
        public static void SetVector3Value(int id, Vector3 value, bool synchronise = true) => store.Set(id, value);

        internal static void Clear() => store.Clear();
    }

    /// <summary>Variables of the active scene: they are forgotten once another scene is active.</summary>
    public static class LocalVariables
    {
        static readonly VariableStore store = new VariableStore();
        static string sceneName;

        public static bool GetBooleanValue(int id) => Scene().Get(id, false);
        public static int GetIntegerValue(int id) => Scene().Get(id, 0);
        public static float GetFloatValue(int id) => Scene().Get(id, 0f);
        public static string GetStringValue(int id, int languageNumber = 0) => Scene().Get(id, "");

        public static void SetBooleanValue(int id, bool value) => Scene().Set(id, value);
        public static void SetIntegerValue(int id, int value) => Scene().Set(id, value);
        public static void SetFloatValue(int id, float value) => Scene().Set(id, value);
        public static void SetStringValue(int id, string value) => Scene().Set(id, value);

        // The store, emptied first when the active scene is not the one its values were set in.
        static VariableStore Scene()
        {
            string active = SceneManager.GetActiveScene().name;
            if (active != sceneName)
            {
                store.Clear();
                sceneName = active;
            }
            return store;
        }

        internal static void Clear()
        {
            store.Clear();
            sceneName = null;
        }
    }
}

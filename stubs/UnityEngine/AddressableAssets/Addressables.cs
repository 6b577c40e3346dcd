// Stand-in for Unity's Addressables and AsyncOperationHandle: a key loads the Resources asset of that name or path.
using System;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    public struct AsyncOperationHandle<TObject>
    {
        readonly TObject result;
        readonly bool found;

        internal AsyncOperationHandle(TObject result, bool found) { this.result = result; this.found = found; }

        public TObject Result { get { return result; } }
        public bool IsDone { get { return true; } }
        public bool IsValid() { return true; }
        public float PercentComplete { get { return 1f; } }
        public AsyncOperationStatus Status { get { return found ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed; } }
        public Exception OperationException { get { return found ? null : new Exception("No asset for this key."); } }
        public System.Threading.Tasks.Task<TObject> Task { get { return System.Threading.Tasks.Task.FromResult(result); } }

        // The load is done at once, so a handler added now is called now.
        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add { value(this); }
            remove { }
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
        {
            string k = key.ToString();
            Object asset = Resources.Load(k, typeof(TObject));
            if (asset == null)
                foreach (Object o in Resources.LoadAll("", typeof(TObject)))
                    if (o.name == k) { asset = o; break; }
            if (asset == null) Debug.LogError("InvalidKeyException: No Location found for Key=" + k);
            return new AsyncOperationHandle<TObject>(asset is TObject t ? t : default(TObject), asset != null);
        }

        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key)
        {
            AsyncOperationHandle<GameObject> prefab = LoadAssetAsync<GameObject>(key);
            return new AsyncOperationHandle<GameObject>(prefab.Result != null ? Object.Instantiate(prefab.Result) : null, prefab.Result != null);
        }

        public static void Release<TObject>(TObject obj) { }
        public static void Release<TObject>(AsyncOperationHandle<TObject> handle) { }
    }
}

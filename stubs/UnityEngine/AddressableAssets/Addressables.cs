// Stand-in for Unity's Addressables and AsyncOperationHandle: a key loads the Resources asset of that name or path.
using System;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<TObject>
    {
        readonly TObject result;
        readonly bool found;

        internal AsyncOperationHandle(TObject result, bool found) { this.result = result; this.found = found; }

        public TObject Result { get { return result; } }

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
    }
}

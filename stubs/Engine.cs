// Stand-in for the Unity engine and its Addressables package, hosts that these machines lack:
// only the members the mod calls. Whoever plays the game's part fills the catalog in memory.
using System.Collections.Generic;
using UnityEngine.AddressableAssets.ResourceLocators;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine
{
    public class Object
    {
        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }
    }

    public static class Debug
    {
        public static void LogWarning(object message)
        {
            System.Console.WriteLine("[Warning] " + message);
        }

        public static void LogError(object message)
        {
            System.Console.WriteLine("[Error] " + message);
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public static readonly List<IResourceLocator> ResourceLocators = new List<IResourceLocator>();

        public static AsyncOperationHandle<IResourceLocator> InitializeAsync()
        {
            // The catalog is already in memory, so there is nothing to wait for.
            return new AsyncOperationHandle<IResourceLocator>(null);
        }

        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key)
        {
            foreach (IResourceLocator locator in ResourceLocators)
            {
                AssetLocator map = locator as AssetLocator;
                Object asset;
                if (map != null && map.TryGetValue(key, out asset) && asset is T found)
                {
                    return new AsyncOperationHandle<T>(found);
                }
            }

            return new AsyncOperationHandle<T>(default(T));
        }

        public static void Release<T>(AsyncOperationHandle<T> handle)
        {
            // Nothing is held for an in-memory catalog.
        }
    }
}

namespace UnityEngine.AddressableAssets.ResourceLocators
{
    public interface IResourceLocator
    {
        IEnumerable<object> Keys { get; }
    }

    public class AssetLocator : Dictionary<object, Object>, IResourceLocator
    {
        IEnumerable<object> IResourceLocator.Keys
        {
            get
            {
                return Keys;
            }
        }
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<T>
    {
        private readonly T result;

        internal AsyncOperationHandle(T result)
        {
            this.result = result;
        }

        public T WaitForCompletion()
        {
            return result;
        }
    }
}

/*
 * Loads a vanilla game asset of type T by first trying the legacy path and, if that yields
 * nothing, trying each Addressables key whose last path segment matches the file name. The key
 * index is built lazily on the first lookup: it scans every resource locator for string keys under
 * "RoR2/" and groups them by lower-cased file name, with "RoR2/Base/" keys placed ahead of the
 * rest. Load returns the first asset that loads, or default after logging a warning. The index is
 * built only once.
 */
using System;
using System.Collections.Generic;
using RoR2;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace JinxMod.Modules
{
    internal static class GameAssets
    {
        private static Dictionary<string, List<string>> keysByFileName;

        internal static T Load<T>(string legacyPath, string fileName) where T : UnityEngine.Object
        {
            T asset = default(T);

            // A null or empty legacyPath skips the legacy lookup entirely.
            if (!string.IsNullOrEmpty(legacyPath))
            {
                try
                {
                    asset = LegacyResourcesAPI.Load<T>(legacyPath);
                }
                catch (Exception)
                {
                    asset = default(T);
                }

                // Unity's Object truth test treats a null or destroyed result as false, so the
                // lookup falls through to Addressables.
                if (asset)
                {
                    return asset;
                }
            }

            // Keys are tried in index order, so a "RoR2/Base/" key with this file name wins over
            // keys from other folders.
            foreach (string key in FindKeys(fileName))
            {
                try
                {
                    AsyncOperationHandle<T> handle = Addressables.LoadAssetAsync<T>(key);
                    asset = handle.WaitForCompletion();
                    // A failed load keeps its operation held until it is released.
                    if (!asset)
                    {
                        Addressables.Release(handle);
                    }
                }
                catch (Exception)
                {
                    asset = default(T);
                }

                if (asset)
                {
                    return asset;
                }
            }

            // This is reached when both lookups fail, including when fileName is null or has no
            // indexed key.
            Log.Warning("[GameAssets] Could not load vanilla asset '" + fileName + "' (legacy path '" + legacyPath + "').");
            return default(T);
        }

        private static List<string> FindKeys(string fileName)
        {
            if (keysByFileName == null)
            {
                BuildIndex();
            }

            List<string> keys;
            // Lower-casing matches how BuildIndex stores names, so "CommandoBody.prefab" and
            // "commandobody.prefab" find the same keys.
            if (fileName != null && keysByFileName.TryGetValue(fileName.ToLowerInvariant(), out keys))
            {
                return keys;
            }

            return new List<string>();
        }

        private static void BuildIndex()
        {
            // The map is assigned before the try, so if indexing throws, whatever was indexed
            // stays in use and BuildIndex is not called again.
            keysByFileName = new Dictionary<string, List<string>>();

            try
            {
                Addressables.InitializeAsync().WaitForCompletion();

                foreach (UnityEngine.AddressableAssets.ResourceLocators.IResourceLocator locator in Addressables.ResourceLocators)
                {
                    foreach (object resourceKey in locator.Keys)
                    {
                        string key = resourceKey as string;
                        if (key == null || !key.StartsWith("RoR2/"))
                        {
                            continue;
                        }

                        // For example, "RoR2/Base/Commando/CommandoBody.prefab" becomes
                        // "commandobody.prefab".
                        string fileName = key.Substring(key.LastIndexOf('/') + 1).ToLowerInvariant();
                        List<string> keys;

                        if (!keysByFileName.TryGetValue(fileName, out keys))
                        {
                            keys = new List<string>();
                            keysByFileName[fileName] = keys;
                        }

                        // The same key can appear in several locators, so this check keeps only
                        // one copy of it. Because each "RoR2/Base/" key is inserted at the front,
                        // the Base key found last ends up first.
                        if (!keys.Contains(key))
                        {
                            if (key.StartsWith("RoR2/Base/"))
                            {
                                keys.Insert(0, key);
                            }
                            else
                            {
                                keys.Add(key);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("[GameAssets] Failed to index Addressables catalog: " + ex);
            }
        }
    }
}

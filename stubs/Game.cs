// Stand-in for the game's API, a host that these machines lack: only the member the mod calls.
// Whoever plays the game's part puts the legacy resources into Assets.
using System.Collections.Generic;

namespace RoR2
{
    public static class LegacyResourcesAPI
    {
        public static readonly Dictionary<string, UnityEngine.Object> Assets = new Dictionary<string, UnityEngine.Object>();

        public static T Load<T>(string path) where T : UnityEngine.Object
        {
            UnityEngine.Object asset;
            Assets.TryGetValue(path, out asset);
            return asset as T;
        }
    }
}

/*
 * Sends the mod's warnings and errors to Unity's debug log at the matching severity.
 */
using UnityEngine;

namespace JinxMod.Modules
{
    internal static class Log
    {
        internal static void Warning(string message)
        {
            Debug.LogWarning(message);
        }

        internal static void Error(string message)
        {
            Debug.LogError(message);
        }
    }
}

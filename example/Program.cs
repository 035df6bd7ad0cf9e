// Plays the game's part: puts a few assets into the stand-in game, then loads each pair of
// arguments (legacy path, file name) through GameAssets.Load as the mod does.
using System;
using System.Collections.Generic;
using JinxMod.Modules;
using RoR2;
using UnityEngine.AddressableAssets;
using UnityEngine.AddressableAssets.ResourceLocators;
using Object = UnityEngine.Object;

Dictionary<Object, string> names = new Dictionary<Object, string>();
Object Put(string name)
{
    Object asset = new Object();
    names[asset] = name;
    return asset;
}

LegacyResourcesAPI.Assets["Prefabs/Bolt"] = Put("Prefabs/Bolt");
AssetLocator catalog = new AssetLocator();
foreach (string key in new string[] { "RoR2/DLC1/Icons/Icon.png", "RoR2/Base/Icons/Icon.png", "RoR2/Base/Mats/Mat.mat", "Other/Tex.png" })
{
    catalog[key] = Put(key);
}
Addressables.ResourceLocators.Add(catalog);

for (int i = 0; i + 1 < args.Length; i += 2)
{
    Object asset = GameAssets.Load<Object>(args[i], args[i + 1]);
    Console.WriteLine(asset ? "loaded " + names[asset] : "none came back");
}

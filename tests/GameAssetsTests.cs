using System;
using System.IO;
using System.Reflection;
using JinxMod.Modules;
using RoR2;
using UnityEngine.AddressableAssets;
using UnityEngine.AddressableAssets.ResourceLocators;
using Xunit;
using Object = UnityEngine.Object;

public class GameAssetsTests
{
    private readonly StringWriter log = new StringWriter();
    private readonly AssetLocator catalog = new AssetLocator();

    public GameAssetsTests()
    {
        // Each test starts from an empty game, and GameAssets indexes its catalog anew.
        LegacyResourcesAPI.Assets.Clear();
        Addressables.ResourceLocators.Clear();
        Addressables.ResourceLocators.Add(catalog);
        // If this private field is renamed, GetField returns null and SetValue throws, failing
        // every test.
        typeof(GameAssets).GetField("keysByFileName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Console.SetOut(log);
    }

    [Fact]
    public void LegacyPathWinsOverCatalog()
    {
        Object legacy = new Object();
        LegacyResourcesAPI.Assets["Prefabs/Bolt"] = legacy;
        catalog["RoR2/Base/Bolt/Bolt.prefab"] = new Object();

        Assert.Same(legacy, GameAssets.Load<Object>("Prefabs/Bolt", "Bolt.prefab"));
    }

    [Fact]
    public void CatalogGivesBaseKeyByFileNameInAnyCase()
    {
        Object baseAsset = new Object();
        catalog["RoR2/DLC1/Icons/Icon.png"] = new Object();
        catalog["RoR2/Base/Icons/Icon.png"] = baseAsset;
        catalog["Other/Mat.mat"] = new Object();

        // With no legacy asset, the upper-case name must match Icon.png ignoring case and choose
        // the Base key over DLC1.
        Assert.Same(baseAsset, GameAssets.Load<Object>("Prefabs/Missing", "ICON.PNG"));
        Assert.Null(GameAssets.Load<Object>(null, "Mat.mat"));
    }

    [Fact]
    public void NothingFoundGivesNullAndWarning()
    {
        catalog["RoR2/Base/Icons/Icon.png"] = new Object();

        Assert.Null(GameAssets.Load<Object>("Prefabs/Missing", "Unknown.png"));
        Assert.Null(GameAssets.Load<Object>("", null));
        Assert.Contains("[Warning] [GameAssets] Could not load vanilla asset 'Unknown.png'", log.ToString());
        Assert.Contains("[Warning] [GameAssets] Could not load vanilla asset ''", log.ToString());
    }

    [Fact]
    public void FailingCatalogIsLoggedAndLoadGoesOn()
    {
        // The null locator first in the list makes indexing fail; Load must log an error and
        // return null, not throw.
        Addressables.ResourceLocators.Insert(0, null);

        Assert.Null(GameAssets.Load<Object>("", "Icon.png"));
        Assert.Contains("[Error] [GameAssets] Failed to index Addressables catalog", log.ToString());
    }
}

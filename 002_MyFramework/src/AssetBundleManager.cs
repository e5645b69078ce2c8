/*
 * Loads Unity AssetBundles from disk and caches them in a static dictionary keyed by bundle path.
 * LoadAB reads the manifest bundle once, loads every dependency recursively before the requested
 * bundle, and LoadGameObject pulls a named asset from the result. The other two loaders skip the
 * cache.
 */
using DG.Tweening;
using MyFramework;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AssetBundleManager : MonoSingleton<AssetBundleManager>
{
    private string path = "StreamingAssets/AssetBundle/ui/normal";

    /// <summary>
    /// Loaded on the first LoadAB call that misses the cache, then shared by all later calls.
    /// </summary>
    private static AssetBundleManifest manifest = null;

    static Dictionary<string, AssetBundle> abDic = new Dictionary<string, AssetBundle>();

    public static AssetBundle LoadAB(string abPath)
    {
        // A path already in the cache returns at once, so a bundle file is read only once.
        if (abDic.ContainsKey(abPath))
            return abDic[abPath];
        if (manifest == null)
        {
            AssetBundle ab = AssetBundle.LoadFromFile(AssetBundleConfig.AssetBundle_AbsolutePath + AssetBundleConfig.AssetBundle_FileName);
            manifest = ab.LoadAsset("AssetBundleManifest") as AssetBundleManifest;
        }
        if (manifest != null)
        {
            // Each dependency goes through LoadAB, so ones already cached are skipped.
            string[] dependencies = manifest.GetAllDependencies(abPath);
            Debug.Log(dependencies.Length);
            for (int i = 0; i < dependencies.Length; i++)
            {
                Debug.Log(dependencies[i]);
                LoadAB(dependencies[i]);
            }
            abDic[abPath] = AssetBundle.LoadFromFile(AssetBundleConfig.AssetBundle_AbsolutePath + abPath);
            return abDic[abPath];
        }
        else
        {
            return abDic[abPath];
        }
    }
    public static Object LoadGameObject(string abPath, string objName)
    {
        LoadAB(abPath);
        // The cached entry can be null if LoadFromFile failed, so it is checked before LoadAsset.
        if (abDic.ContainsKey(abPath) && abDic[abPath] != null)
            return abDic[abPath].LoadAsset(objName);
        return null;
    }
    public static void LoadAssetBundleFromMemory(string path)
    {
        AssetBundle ab = AssetBundle.LoadFromMemory(File.ReadAllBytes(path));
        GameObject go = ab.LoadAsset<GameObject>("dds");
    }

    public static GameObject LoadFromLocal(string ab_path, string ab_name)
    {
        AssetBundle ab = AssetBundle.LoadFromFile(ab_path);
        if (ab == null)
        {
            Debug.Log(string.Format("Fail to load AssetBundle,path:{0}", ab_path));
            return null;
        }
        GameObject go = ab.LoadAsset<GameObject>(ab_name);
        // Unload(false) frees the bundle but keeps assets already loaded from it, so go stays
        // usable.
        ab.Unload(false);
        return go;
    }
}

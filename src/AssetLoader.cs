/*
 * Loads Resources assets and prefabs, instantiates and parents them, and unloads them again, while
 * also caching external AssetResource entries by path. TryLoadExternalAsset checks the cache first
 * and drops entries whose asset is gone and not loading. It then tries a Resources TextAsset and
 * finally a cached bundle from UabManager, and IsAssetPreloaded uses it to fill a null reference.
 * LoadedGameObjList records instantiated names only while the SDK data marks the command line
 * visible, and the unload methods remove names under the same check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

class AssetLoader : Singleton<AssetLoader>
{
    #region 静态方法

    // 判断资源是否已经加载，并且不为空
    public static bool IsAssetPreloaded(ref AssetResource objRes, string strPath)
    {
        if (objRes == null)
        {
            objRes = Singleton<AssetLoader>.Instance().TryLoadExternalAsset(strPath);
            if (objRes == null)
            {
                Debug.LogError(strPath + " is missing, since it is null when IsAssetPreloaded! ");
            }
        }
        return objRes != null && objRes.IsLoaded;
    }
    #endregion

    #region 成员变量
    /// <summary>
    /// TryLoadExternalAsset is the only method that adds to or removes from this cache.
    /// </summary>
    Dictionary<string, AssetResource> _assets = new Dictionary<string, AssetResource>();
    /// <summary>
    /// Names can repeat here, and Remove drops only the first match.
    /// </summary>
    public List<string> LoadedGameObjList = new List<string>();
    #endregion

    #region 私有方法
    private bool ShouldEnableDebugInfo()
    {
        return Singleton<SdkInterface>.Instance().Data.IsCommandLineVisible;
    }

    private Object LoadAsset(ref string assetPath)
    {
        Object resultObj = Resources.Load(assetPath);
        if (resultObj == null)
        {
            Debug.LogError("load resource failed: " + assetPath);
        }

        return resultObj;
    }

    private GameObject LoadAndInstantiateAsset(ref string assetPath)
    {
        Object resourceObj = LoadAsset(ref assetPath);
        // A failed load yields null without calling Instantiate, and the cast assumes the resource
        // is a GameObject.
        GameObject outObj = resourceObj == null ? null : (GameObject)Object.Instantiate(resourceObj);

        return outObj;
    }

    #endregion
    #region 公有方法

    // 加载一张Texture<Texture2D>
    public Texture2D LoadTexture(string texturePath)
    {
        return LoadAsset(ref texturePath) as Texture2D;
    }

    // 加载一个UGUI Prefab<GameObject>
    public GameObject LoadPrefab(string prefabPath, GameObject parent)
    {
        if (parent == null)
        {
            Debug.LogError(string.Format("[AssetLoader] Loaded {0} failded, since parent was null", prefabPath));
            return null;
        }

        GameObject gameObj = LoadAndInstantiateAsset(ref prefabPath);
        if (gameObj != null)
        {
            gameObj.transform.parent = parent.transform;

            if (ShouldEnableDebugInfo())
            {
                LoadedGameObjList.Add(gameObj.name);
            }
        }

        return gameObj;
    }

    // 加载UI Prefab
    public GameObject LoadUIPrefab(string uiPrefabPath)
    {
        GameObject gameObj = LoadAndInstantiateAsset(ref uiPrefabPath);
        if (gameObj != null)
        {
            UIRoot uiRoot = gameObj.GetComponent<UIRoot>();
            if (uiRoot != null)
                uiRoot.maximumHeight = 4000;

            UICamera uiCamera = gameObj.GetComponentInChildren<UICamera>();
            if (uiCamera != null)
            {
                // Limits UI event raycasts to the layer named UI.
                uiCamera.eventReceiverMask = 1 << LayerMask.NameToLayer("UI");
            }

            if (ShouldEnableDebugInfo())
            {
                LoadedGameObjList.Add(gameObj.name);
            }
        }

        return gameObj;
    }

    // 卸载Texture
    public void UnLoadTexture(ref Texture2D textureObj)
    {
        if (textureObj != null)
        {
            Resources.UnloadAsset(textureObj);
            textureObj = null;
        }
    }

    // 卸载Prefab
    public void UnloadPrefab(ref GameObject go)
    {
        if (go != null)
        {
            if (ShouldEnableDebugInfo())
            {
                LoadedGameObjList.Remove(go.name);
            }

            MonoBehaviour.Destroy(go);
            go = null;

            Resources.UnloadUnusedAssets();
        }
    }

    // 卸载UI Prefab
    public void UnloadUIPrefab(ref GameObject uiGameObj)
    {
        if (uiGameObj != null)
        {
            if (ShouldEnableDebugInfo())
            {
                LoadedGameObjList.Remove(uiGameObj.name);
            }

            MonoBehaviour.Destroy(uiGameObj);
            uiGameObj = null;

            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }

    // 判断一个english.uab.unity3d中的english对应的Asset是否已经存在在系统中
    public bool IsExternalAssetLoadable(string assetPathName)
    {
        AssetResource assetResource = null;
        // Returns true for any cached path, even an entry whose asset has since been released.
        return _assets.TryGetValue(assetPathName, out assetResource);
    }

    // 尝试加载某个english.uab.unity3d中的english对应的Asset
    public AssetResource TryLoadExternalAsset(string assetPathName)
    {
        // A null or empty path returns null without touching the cache.
        if (assetPathName == null || assetPathName == string.Empty)
        {
            return null;
        }
        AssetResource assetResource = null;
        _assets.TryGetValue(assetPathName, out assetResource);
        // A stale entry whose asset is gone and which is not loading is removed, so the path is
        // looked up again below.
        if (assetResource != null && assetResource.Asset == null && !assetResource.IsLoading)
        {
            _assets.Remove(assetPathName);
            assetResource = null;
        }
        if (assetResource == null)
        {
            // An asset shipped under Resources (Resources/<path>) is read from there; the others
            // come from the asset bundles below.
            AssetResource localResource = new AssetResource(assetPathName);
            // Only a TextAsset from Resources is cached here; any other type falls through to the
            // bundle lookup.
            if (localResource.Asset is TextAsset)
            {
                assetResource = localResource;
                _assets.Add(assetPathName, assetResource);
            }
        }
        if (assetResource == null)
        {
            // 是否已经预加载到AssetBundle中
            AssetBundleResource abResource = Singleton<UabManager>.Instance().TryLoadCachedUab(assetPathName);
            if (abResource != null)
            {
                assetResource = new AssetResource(assetPathName, abResource);
                _assets.Add(assetPathName, assetResource);
            }
        }
        return assetResource;
    }
    #endregion
}

/*
 * Wraps one loaded asset, either read at once from Resources or taken from an AssetBundleResource
 * once its download ends. On the bundle path, a coroutine polls each frame, copies the main asset,
 * then unloads the bundle with false so the copied asset stays alive.
 */
using UnityEngine;
using System.Collections;

public class AssetResource 
{
    public AssetResource(string pathName)
    {
        this.PathName = pathName;
        this.IsLoading = false;
        // The resource is marked loaded whatever Resources.Load returns, so Asset may still be
        // null here.
        this.IsLoaded = true;
        this.Asset = Resources.Load(pathName);
    }

    public AssetResource(string pathName, AssetBundleResource assetBundle)
    {        
        this.PathName = pathName;
        this.IsLoading = true;
        this.IsLoaded = false;
        this.Asset = null;

        Game.Instance().StartCoroutine(_WaitForAssetBundleLoaded(assetBundle));
    }

    public string PathName
    {
        get;
        private set;
    }

    public bool IsLoading
    {
        get;
        private set;
    }

    public bool IsLoaded
    {
        get;
        private set;
    }

    public Object Asset
    {
        get;
        private set;
    }

    private IEnumerator _WaitForAssetBundleLoaded(AssetBundleResource assetBundle)
    {
        while (assetBundle.IsLoading)
        {
            yield return null;
        }

        this.IsLoading = false;

        if (assetBundle.IsLoaded)
        {
            this.Asset = assetBundle.LoadMainAsset();
            // If the bundle failed, IsLoading still ends false, but IsLoaded stays false and Asset
            // stays null.
            this.IsLoaded = true;
        }

        assetBundle.Unload(false);
    }

    public void Unload()
    {
        Resources.UnloadAsset(this.Asset);
        this.Asset = null;
        this.IsLoading = false;
        this.IsLoaded = false;
        this.PathName = string.Empty;
    }
}

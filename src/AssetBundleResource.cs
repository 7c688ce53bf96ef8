/*
 * Downloads one asset bundle in the background and exposes it for a single main-asset read. The
 * constructor starts a coroutine on the Game instance, which builds the bundle URL and waits for
 * HttpDownloader. The bundle is kept only if the download finished. IsLoading turns false once
 * that attempt ends, whether it succeeded or not, and IsLoaded tells which.
 */
using UnityEngine;
using System.Collections;

public class AssetBundleResource 
{
    public const string FILE_EXT_NAME = ".uab";

    public static readonly string[] SRC_FILE_EXT_NAMES = new string[]       // these src files will not be filed as assetBundle
    {
        ".jpg", ".txt", ".png", ".wav", ".mp3", ".ogg"
    };

    public AssetBundleResource(string assetBundlePathName, int version)
    {
        this.PathName = assetBundlePathName;
        this.IsLoading = true;

        Game.Instance().StartCoroutine(_LoadOrDownload(assetBundlePathName, version));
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
        get 
        {
            return this._assetBundle != null;
        }
    }

    private AssetBundle             _assetBundle = null;

    private IEnumerator _LoadOrDownload(string assetBundlePathName, int version)
    {
        using (HttpDownloader hd = new HttpDownloader())
        {
            // For example, path ui/main with version 3 gives the SDK's bundle base URL followed by
            // ui/main.uab?V=3.
            string url = Singleton<SdkInterface>.Instance().Data.AssetBundlesUrl + assetBundlePathName + FILE_EXT_NAME + "?V=" + version;
            yield return Game.Instance().StartCoroutine(hd.LoadOrDownload(url, version));
            if (hd.IsDone)
            {
                _assetBundle = hd.GetDataAsAssetBundle();
            }
            if (UabInfoList.UAB_ENABLED && _assetBundle == null)
                Debug.Log(string.Format("loadOrDownload, {0} is null", assetBundlePathName));
            this.IsLoading = false;
        }
    }

    public Object LoadMainAsset()
    {
        if (this._assetBundle == null)
        {
            return null;
        }
        else
        {
            return this._assetBundle.mainAsset;
        }
    }

    public void Unload(bool unloadLoadedAsset)
    {
        if (this._assetBundle != null)
        {
            this._assetBundle.Unload(unloadLoadedAsset);
            // Dropping the reference makes IsLoaded false, so any later Unload call does nothing.
            this._assetBundle = null;
        }
    }
}

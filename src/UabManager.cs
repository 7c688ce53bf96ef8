/*
 * Keeps a server copy and a local copy of each of three UAB version lists, compares them to work
 * out what must be fetched, and fetches it. DownloadUabInfoLists runs first. It downloads the
 * chosen server lists, reloads the local ones from disk, adds up the size of changed bundles and
 * records current bundles, loading their Lua text into ScriptMgr. DownloadUabsInList then starts a
 * coroutine that fetches outstanding bundles in priority order and reports through an
 * UpdateUabsInListAsyncOperation. Only if no bundle fails does it save the server list as the new
 * local list. TryLoadCachedUab and GetCachedUabsPath read the records that both passes leave in
 * the two caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;


/// <summary>
/// Progress record shared with the download coroutine and polled by the caller. IsUpdating turns
/// false on a failure or at the end, and IsDone is set only when no bundle failed.
/// </summary>
public class UpdateUabsInListAsyncOperation
{
    public bool IsUpdating { get; set; }

    public string UpdatingDescription { get; set; }

    public float Progress { get; set; }

    public bool IsDone { get; set; }

    /// <summary>
    /// Count of bundles reached so far, updated only while ConstString is initialized.
    /// </summary>
    public int LoadFileCount { get; set; }
}

public class UabManager : Singleton<UabManager>
{
    public class UabSubDirectoryInfo
    {
        public string _path;		// UAB目录
        public int _priority;		// 优先级，越高越先下载

        public UabSubDirectoryInfo(string path, int priority)
        {
            _path = path;
            _priority = priority;
        }
    }
        

    // 下载的UAB列表文件名，顺序按照 UabInfoListType 的枚举
    public static readonly string[] UAB_LIST_FILENAMES = { "U.lst", "Uab.lst", "Uab2.lst" };

    // 需要下载的UAB子目录信息
    public static readonly List<UabSubDirectoryInfo>[] UAB_SUB_DIRECTIES = { new List<UabSubDirectoryInfo>{new UabSubDirectoryInfo("Critical", 30720)},
                                                                     new List<UabSubDirectoryInfo>{new UabSubDirectoryInfo("CSV", 28672),
                                                                                                  new UabSubDirectoryInfo("INI", 28672),
                                                                                                  new UabSubDirectoryInfo("LUA", 28672),
                                                                                                  new UabSubDirectoryInfo("Essential", 28672)},
                                                                     new List<UabSubDirectoryInfo>{new UabSubDirectoryInfo("Deferred", 24576)} };

    public const string UAB_CRITICAL_DIRECTORY	= "Critical";
    public const string UAB_CSV_DIRECTORY       = "CSV";
    public const string UAB_INI_DIRECTORY       = "INI";
    public const string UAB_LUA_DIRECTORY       = "LUA";
    public const string UAB_ESSENTIAL_DIRECTORY = "Essential";
    public const string UAB_DEFERRED_DIRECTORY	= "Deferred";
      
    /// <summary>
    /// One path per list, in UAB_LIST_FILENAMES order, under persistentDataPath/_UABs.
    /// </summary>
    public string[] LocalUabInfoListPaths { get; private set; }        // 本地UAB列表路径



    public const string ASSETBUNDLES_FOLDER_NAME = "AssetBundles";
    public const string UABS_FOLDER_NAME = "_UABs";



    private UabInfoList[] _localUabInfoLists;   // 本地UAB列表
    private UabInfoList[] _serverUabInfoLists;  // 服务器UAB列表
    private long[] _newUabTotalSize;            // 新UAB的总大小
    /// <summary>
    /// Keyed by full bundle name; filled for bundles found current or just downloaded, and read by
    /// TryLoadCachedUab.
    /// </summary>
    private Dictionary<string, CachedUabInfo> _cachedUabs = new Dictionary<string, CachedUabInfo>();
    /// <summary>
    /// Maps a bare file name to the full bundle name so lookups by file name alone resolve; the
    /// first path seen for a file name wins.
    /// </summary>
    private Dictionary<string, string> _cachedUabsPathInfo = new Dictionary<string, string>();

    private class CachedUabInfo
    {
        public int Version { get; set; }
        public long Size { get; set; }
    }

    public UabManager()
    {
        string uabsDir = Path.Combine(Application.persistentDataPath, UABS_FOLDER_NAME);
        
        LocalUabInfoListPaths = new string[3];
        for (int i = 0; i < 3; ++i)
        {
            LocalUabInfoListPaths[i] = Path.Combine(uabsDir, UAB_LIST_FILENAMES[i]);
        }

        // All three slots start with empty lists and zero sizes, so the getters work before any
        // download.
        _localUabInfoLists = new UabInfoList[3];
        _serverUabInfoLists = new UabInfoList[3];
        _newUabTotalSize = new long[3];

        for (int i = 0, len = _localUabInfoLists.Length; i < len; ++i)
        {
            _localUabInfoLists[i] = new UabInfoList();
            _serverUabInfoLists[i] = new UabInfoList();
            _newUabTotalSize[i] = 0;
        }
    }

    public IEnumerator DownloadUabInfoLists(UabInfoListType[] types, SyncOperation syncOperation = null)
    {
        for (int index = 0; index < types.Length; index++)
        {
            int uabListIndex = (int)types[index];
            Debug.Log(string.Format("Updating UAB list {0}...", UAB_LIST_FILENAMES[uabListIndex]));

            // A fresh list replaces the slot, so each run downloads again, and the loop yields one
            // frame at a time until it finishes. After a failure, the remaining types in the array
            // are not processed.
            _serverUabInfoLists[uabListIndex] = new UabInfoList(UAB_LIST_FILENAMES[uabListIndex]);
            while (_serverUabInfoLists[uabListIndex].IsLoading)
            {
                yield return null;
            }

            if (!_serverUabInfoLists[uabListIndex].IsLoaded)
            {
                Debug.LogError(string.Format("Failed to download UAB list {0}!", UAB_LIST_FILENAMES[uabListIndex]));
                yield break;
            }

            // The local list is reloaded from disk rather than kept, so it reflects the last Save.
            _localUabInfoLists[uabListIndex] = new UabInfoList();
            _localUabInfoLists[uabListIndex].Init(types[index]);
            _localUabInfoLists[uabListIndex].LoadFromLocal(LocalUabInfoListPaths[uabListIndex]);

            foreach (KeyValuePair<string, UabVersionInfo> serverUabInfo in _serverUabInfoLists[uabListIndex].UABs)
            {
                UabVersionInfo localUvi;
                // There are three cases. A bundle missing locally or with another version counts
                // toward the download size. A same-version bundle whose local IsDownLoad is 0
                // counts only when _isTimeOut says its date has come. Any other bundle is current
                // and is recorded as cached.
                if (!_localUabInfoLists[uabListIndex].UABs.TryGetValue(serverUabInfo.Key, out localUvi) ||
                    localUvi.Version != serverUabInfo.Value.Version)
                {
                    _newUabTotalSize[uabListIndex] += serverUabInfo.Value.Size;
                }
                else if(localUvi != null && localUvi.IsDownLoad == 0)
                {
                    bool isTimeOut = _isTimeOut(serverUabInfo.Key);
                    if(isTimeOut)
                    {
                        _newUabTotalSize[uabListIndex] += serverUabInfo.Value.Size;
                    }
                }
                else
                {
                    CachedUabInfo cui = new CachedUabInfo();
                    cui.Version = serverUabInfo.Value.Version;
                    cui.Size = serverUabInfo.Value.Size;
                    // An entry already cached for this name is replaced, so the list can be read again.
                    _cachedUabs[serverUabInfo.Key] = cui;
                    AddCachedUabsPathInfo(serverUabInfo.Key);
                    // Lua bundles are opened now so their text reaches ScriptMgr without a later
                    // download; the bundle is unloaded whether or not it loaded.
                    if (serverUabInfo.Key.Contains(".lua"))
                    {
                        AssetBundleResource newAb = new AssetBundleResource(serverUabInfo.Key, serverUabInfo.Value.Version);
                        while (newAb.IsLoading)
                        {
                            yield return null;
                        }
                        if (newAb.IsLoaded)
                        {
                            TextAsset textAsset = newAb.LoadMainAsset() as TextAsset;
                            if (textAsset != null)
                            {
                                Singleton<ScriptMgr>.Instance().AddScriptContent(serverUabInfo.Key, textAsset.text);
                            }
                        }
                        newAb.Unload(true);
                    }
                    Debug.Log(string.Format("LocalUabsInList Uab {0}!", serverUabInfo.Key));
                }
            }
        }

        if (syncOperation != null)
        {
            syncOperation.IsDone = true;
        }
    }

    /// <summary>
    /// Meaningful only after DownloadUabInfoLists processed that type; DownloadUabInfoLists adds to
    /// the total without resetting it, so repeated runs accumulate.
    /// </summary>
    public long GetNewUabTotalSize(UabInfoListType type)
    {
        return _newUabTotalSize[(int)type];
    }

    public long GetDeferredCacheSize()
    {
        // Starts from the Deferred download size and subtracts each server bundle whose cached
        // local record has the same MD5 and SrcMD5. For example, 300 to download with one cached
        // bundle of size 100 gives 200.
        long cacheSize = GetNewUabTotalSize(UabInfoListType.Deferred);
        Dictionary<string, UabVersionInfo> localUabCaches = _localUabInfoLists[(int)UabInfoListType.Deferred].UABCaches;
        foreach (KeyValuePair<string, UabVersionInfo> serverUabInfo in _serverUabInfoLists[(int)UabInfoListType.Deferred].UABs)
        {
            UabVersionInfo localUabCache;
            if (localUabCaches.TryGetValue(serverUabInfo.Key, out localUabCache) &&
                localUabCache.MD5 == serverUabInfo.Value.MD5 &&
                localUabCache.SrcMD5 == serverUabInfo.Value.SrcMD5)
            {
                cacheSize -= serverUabInfo.Value.Size;
            }
        }

        return cacheSize;
    }

    public UpdateUabsInListAsyncOperation DownloadUabsInList(UabInfoListType type)
    {
        int uabListIndex = (int)type;

        UpdateUabsInListAsyncOperation downloadUabsInListAsyncOp = new UpdateUabsInListAsyncOperation();
        downloadUabsInListAsyncOp.IsUpdating = true;
        // Without ConstString the description stays null; this is logged as an error only for
        // lists other than Critical.
        if (ConstString.Initialized)
        {
            downloadUabsInListAsyncOp.UpdatingDescription = ConstString.InitializationDescUpdatingUabList;
        }
        else if (type != UabInfoListType.Critical)
        {
            Debug.LogError(string.Format("ConstString must be initialized before using. Happen in DownloadUabsInList({0})", type));
        }
       
        // The coroutine runs on the Game instance, and the operation is returned at once for
        // polling.
        Game.Instance().StartCoroutine(_DownloadUabsInList(uabListIndex, downloadUabsInListAsyncOp));
        return downloadUabsInListAsyncOp;
    }

    private IEnumerator _DownloadUabsInList(int uabListIndex, UpdateUabsInListAsyncOperation asyncOp)
    {
        // Waits in case the server list is still downloading from DownloadUabInfoLists.
        while (_serverUabInfoLists[uabListIndex].IsLoading)
        {
            yield return null;
        }

        if (!_serverUabInfoLists[uabListIndex].IsLoaded)
        {
            asyncOp.IsUpdating = false;
            if (ConstString.Initialized)
            {
                asyncOp.UpdatingDescription = ConstString.InitializationDescUpdateUabListFailed;
            }
            yield break;
        }
        List<KeyValuePair<string, UabVersionInfo>> serverUabs = new List<KeyValuePair<string, UabVersionInfo>>();

        // Every server entry is first marked IsDownLoad = 1. Entries held back below are set back
        // to 0, and those flags reach disk when the list is saved.
        foreach (KeyValuePair<string, UabVersionInfo> uabInfo in _serverUabInfoLists[uabListIndex].UABs)
        {
            uabInfo.Value.IsDownLoad = 1;
            serverUabs.Add(uabInfo);
        }

        // Comparing next against first sorts by Priority, highest first.
        serverUabs.Sort((KeyValuePair<string, UabVersionInfo> firstPair, KeyValuePair<string, UabVersionInfo> nextPair) =>
            { return nextPair.Value.Priority.CompareTo(firstPair.Value.Priority); }
        );

        List<string> newUabNames = new List<string>();
        foreach (KeyValuePair<string, UabVersionInfo> serverUabInfo in serverUabs)
        {
            // A bundle is due when it is missing locally, has another version, or was left at
            // IsDownLoad 0 earlier. A due bundle is queued only if _isTimeOut is true; otherwise
            // its server entry is marked IsDownLoad 0, so the saved list keeps it pending.
            bool isTimeOut = _isTimeOut(serverUabInfo.Key);
            UabVersionInfo localUvi;
            if (!_localUabInfoLists[uabListIndex].UABs.TryGetValue(serverUabInfo.Key, out localUvi) ||
                localUvi.Version != serverUabInfo.Value.Version||localUvi.IsDownLoad == 0)
            {
                if (isTimeOut)
                {
                    newUabNames.Add(serverUabInfo.Key);
                }
                else
                {
                    UabVersionInfo srcServerUabInfo = null;
                    if(_serverUabInfoLists[uabListIndex].UABs.TryGetValue(serverUabInfo.Key,out srcServerUabInfo))
                    {
                        srcServerUabInfo.IsDownLoad = 0;
                    }
                }
            }
        }

        

        if (newUabNames.Count > 0)
        {
            Debug.Log(string.Format("Updating UABs in {0}...", UAB_LIST_FILENAMES[uabListIndex]));
        }

        int uabIndex = 0;
        foreach (string newUabName in newUabNames)
        {
            UabVersionInfo newUabInfo = null;
            _serverUabInfoLists[uabListIndex].UABs.TryGetValue(newUabName, out newUabInfo);

            if (ConstString.Initialized)
            {
                // Thai text gets a percentage: the 3rd of 12 bundles gives 25 and "%". Other
                // languages get the position and the total, 3 and 12. The index advances only
                // while ConstString is initialized.
                if(Singleton<SdkInterface>.Instance().Data.Language == RegionLanguage.Thailand)
                {
                    float precent = (float)(++uabIndex) / newUabNames.Count;
                    asyncOp.UpdatingDescription = string.Format(ConstString.InitializationDescUpdatingUab, precent * 100,"%");
                }
                else
                {
                    asyncOp.UpdatingDescription = string.Format(ConstString.InitializationDescUpdatingUab, ++uabIndex, newUabNames.Count);
                }
                
                asyncOp.LoadFileCount = uabIndex;
            }

            AssetBundleResource newAb = new AssetBundleResource(newUabName, newUabInfo.Version);


            // Loading also stalls while the current scene lies from armory up to, but not
            // including, warchessfight, so no bundle completes during those scenes.
            while (newAb.IsLoading || ((Game.Instance().GetCurScene() >= SceneState.armory) && (Game.Instance().GetCurScene()<SceneState.warchessfight)))
            {
                yield return null;
            }

            if (newAb.IsLoaded)
            {
                if (uabListIndex == (int)UabInfoListType.Deferred)
                {
                    KeyValuePair<string, UabVersionInfo> kv = new KeyValuePair<string, UabVersionInfo>(newUabName, newUabInfo);
                    _localUabInfoLists[uabListIndex].AddCacheUAB(kv);
                }

                // Bundles with a Size above 102400 get one extra frame before their content is
                // handled.
                if (newUabInfo.Size > 102400)
                {
                    yield return null;
                }

                CachedUabInfo cui = new CachedUabInfo();
                cui.Version = newUabInfo.Version;
                cui.Size = newUabInfo.Size;
                // An entry already cached for this name is replaced with the new version.
                _cachedUabs[newUabName] = cui;
                AddCachedUabsPathInfo(newUabName);
                if (newUabName.Contains(".lua"))
                {
                    TextAsset textAsset = newAb.LoadMainAsset() as TextAsset;
                    if(textAsset!=null)
                    {
                        Singleton<ScriptMgr>.Instance().AddScriptContent(newUabName,textAsset.text);
                    }
                }

                // Each success adds 1/count, so Progress reaches about 1 once every bundle
                // succeeds.
                asyncOp.Progress += 1.0f / newUabNames.Count;

                Debug.Log(string.Format("_DownloadUabsInList {0}!", newUabName));
                newAb.Unload(true);
            }
            else
            {
                Debug.LogError(string.Format("Failed to download {0}!", newUabName + ".uab"));
                // A failure clears IsUpdating, but the loop goes on fetching the remaining
                // bundles. The list is then not saved and IsDone stays false.
                asyncOp.IsUpdating = false;
                if (ConstString.Initialized)
                {
                    asyncOp.UpdatingDescription = string.Format(ConstString.InitializationDescUpdateUabFailed, uabIndex, newUabNames.Count);
                }
            }
        }

        // IsUpdating is still true here only when no bundle failed, including when nothing was
        // due. The server list object then becomes the local one and is written to disk.
        if (asyncOp.IsUpdating)
        {
            asyncOp.IsUpdating = false;
            asyncOp.IsDone = true;

            _localUabInfoLists[uabListIndex] = _serverUabInfoLists[uabListIndex];
            _localUabInfoLists[uabListIndex].Save(LocalUabInfoListPaths[uabListIndex]);
        }
    }

    public AssetBundleResource TryLoadCachedUab(string uabName)
    {
        // With UABs disabled the version stays -1 and no cache entry is needed. With them enabled,
        // a name that neither pass recorded returns null.
        int version = -1;

        if (UabInfoList.UAB_ENABLED)
        {
            CachedUabInfo cui;
            if (!_cachedUabs.TryGetValue(uabName, out cui))
            {
                Debug.LogWarning(string.Format("{0} doesn't exist in _cachedUabs", uabName));
                return null;
            }
            version = cui.Version;
        }
        return new AssetBundleResource(uabName, version);
    }

    private void AddCachedUabsPathInfo(string uabPath)
    {
        // Takes whichever of the last '/' and the last '\' comes later, so mixed separators work:
        // a\b/c.uab gives c.uab. Names with neither separator are not recorded.
        int nIndexA = uabPath.LastIndexOf('/');
        int nIndexB = uabPath.LastIndexOf('\\');
        int nIndex = nIndexA <= nIndexB ? nIndexB : nIndexA;
        if (nIndex != -1)
        {
            string uabNamePath = uabPath.Substring(nIndex + 1);
            string exsitPath = string.Empty;
            if (_cachedUabsPathInfo.TryGetValue(uabNamePath, out exsitPath))
            {
                Debug.LogWarning(string.Format("{0}  exist in _cachedUabsPathInfo {1}", uabPath, exsitPath));
                return;
            }
            _cachedUabsPathInfo.Add(uabNamePath, uabPath);
        }
        else
        {
            Debug.LogWarning(string.Format("{0} _uabPath is error", uabPath));
        }
    }
    public string GetCachedUabsPath(string uabPath)
    {
        string uabNamePath= string.Empty;
        int nIndexA = uabPath.LastIndexOf('/');
        int nIndexB = uabPath.LastIndexOf('\\');
        int nIndex = nIndexA <= nIndexB ? nIndexB : nIndexA;
        if (nIndex != -1)
        {
           uabNamePath = uabPath.Substring(nIndex + 1);
        }
        else
        {
            // Unlike AddCachedUabsPathInfo, a name without a separator is used whole; an unknown
            // name gives an empty string.
            uabNamePath=uabPath;
        }

        string out_path=string.Empty;
        if (_cachedUabsPathInfo.TryGetValue(uabNamePath, out out_path))
        {
            return out_path;
        }
        return string.Empty;
    }

    private bool _isTimeOut(string Key)
    {
        bool isTime = true;
        // Today's date as a yyyyMMdd number, so later dates compare larger.
        string date = string.Format("{0:yyyyMMdd}", System.DateTime.Now);
        int curTime = System.Convert.ToInt32(date);
        // Looks in the name for eight digits preceded by '_' and followed by 'D'. With exactly one
        // such date, the bundle counts as due only from that day on; with none or several, it is
        // always due.
        MatchCollection mc = Regex.Matches(Key, @"(?<=_)\d{8}(?=D)", RegexOptions.ExplicitCapture);
        if (mc.Count == 1)
        {
            Match mat = mc[0] as Match;
            if (mat != null)
            {
                string strValue = mat.Value;
                int valueTime = System.Convert.ToInt32(strValue);
                isTime = curTime < valueTime ? false : true;
            }
        }
        return isTime;
    }
}

/*
 * Runs the game's start as one coroutine chain: Initialise steps through SDK setup, server list,
 * OBB check, version check, resource lists and texts, settings, tables and system setup, waiting
 * on each helper coroutine in turn. A helper reports success through its callback, and any failure
 * ends Initialise early, leaving the last message from SetInitializationDesc on the start screen.
 * The announcement download and the deferred-package prompt run beside the chain and are not
 * waited for. Once the start is done, UpdateSystems drives the per-frame updates of a fixed list
 * of systems.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The start of the game: SDK, server list, version check, resource lists, texts, tables and the
/// systems, in that order, with the progress that the start screen shows.
/// </summary>
public partial class Game
{
    /// <summary>
    /// Filled on the first UpdateSystems call and reused after that, so the delegate array is built
    /// only once.
    /// </summary>
    Action[] m_kSystemUpdates = null;

    IEnumerator Initialise()
    {
        Singleton<SdkInterface>.Instance().InitSdk();
        // The local text table gives the start screen its texts before the full table is loaded.
        ConstString.InitialiseLocalText();

        SetInitializationDesc(ConstString.InitializationDescConnectingServer, -1f);
        // Each stage resets the flag before it runs, so a helper that ends without calling its
        // callback counts as a failure.
        bool bOk = false;
        yield return StartCoroutine(DownloadServerList(delegate(bool bResult) { bOk = bResult; }));
        if (!bOk)
        {
            SetInitializationDesc(ConstString.InitializationDescConnectServerFailed, -1f);
            yield break;
        }

        // The OBB check cannot stop the start: its result is never checked.
        yield return StartCoroutine(CheckObb());

        bOk = false;
        yield return StartCoroutine(CheckMajorVersion(delegate(bool bResult) { bOk = bResult; }));
        if (!bOk)
        {
            yield break;
        }
        // This runs beside the start and is not waited for.
        StartCoroutine(DownloadAnnouncement());

        // Texts come with the critical resources, everything else with the essential ones.
        bOk = false;
        yield return StartCoroutine(UpdateUabs(UabInfoListType.Critical, delegate(bool bResult) { bOk = bResult; }));
        if (!bOk)
        {
            yield break;
        }
        // The full text table loads only after the critical packages are current, since the texts
        // arrive with them.
        yield return StartCoroutine(ConstString.Initialise());
        // The start goes on even if the text table did not load; the flag only records the
        // outcome.
        IsUTF8StringReady = ConstString.Initialized;
        Debug.Log("Text table loaded: " + IsUTF8StringReady);

        bOk = false;
        yield return StartCoroutine(UpdateUabs(UabInfoListType.Essential, delegate(bool bResult) { bOk = bResult; }));
        if (!bOk)
        {
            yield break;
        }
        // Must follow the essential update, because it reads the local essential list that the
        // update has just refreshed.
        LoadIniConfigs();

        SetInitializationDesc(ConstString.InitializationDescLoadingCsv, 0f);
        // The preload enumerator is stepped by hand so the percentage can be updated between its
        // steps, and each value it yields is passed on. For example, with 30 of 120 tables
        // preloaded both percentages are 0.25; the float cast stops integer division from
        // truncating that to 0.
        IEnumerator kPreload = CsvManager.PreloadAssets();
        while (kPreload.MoveNext())
        {
            InitializationDescPercentage = (float)CsvManager.PreloadedCSVs / CsvManager.CSV_COUNT;
            InitializationPercentage = InitializationDescPercentage;
            yield return kPreload.Current;
        }
        // Init runs only after every preload step has finished.
        CsvManager.Init();
        Debug.Log("CSV tables loaded: " + CsvManager.PreloadedCSVs + "/" + CsvManager.CSV_COUNT);

        // The systems are set up before IsInitialized turns true.
        InitSystems();
        InitializationPercentage = 1f;
        SetInitializationDesc(string.Empty, -1f);
        IsInitialized = true;
        Debug.Log("Game initialized");

        StartCoroutine(AskForDeferredUabs());
    }

    /// <summary>
    /// The percentage is stored even when the text is empty, and only non-empty texts are logged.
    /// </summary>
    void SetInitializationDesc(string strDesc, float fPercentage)
    {
        InitializationDesc = strDesc;
        InitializationDescPercentage = fPercentage;
        if (!string.IsNullOrEmpty(strDesc))
        {
            Debug.Log("Initialization: " + strDesc);
        }
    }

    /// <summary>
    /// The WAN server list from the channel's web endpoint; it also names the resource root.
    /// </summary>
    IEnumerator DownloadServerList(Action<bool> kDone)
    {
        string strUrl = Singleton<SdkInterface>.Instance().Data.ServerListUrl;
        Debug.Log("Server list: " + strUrl);
        WWW www = new WWW(strUrl);
        yield return www;
        // A reply with an error or an empty body both count as failure; every path calls kDone
        // exactly once.
        if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
        {
            Debug.LogError("Server list download failed: " + www.error);
            kDone(false);
            yield break;
        }
        // Parses the downloaded text as the WAN server group.
        SYSServerSystem.Instance().UpdateServerInfo(www.text, ServerGroupType.SGT_WAN);
        kDone(true);
    }

    IEnumerator CheckObb()
    {
        string strObbUrl = Singleton<SdkInterface>.Instance().Data.ObbUrl;
        if (!string.IsNullOrEmpty(strObbUrl))
        {
            WWW www = new WWW(strObbUrl);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning("OBB info download failed: " + www.error);
            }
        }
        // Set to true whether the download worked or not, and also when there is no OBB URL.
        _bOBBCheck = true;
    }

    /// <summary>
    /// The server's major version must be the client's: an older client is asked to update, a
    /// newer one has to wait for the servers.
    /// </summary>
    IEnumerator CheckMajorVersion(Action<bool> kDone)
    {
        // A missing URL is a failure, just like a failed download.
        string strUrl = Singleton<SdkInterface>.Instance().Data.MajorVersionUrl;
        if (string.IsNullOrEmpty(strUrl))
        {
            SetInitializationDesc(ConstString.InitializationDescGettingMajorVersionFailed, -1f);
            kDone(false);
            yield break;
        }
        WWW www = new WWW(strUrl);
        yield return www;
        if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
        {
            SetInitializationDesc(ConstString.InitializationDescGettingMajorVersionFailed, -1f);
            kDone(false);
            yield break;
        }
        // The server's text is trimmed of surrounding whitespace first. A negative result means
        // the client is below the server's version, a positive one means it is above.
        int nCompare = CompareVersion(Singleton<SdkInterface>.Instance().Version, www.text.Trim());
        if (nCompare < 0)
        {
            SetInitializationDesc(ConstString.InitializationDescGameUpdateRequested, -1f);
            kDone(false);
            yield break;
        }
        if (nCompare > 0)
        {
            SetInitializationDesc(ConstString.InitializationDescGameTooNew, -1f);
            kDone(false);
            yield break;
        }
        kDone(true);
    }

    /// <summary>
    /// Compares dotted versions part by part: "3.9.1" is below "3.10.0".
    /// </summary>
    public static int CompareVersion(string strLeft, string strRight)
    {
        string[] arrLeft = strLeft.Split('.');
        string[] arrRight = strRight.Split('.');
        // Parts missing on the shorter side count as 0, so "1.2" equals "1.2.0".
        int nCount = Math.Max(arrLeft.Length, arrRight.Length);
        for (int i = 0; i < nCount; i++)
        {
            int nLeft = 0;
            int nRight = 0;
            if (i < arrLeft.Length)
            {
                // A part that is not a number parses as 0 (TryParse fails), so "2.a" equals "2.0".
                int.TryParse(arrLeft[i], out nLeft);
            }
            if (i < arrRight.Length)
            {
                int.TryParse(arrRight[i], out nRight);
            }
            if (nLeft != nRight)
            {
                // The first unequal part decides. For "3.9.1" against "3.10.0", 3 equals 3, then 9
                // is below 10, giving -1.
                return nLeft < nRight ? -1 : 1;
            }
        }
        return 0;
    }

    IEnumerator DownloadAnnouncement()
    {
        string strUrl = Singleton<SdkInterface>.Instance().Data.AnnouncementUrl;
        if (string.IsNullOrEmpty(strUrl))
        {
            yield break;
        }
        WWW www = new WWW(strUrl);
        yield return www;
        // On failure AnnouncementContent keeps its earlier value.
        if (string.IsNullOrEmpty(www.error))
        {
            AnnouncementContent = www.text;
        }
    }

    /// <summary>
    /// Brings the resource packages of one list up to the server's versions.
    /// </summary>
    IEnumerator UpdateUabs(UabInfoListType eType, Action<bool> kDone)
    {
        SetInitializationDesc(ConstString.InitializationDescUpdatingUabList, -1f);
        // The package list for this type must download before its packages can be compared and
        // fetched.
        SyncOperation kSync = new SyncOperation();
        yield return StartCoroutine(Singleton<UabManager>.Instance().DownloadUabInfoLists(new UabInfoListType[] { eType }, kSync));
        if (!kSync.IsDone)
        {
            SetInitializationDesc(ConstString.InitializationDescUpdateUabListFailed, -1f);
            kDone(false);
            yield break;
        }
        UpdateUabsInListAsyncOperation kOp = Singleton<UabManager>.Instance().DownloadUabsInList(eType);
        // Polled once per frame. The description changes only when the operation has a non-empty
        // one, so the previous text stays up otherwise; the file count is copied every frame.
        while (kOp.IsUpdating)
        {
            if (!string.IsNullOrEmpty(kOp.UpdatingDescription))
            {
                SetInitializationDesc(kOp.UpdatingDescription, kOp.Progress);
            }
            LoadFileCount = kOp.LoadFileCount;
            yield return null;
        }
        // If the operation stopped updating without finishing, its last description stays as the
        // failure message.
        if (!kOp.IsDone)
        {
            SetInitializationDesc(kOp.UpdatingDescription, -1f);
            kDone(false);
            yield break;
        }
        kDone(true);
    }

    /// <summary>
    /// The settings files come as the INI packages of the essential list: each is read into
    /// UT_IniConfigSystem, which the systems ask for their tuning values (nothing else loads them).
    /// </summary>
    void LoadIniConfigs()
    {
        UabInfoList kList = new UabInfoList();
        kList.LoadFromLocal(Singleton<UabManager>.Instance().LocalUabInfoListPaths[(int)UabInfoListType.Essential]);
        foreach (string strName in kList.UABs.Keys)
        {
            // Only entries under the INI directory count; the trailing slash keeps out names that
            // merely begin with the directory name.
            if (strName.StartsWith(UabManager.UAB_INI_DIRECTORY + "/"))
            {
                Singleton<UT_IniConfigSystem>.Instance().Load(strName);
            }
        }
    }

    /// <summary>
    /// Deferred packages are only fetched when the player agrees to the download size.
    /// </summary>
    IEnumerator AskForDeferredUabs()
    {
        SyncOperation kSync = new SyncOperation();
        yield return StartCoroutine(Singleton<UabManager>.Instance().DownloadUabInfoLists(new UabInfoListType[] { UabInfoListType.Deferred }, kSync));
        // Nothing is asked if the deferred list fails to download or has nothing to fetch.
        if (!kSync.IsDone || Singleton<UabManager>.Instance().GetDeferredCacheSize() <= 0)
        {
            yield break;
        }
        // Byte count to megabytes, shown with one decimal: 52428800 becomes "50.0".
        float fSizeMB = Singleton<UabManager>.Instance().GetDeferredCacheSize() / (1024f * 1024f);
        Singleton<UIManager>.Instance().ShowConfirmAskUI(string.Format(ConstString.InitializationUpdateDeferredResRequest, fSizeMB.ToString("F1")),
            ConstString.InitializationUpdateDeferredResOk, OnDeferredUabsOk, OnDeferredUabsCancel);
    }

    void OnDeferredUabsOk()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
        // The returned operation is not kept, so this start code does not track the download's
        // progress.
        Singleton<UabManager>.Instance().DownloadUabsInList(UabInfoListType.Deferred);
    }

    void OnDeferredUabsCancel()
    {
        // Cancelling only closes the dialog; the deferred packages are not fetched.
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    /// <summary>
    /// Nothing else calls the systems' Init: each registers here for its messages and events.
    /// </summary>
    void InitSystems()
    {
        Singleton<UIManager>.Instance().Init();
        Singleton<UT_TimeSystem>.Instance().Init();
        Singleton<PlayerData>.Instance().Init();
        // These two are only created through Instance(); no Init is called on them here.
        SYSServerSystem.Instance();
        SYSNameSystem.Instance();
        SYSInfoSystem.Instance().Init();
        SYSServerMessage.Instance().Init();
        Singleton<SYSOther>.Instance().Init();
        Singleton<SYSBroadcastSystem>.Instance().Init();
        // Runs right after the broadcast system's own Init.
        Singleton<SYSBroadcastSystem>.Instance().RegisterRobotParse();
        Singleton<SYSNoticeSystem>.Instance().Init();
        Singleton<SYSSensitiveWord>.Instance().Init();
        Singleton<SYSChat>.Instance().Init();
        Singleton<SYSMailSystem>.Instance().Init();
        Singleton<SYSFriendSystem>.Instance().Init();
        Singleton<SYSFriendSystemKK>.Instance().Init();
        Singleton<SYSFriendSystem_Line>.Instance().Init();
        Singleton<SYSCardSystem>.Instance().Init();
        Singleton<SYSJueXing>.Instance().Init();
        Singleton<SYSLotteryCard>.Instance().Init();
        Singleton<SYSBuduiSystem>.Instance().Init();
        Singleton<SYSMagicWeapon>.Instance().Init();
        Singleton<SYSEquipmentSystem>.Instance().Init();
        TechSystem.Init();
        Singleton<SYSLevelSystem>.Instance().Init();
        Singleton<SYSRepeat>.Instance().Init();
        Singleton<SYSBattleSystem>.Instance().Init();
        Singleton<SysTrainingWarrior>.Instance().Init();
        Singleton<SYSChallengeSystem>.Instance().Init();
        Singleton<SYSArenaSystem>.Instance().Init();
        Singleton<SYSCompetitor>.Instance().Init();
        Singleton<SYSRankingSystem>.Instance().Init();
        Singleton<SYSTaskSystem>.Instance().Init();
        Singleton<SYSActivitySystem>.Instance().Init();
        Singleton<SYSGiftPackageSystem>.Instance().Init();
        Singleton<SYSShopSystem>.Instance().Init();
        Singleton<SYSSMarket>.Instance().Init();
        Singleton<SysResProduce>.Instance().Init();
        Singleton<SysDispatch>.Instance().Init();
        Singleton<SysAdventureEvent>.Instance().Init();
        Singleton<SYSAdventureSystem>.Instance().Init();
        Singleton<SYSAreaPathSystem>.Instance().Init();
        Singleton<SYSCupCountrySystem>.Instance().Init();
        Singleton<SYSGlobalBattleSystem>.Instance().Init();
        Singleton<SYSGuild>.Instance().Init();
        Singleton<SYSGuildBattleSystem>.Instance().Init();
        Singleton<SYSGuildTeamBattleSystem>.Instance().Init();
        Singleton<SYSTeamBattleSystem>.Instance().Init();
        Singleton<SYSPlayerReturn>.Instance().Init();
        Singleton<SYSRemotePlayerSystem>.Instance().Init();
        Singleton<SYSRemoteEventSystem>.Instance().Init();
        Singleton<SYSDefeatGuideSystem>.Instance().Init();
        Singleton<ScriptMgr>.Instance().Init();
    }

    /// <summary>
    /// The systems that update every frame, each on its own: one that fails (a panel it opens is
    /// an engine asset that isn't here, say) is logged and doesn't hold up the others, as the
    /// engine does with its behaviours.
    /// </summary>
    void UpdateSystems()
    {
        // Built on the first call rather than at start, once InitSystems has run; each delegate is
        // bound to the instance returned at that moment.
        if (m_kSystemUpdates == null)
        {
            m_kSystemUpdates = new Action[]
            {
                SYSInfoSystem.Instance().Update,
                Singleton<SYSOther>.Instance().Update,
                Singleton<SYSBroadcastSystem>.Instance().Update,
                Singleton<SYSChat>.Instance().Update,
                Singleton<SYSFriendSystem>.Instance().Update,
                Singleton<SYSFriendSystemKK>.Instance().Update,
                Singleton<SYSFriendSystem_Line>.Instance().Update,
                Singleton<SYSCardSystem>.Instance().Update,
                Singleton<SYSLotteryCard>.Instance().Update,
                Singleton<SYSBuduiSystem>.Instance().Update,
                Singleton<SYSLevelSystem>.Instance().Update,
                Singleton<SYSChallengeSystem>.Instance().Update,
                Singleton<SYSArenaSystem>.Instance().Update,
                Singleton<SYSCompetitor>.Instance().Update,
                Singleton<SYSRankingSystem>.Instance().Update,
                Singleton<SYSTaskSystem>.Instance().Update,
                Singleton<SYSActivitySystem>.Instance().Update,
                Singleton<SYSGiftPackageSystem>.Instance().Update,
                Singleton<SYSGlobalBattleSystem>.Instance().Update,
                Singleton<SYSGuildBattleSystem>.Instance().Update,
                Singleton<SYSTeamBattleSystem>.Instance().Update,
                Singleton<SYSRemotePlayerSystem>.Instance().Update,
                Singleton<SYSDefeatGuideSystem>.Instance().Update,
                Singleton<ScriptMgr>.Instance().Update,
                Singleton<QualityManager>.Instance().Update,
                Singleton<UT_IniConfigSystem>.Instance().Update,
                Singleton<DebugOutput>.Instance().Update,
            };
        }
        // The systems update every frame in the order of the array.
        foreach (Action kUpdate in m_kSystemUpdates)
        {
            try
            {
                kUpdate();
            }
            catch (Exception e)
            {
                // The exception is logged with its stack trace, and the loop goes on to the next
                // system in the same frame.
                Debug.LogException(e);
            }
        }
    }
}

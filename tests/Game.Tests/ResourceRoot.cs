using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Points the game's resource address (the root the server list names) at another root on the
/// game server stand-in's web port for the length of a test, where a test's scenario serves its
/// own resource lists and packages; Dispose points it back.
/// </summary>
public class ResourceRoot : IDisposable
{
    // A package is registered once a run (UabManager adds it to its cache with Dictionary.Add, as
    // the start does once a list), so each root's list is brought up to date once.
    static Dictionary<string, UpdateUabsInListAsyncOperation> ms_kUpdated = new Dictionary<string, UpdateUabsInListAsyncOperation>();

    GameRun m_kRun;
    string m_strOldRoot;
    string m_strPath;

    public ResourceRoot(GameRun kRun, string strPath)
    {
        m_kRun = kRun;
        m_strPath = strPath;
        // The start's own list downloads (the deferred one runs on after the start) are through
        // once the player is in the city: two downloads of one list at once would share its slot.
        kRun.Login();
        SdkDataBase kData = Singleton<SdkInterface>.Instance().Data;
        m_strOldRoot = kData.ResourceRootUrl;
        kData.ResetUrlInfo(Web + strPath, string.Empty);
    }

    /// <summary>
    /// The stand-in's web address (the start's root without its path).
    /// </summary>
    public string Web
    {
        get { return new Uri(m_strOldRoot != null ? m_strOldRoot : Singleton<SdkInterface>.Instance().Data.ResourceRootUrl).GetLeftPart(UriPartial.Authority); }
    }

    /// <summary>
    /// What the start does for one resource list (Game.UpdateUabs): the server's list is fetched
    /// and compared with the device's, then the new packages are downloaded. Null when the list
    /// itself could not be had.
    /// </summary>
    public UpdateUabsInListAsyncOperation Update(UabInfoListType eType)
    {
        string strKey = m_strPath + "|" + eType;
        UpdateUabsInListAsyncOperation kOp;
        if (ms_kUpdated.TryGetValue(strKey, out kOp))
        {
            return kOp;
        }
        if (!FetchList(eType))
        {
            return null;
        }
        kOp = Singleton<UabManager>.Instance().DownloadUabsInList(eType);
        Assert.True(m_kRun.RunUntil(delegate() { return !kOp.IsUpdating; }), "the packages did not come");
        ms_kUpdated[strKey] = kOp;
        return kOp;
    }

    /// <summary>
    /// UabManager.DownloadUabInfoLists for one list: true when the list came.
    /// </summary>
    public bool FetchList(UabInfoListType eType)
    {
        SyncOperation kSync = new SyncOperation();
        bool bFinished = false;
        Game.Instance().StartCoroutine(Until(Singleton<UabManager>.Instance().DownloadUabInfoLists(new UabInfoListType[] { eType }, kSync), delegate() { bFinished = true; }));
        Assert.True(m_kRun.RunUntil(delegate() { return bFinished; }), "the list download did not end");
        return kSync.IsDone;
    }

    public void Dispose()
    {
        Singleton<SdkInterface>.Instance().Data.ResetUrlInfo(m_strOldRoot, string.Empty);
    }

    /// <summary>
    /// Runs a coroutine on the game and tells when it has ended.
    /// </summary>
    public static IEnumerator Until(IEnumerator kRoutine, Action kDone)
    {
        yield return Game.Instance().StartCoroutine(kRoutine);
        kDone();
    }
}

/// <summary>
/// One step of the game's start (Game.Start.cs), run again on its own on the running game: the
/// steps are the game's private coroutines that report through an Action&lt;bool&gt;. The start
/// writes its progress text (InitializationDesc); Dispose clears it again, as the finished start
/// left it.
/// </summary>
public class StartStep : IDisposable
{
    GameRun m_kRun;

    public StartStep(GameRun kRun)
    {
        m_kRun = kRun;
    }

    public bool Run(string strStep, params object[] kArgs)
    {
        bool bFinished = false;
        bool bResult = false;
        object[] kAll = new object[kArgs.Length + 1];
        kArgs.CopyTo(kAll, 0);
        kAll[kArgs.Length] = new Action<bool>(delegate(bool bOk) { bResult = bOk; });
        IEnumerator kRoutine = (IEnumerator)Method(strStep).Invoke(Game.Instance(), kAll);
        Game.Instance().StartCoroutine(ResourceRoot.Until(kRoutine, delegate() { bFinished = true; }));
        Assert.True(m_kRun.RunUntil(delegate() { return bFinished; }), strStep + " did not end");
        return bResult;
    }

    public void Call(string strStep)
    {
        Method(strStep).Invoke(Game.Instance(), new object[0]);
    }

    static MethodInfo Method(string strName)
    {
        MethodInfo kMethod = typeof(Game).GetMethod(strName, BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.NotNull(kMethod);
        return kMethod;
    }

    public void Dispose()
    {
        Method("SetInitializationDesc").Invoke(Game.Instance(), new object[] { string.Empty, -1f });
    }
}

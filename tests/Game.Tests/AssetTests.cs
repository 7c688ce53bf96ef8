using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Assets, bundles and updates: the resource lists and packages come from the game server
/// stand-in's web port (TestScenarios/assets.json); the device keeps its lists under the
/// persistent data path.
/// </summary>
[Collection("Game")]
public class AssetTests
{
    GameRun m_kRun;

    public AssetTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    static UabManager Uabs
    {
        get { return Singleton<UabManager>.Instance(); }
    }

    [Fact]
    public void DeferredUpdateFetchesWhatIsNewAndDueAndKeepsWhatItGotWhenOneFails()
    {
        // The device has two packages of the list from an earlier run, and the newer one of them
        // was fetched ahead into its cache.
        string strLocal = Uabs.LocalUabInfoListPaths[(int)UabInfoListType.Deferred];
        Directory.CreateDirectory(Path.GetDirectoryName(strLocal));
        File.WriteAllText(strLocal, "Deferred/t6_kept,1,100,k1,k1,,1\nDeferred/t6_new,1,300,n1,n1,,1\n#cache\nDeferred/t6_new,2,300,n2,n2,,1\n");

        using (ResourceRoot kRoot = new ResourceRoot(m_kRun, "/t6/assets/"))
        {
            Assert.True(kRoot.FetchList(UabInfoListType.Deferred));
            // New or changed: t6_new (300), t6_later (50), t6_due (70), t6_missing (10); the
            // size to ask the player for leaves out t6_new, which is in the cache.
            Assert.Equal(430, Uabs.GetNewUabTotalSize(UabInfoListType.Deferred));
            Assert.Equal(130, Uabs.GetDeferredCacheSize());
            // The package the device has at the server's version is ready without a download.
            Assert.Equal("Deferred/t6_kept", Uabs.GetCachedUabsPath("t6_kept"));

            UpdateUabsInListAsyncOperation kOp = Uabs.DownloadUabsInList(UabInfoListType.Deferred);
            Assert.True(m_kRun.RunUntil(delegate() { return !kOp.IsUpdating; }));

            // The server lacks t6_missing: the update fails, the others still come.
            Assert.False(kOp.IsDone);
            string strFailed = ConstString.InitializationDescUpdateUabFailed;
            Assert.StartsWith(strFailed.Substring(0, strFailed.IndexOf("{0}")), kOp.UpdatingDescription);
            Assert.Equal("Deferred/t6_new", Uabs.GetCachedUabsPath("t6_new"));
            Assert.Equal("Deferred/t6_due_20000101D", Uabs.GetCachedUabsPath("t6_due_20000101D"));
            // A package dated after today waits.
            Assert.Equal(string.Empty, Uabs.GetCachedUabsPath("t6_later_20991231D"));

            // A downloaded package's asset loads through the asset loader.
            AssetResource kAsset = Singleton<AssetLoader>.Instance().TryLoadExternalAsset(Uabs.GetCachedUabsPath("t6_new"));
            Assert.True(m_kRun.RunUntil(delegate() { return !kAsset.IsLoading; }));
            Assert.True(kAsset.IsLoaded);
            Assert.Equal("new text", ((TextAsset)kAsset.Asset).text);
        }

        // The device keeps its old list, so the next start updates again; what came is noted in
        // its cache, so the next start asks only for the rest.
        UabInfoList kSaved = new UabInfoList();
        kSaved.LoadFromLocal(strLocal);
        Assert.Equal(1, kSaved.UABs["Deferred/t6_new"].Version);
        Assert.False(kSaved.UABs.ContainsKey("Deferred/t6_due_20000101D"));
        Assert.True(kSaved.UABCaches.ContainsKey("Deferred/t6_due_20000101D"));
        Assert.False(kSaved.UABCaches.ContainsKey("Deferred/t6_missing"));
    }

    [Fact]
    public void AssetLoaderTakesShippedFilesFirstAndReportsMissingOnes()
    {
        AssetResource kCsv = Singleton<AssetLoader>.Instance().TryLoadExternalAsset("CSV/CSVCard");
        Assert.True(kCsv.IsLoaded);
        Assert.StartsWith("id,", ((TextAsset)kCsv.Asset).text);
        Assert.True(Singleton<AssetLoader>.Instance().IsExternalAssetLoadable("CSV/CSVCard"));

        // Neither shipped nor among the downloaded packages.
        AssetResource kMissing = null;
        Assert.False(AssetLoader.IsAssetPreloaded(ref kMissing, "CSV/t6_nothing"));
        Assert.Null(kMissing);
        Assert.Null(Singleton<AssetLoader>.Instance().TryLoadExternalAsset(string.Empty));
    }

    [Fact]
    public void Md5SumIsLowercaseHexOfUtf8()
    {
        Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", Md5Sum.Calc(string.Empty));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5Sum.Calc("abc"));

        string strFile = Path.Combine(Application.persistentDataPath, "t6_md5.txt");
        File.WriteAllText(strFile, "abc");
        Assert.Equal(Md5Sum.Calc("abc"), Md5Sum.GetMD5HashFromFile(strFile));
        System.Exception kError = Assert.ThrowsAny<System.Exception>(delegate() { Md5Sum.GetMD5HashFromFile(strFile + ".none"); });
        Assert.StartsWith("GetMD5HashFromFile() fail", kError.Message);
    }
}

using Xunit;

/// <summary>
/// The start's error paths. The start runs once for all tests, so each of its steps is run
/// again on its own (StartStep) against roots of the stand-in's web port that answer wrongly
/// (TestScenarios/start-errors.json), and a lost connection is told to the game as its socket's
/// read thread tells it.
/// </summary>
[Collection("Game")]
public class StartErrorTests
{
    GameRun m_kRun;

    public StartErrorTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    [Fact]
    public void VersionsCompareNumberByNumber()
    {
        Assert.Equal(-1, Game.CompareVersion("3.9.1", "3.10.0"));
        Assert.Equal(1, Game.CompareVersion("3.2.1", "3.2.0"));
        Assert.Equal(0, Game.CompareVersion("3.2", "3.2.0"));
        Assert.Equal(-1, Game.CompareVersion("3.2.0", "4"));
    }

    [Fact]
    public void MajorVersionThatDoesNotMatchStopsTheStart()
    {
        using (StartStep kStart = new StartStep(m_kRun))
        {
            using (new ResourceRoot(m_kRun, "/t6/start-newer/"))
            {
                Assert.False(kStart.Run("CheckMajorVersion"));
                Assert.Equal(ConstString.InitializationDescGameUpdateRequested, Game.Instance().InitializationDesc);
            }
            using (new ResourceRoot(m_kRun, "/t6/start-older/"))
            {
                Assert.False(kStart.Run("CheckMajorVersion"));
                Assert.Equal(ConstString.InitializationDescGameTooNew, Game.Instance().InitializationDesc);
            }
            using (new ResourceRoot(m_kRun, "/t6/start-none/"))
            {
                Assert.False(kStart.Run("CheckMajorVersion"));
                Assert.Equal(ConstString.InitializationDescGettingMajorVersionFailed, Game.Instance().InitializationDesc);
            }
            // The start's own root has the client's version.
            Assert.True(kStart.Run("CheckMajorVersion"));
        }
    }

    [Fact]
    public void ServerListThatCannotBeHadStopsTheStart()
    {
        m_kRun.Login();
        SdkDataBase kData = Singleton<SdkInterface>.Instance().Data;
        string strUrl = kData.ServerListUrl;
        string strWeb = new System.Uri(strUrl).GetLeftPart(System.UriPartial.Authority);
        using (StartStep kStart = new StartStep(m_kRun))
        {
            try
            {
                kData.ServerListUrl = strWeb + "/t6/start-none/info.php";
                Assert.False(kStart.Run("DownloadServerList"));
                kData.ServerListUrl = strWeb + "/t6/start-empty/info.php";
                Assert.False(kStart.Run("DownloadServerList"));
            }
            finally
            {
                kData.ServerListUrl = strUrl;
            }
        }
        // The list the game has stays as it was.
        Assert.Equal("Local", SYSServerSystem.Instance().GetServerNameByID(1));
    }

    [Fact]
    public void ResourceListThatCannotBeHadStopsTheStart()
    {
        using (StartStep kStart = new StartStep(m_kRun))
        using (new ResourceRoot(m_kRun, "/t6/start-none/"))
        {
            Assert.False(kStart.Run("UpdateUabs", UabInfoListType.Critical));
            Assert.Equal(ConstString.InitializationDescUpdateUabListFailed, Game.Instance().InitializationDesc);
        }
    }

    [Fact]
    public void LostConnectionClosesThePanelsAndLeavesTheCity()
    {
        m_kRun.Login();
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_MAIN, false);

        // What the connector's read thread does when the server closes the link.
        Game.Instance().OnConnectionLost();
        Assert.True(m_kRun.RunUntil(delegate() { return Game.Instance().GetCurScene() == ELevel.LVL_Disconnection && !Game.Instance().IsLoadingScene(); }));
        Assert.Equal(FULLSCREENUI.UI_NONE, Singleton<UIManager>.Instance().GetStackTopUIType());

        // Back to the city, as the other tests expect the game (the link itself is still up).
        Game.Instance().LoadScene(ELevel.LVL_Town, false, false);
        Assert.True(m_kRun.RunUntil(delegate() { return Game.Instance().GetCurScene() == ELevel.LVL_Town && !Game.Instance().IsLoadingScene(); }));
    }
}

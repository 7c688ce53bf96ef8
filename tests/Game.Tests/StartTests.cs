using sanguoprotocol;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class StartTests
{
    GameRun m_kRun;

    public StartTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    [Fact]
    public void GameCreateMakesOneGameOnly()
    {
        GameObject kSecond = new GameObject("GameCreate");
        kSecond.AddComponent<GameCreate>();
        m_kRun.Frames(3);

        Assert.Single(Object.FindObjectsOfType(typeof(Game)));
        Assert.Same(m_kRun.Scene.GetComponent<Game>(), Game.Instance());
        Object.Destroy(kSecond);
    }

    [Fact]
    public void StartLoadsDataLogsInAndEntersTheCity()
    {
        m_kRun.Login();

        Assert.Equal(CsvManager.CSV_COUNT, CsvManager.PreloadedCSVs);
        Assert.True(ConstString.Initialized);
        Assert.Equal("Local", SYSServerSystem.Instance().GetServerNameByID(1));
        NCSLogin kLogin = m_kRun.Received<NCSLogin>(ProtocolType.N_CS_LOGIN)[0];
        Assert.Equal("localtest", kLogin.strAID);
        Assert.Equal(1, kLogin.serverid);
        Assert.Equal("Tester", PlayerData.Instance().GetPlayerName());
        Assert.Equal(ELevel.LVL_Town, Game.Instance().GetCurScene());
    }
}

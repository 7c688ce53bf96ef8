using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

[Collection("Game")]
public class ExploreT1Tests
{
    GameRun m_kRun;
    ITestOutputHelper m_kOut;
    public ExploreT1Tests(GameRun kRun, ITestOutputHelper kOut) { m_kRun = kRun; m_kOut = kOut; }

    [Fact]
    public void Explore()
    {
        m_kRun.Login();
        m_kRun.Frames(10);
        m_kOut.WriteLine("card1: " + (Singleton<SYSCardSystem>.Instance().FindOneCard(1) == null) + " count " + Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count + " dirty " + PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Card) + " show " + PlayerData.Instance().GetShowCardID());
    }
}

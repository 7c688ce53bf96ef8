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
        foreach (string n in new string[]{"GE_FriendReq","GE_FriendAdd","GE_FriendRemove","GE_FriendSendGift","GE_FriendReciveGift","GE_FriendAddValue","GE_InviteFriend","GE_CASUALFIGHTRESULT","GE_ServerPrompt","GE_ZhanliLevelChange"})
            m_kOut.WriteLine("EV " + n + " " + (int)Enum.Parse(typeof(EGameEvent), n));
        foreach (int v in new int[]{13,32,35,72,103,150,151,152}) m_kOut.WriteLine("EVN " + v + " " + Enum.GetName(typeof(EGameEvent), v));
        m_kRun.Login();
        m_kRun.Frames(10);
        m_kOut.WriteLine("card1: " + (Singleton<SYSCardSystem>.Instance().FindOneCard(1) == null) + " count " + Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count + " dirty " + PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Card) + " show " + PlayerData.Instance().GetShowCardID());
    }
}

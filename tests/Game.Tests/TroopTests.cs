using System.Collections.Generic;
using System.Reflection;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Troops, followers and formations: the troops the server sends, followers placed in a
/// troop's slots and what they add to their commander, positions and tactics of the lineup, troop
/// plans, and the soldiers' formation and march, through SYSBuduiSystem, Formation and
/// TroopController.
/// </summary>
[Collection("Game")]
public class TroopTests
{
    GameRun m_kRun;

    public TroopTests(GameRun kRun)
    {
        m_kRun = kRun;
        PanelAssets.GiveWaitOverlay();
    }

    static int Ability(int nGuid, ECardAbility eAbility)
    {
        int nAbility;
        SYSCardSystem.Instance().GetCardAbility(nGuid, null, eAbility, out nAbility);
        return nAbility;
    }

    static SCDataTroops Troops()
    {
        return PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
    }

    /// <summary>
    /// The cards of these tests: Zhao Yun (1) at level 15, so that his forward slot is open, the
    /// two other commanders, and three free cards: a Guan Yu (4, level 5, a dragon stone of level
    /// 2 and 1 star), a Huang Zhong (5, level 5, advanced once) and a Zhao Yun (6, level 1).
    /// </summary>
    void PushCards()
    {
        SCDataCards kCards = new SCDataCards();
        kCards.cards.Add(PlayerStart.OneCard(1, 1, 15, 0));
        kCards.cards.Add(PlayerStart.OneCard(2, 2, 1, 0));
        kCards.cards.Add(PlayerStart.OneCard(3, 3, 1, 0));
        OneCard kFour = PlayerStart.OneCard(4, 2, 5, 0);
        kFour.arrStoneLevel[0] = 2;
        kFour.arrStoneStar[0] = 1;
        kCards.cards.Add(kFour);
        kCards.cards.Add(PlayerStart.OneCard(5, 3, 5, 1));
        kCards.cards.Add(PlayerStart.OneCard(6, 1, 1, 0));
        PlayerStart.Push(m_kRun, ProtocolType.SC_MYCARDS, kCards);
    }

    void RestoreStart()
    {
        PlayerStart.Restore(m_kRun, ProtocolType.SC_TROOPS);
        PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
    }

    [Fact]
    public void PlacingAFollowerSendsTheSlotAndTheCommanderGainsAShareOfItsAbility()
    {
        m_kRun.Login();
        PushCards();
        try
        {
            Assert.True(SYSBuduiSystem.GetOpen(1, ETroopRoles.TR_Forward));
            Assert.Equal(ECardUsingState.CUS_Free, SYSCardSystem.Instance().CardUsingState(4));
            // level 15: 90 + 14 x 3, and the spearmen's 5%
            Assert.Equal(138, Ability(1, ECardAbility.CA_Wuli));
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_TROOPS_ROLE_CHANGED);
            int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);

            SYSBuduiSystem.SaveAndSend_TroopsRoleChanged(0, ETroopRoles.TR_Forward, 4);

            Assert.True(m_kRun.RunUntil(() => PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops) != nFlag));
            List<CSTroopsRoleChanged> kSent = m_kRun.Received<CSTroopsRoleChanged>(ProtocolType.CS_TROOPS_ROLE_CHANGED);
            Assert.Equal(nSent + 1, kSent.Count);
            Assert.Equal(0, kSent[kSent.Count - 1].troopindex);
            Assert.Equal((int)ETroopRoles.TR_Forward, kSent[kSent.Count - 1].roletype);
            Assert.Equal(4, kSent[kSent.Count - 1].newroleindex);
            Assert.Equal(4, Troops().troops[0].xianfengcardguid);
            Assert.Equal(ECardUsingState.CUS_Xianfeng, SYSCardSystem.Instance().CardUsingState(4));
            int nCommander = 0;
            Assert.True(SYSBuduiSystem.FindCommanderBtRetinue(4, ref nCommander));
            Assert.Equal(1, nCommander);
            // the forward's wuli 124 times 20% (quality 3, not advanced) is 24, and Zhao Yun's
            // oath with Guan Yu's group adds half of that: 138 + 24 + 12
            Assert.Equal(24, SYSCardSystem.Instance().GetRetinueBonusByGuid(4, ECardAbility.CA_Wuli));
            Assert.Equal("Oath", SYSCardSystem.Instance().CoopName(1, 4));
            Assert.Equal(174, Ability(1, ECardAbility.CA_Wuli));

            // the same card in the same slot again: nothing to send
            SYSBuduiSystem.SaveAndSend_TroopsRoleChanged(0, ETroopRoles.TR_Forward, 4);
            m_kRun.Frames(5);
            Assert.Equal(nSent + 1, m_kRun.ReceivedCount(ProtocolType.CS_TROOPS_ROLE_CHANGED));
        }
        finally
        {
            RestoreStart();
        }
    }

    [Fact]
    public void FollowerSlotsOpenByTheCommandersLevelAndEachSlotAddsItsOwnAbility()
    {
        m_kRun.Login();
        PushCards();
        SCDataTroops kTroops = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
        SCDataTroops kNew = new SCDataTroops();
        foreach (SCDataTroops.OneTroop kOld in kTroops.troops)
        {
            SCDataTroops.OneTroop kTroop = new SCDataTroops.OneTroop();
            kTroop.commandercardguid = kOld.commandercardguid;
            kTroop.fx = kOld.fx;
            kTroop.fy = kOld.fy;
            kNew.troops.Add(kTroop);
        }
        kNew.troops[0].xianfengcardguid = 4;
        kNew.troops[0].junshicardguid = 5;
        kNew.troops[0].shinvcardguid = 6;
        PlayerStart.Push(m_kRun, ProtocolType.SC_TROOPS, kNew);
        try
        {
            // level 15 opens the forward only (counsellor 25, assistant 35, maid 45)
            Assert.True(SYSBuduiSystem.GetOpen(1, ETroopRoles.TR_Forward));
            Assert.False(SYSBuduiSystem.GetOpen(1, ETroopRoles.TR_Counsellor));
            Assert.False(SYSBuduiSystem.GetOpen(1, ETroopRoles.TR_Maid));
            Assert.False(SYSBuduiSystem.GetOpen(1, ETroopRoles.TR_Chief));
            Assert.False(SYSBuduiSystem.GetOpen(999, ETroopRoles.TR_Forward));
            int nCount = 0;
            Assert.True(SYSBuduiSystem.GetRetinueOpenCount(0, ref nCount));
            Assert.Equal(1, nCount);
            Assert.False(SYSBuduiSystem.GetRetinueOpenCount(3, ref nCount));
            Assert.False(SYSBuduiSystem.Instance().IsSuicongEmpty(kNew.troops[0]));
            List<int> kFollowers = new List<int>();
            Assert.True(SYSBuduiSystem.GetRetinueList(0, ref kFollowers));
            Assert.Equal(new List<int> { 4, 5, 6 }, kFollowers);

            // the counsellor (5, advanced once: 30%) adds to zhili only: 76 x 0.3 = 22
            Assert.Equal(22, SYSCardSystem.Instance().GetRetinueBonusByGuid(5, ECardAbility.CA_Zhili));
            Assert.Equal(88 + 22, Ability(1, ECardAbility.CA_Zhili));
            // no assistant: bingli has no share
            Assert.Equal(113, Ability(1, ECardAbility.CA_Bingli));
            // the maid gives morale: 30 for quality 3 and a third of its level
            Assert.Equal(30f + 1f / 3f, SYSBuduiSystem.GetShinvAddition(6), 3);
            Assert.Equal(ECardUsingState.CUS_Junshi, SYSCardSystem.Instance().CardUsingState(5));
            Assert.Equal(ECardUsingState.CUS_Shinv, SYSCardSystem.Instance().CardUsingState(6));
            Assert.Equal(0.5f, SYSBuduiSystem.GetAdditionWithAdvLevel(3, 3));
            Assert.Equal(0.5f, SYSBuduiSystem.GetAdditionWithAdvLevel(5, 0));
            // combat power of the lineup: Zhao Yun (174 + 110 + 113) x 2, Guan Yu 512, Huang Zhong 460
            Assert.Equal((174 + 110 + 113) * 2 + 512 + 460, SYSBuduiSystem.GetTotalBattleWarriorZhanli());
        }
        finally
        {
            RestoreStart();
        }
    }

    [Fact]
    public void AFormationItemShowsItsTroopOnItsCellWithItsTacticsArrowAndItsBattlefieldPlace()
    {
        m_kRun.Login();
        UIBuzhenWarriorItem kItem = PanelAssets.Open<UIBuzhenWarriorItem>(delegate(UIBuzhenWarriorItem k)
        {
            // the formation screen it belongs to is not made here
            UnityEngine.Object.DestroyImmediate(k.m_kBuzhenMain.gameObject);
        });
        try
        {
            kItem.Init(0);
            kItem.RefreshUI();

            Assert.True(kItem.gameObject.activeSelf);
            Assert.Equal("Zhao Yun", kItem.m_kName.text);
            // the default tactic (Advance) points straight ahead
            Assert.Equal(new Vector2(132, 96), (Vector2)kItem.m_kTexArrorw.transform.localPosition);
            // troop 1 at (0.9, 0.5) of the grid, on its cell's centre (9.5 of 11 columns, 3.5 of 7
            // rows): 16 behind the front and 14.5 to the side on the battlefield
            Vector2 vPos = kItem.GetWarriorPos();
            Assert.Equal(-16f, vPos.x, 3);
            Assert.Equal(20f - 40f * 9.5f / 11f, vPos.y, 3);
        }
        finally
        {
            UnityEngine.Object.Destroy(kItem.gameObject);
        }
    }

    [Fact]
    public void LineupSendsEachTroopsPlaceAndTacticAndOnlyTheDefaultTacticIsOpenAtFirst()
    {
        m_kRun.Login();
        try
        {
            Assert.True(SYSBuduiSystem.SaveZhanfa(0, 1));
            Vector2[] arrPos = new Vector2[] { new Vector2(0.1f, 0.2f), new Vector2(0.3f, 0.4f), new Vector2(0.5f, 0.6f), new Vector2(0.7f, 0.8f), new Vector2(0.9f, 1f) };
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_TROOPS_BUZHEN_INFO);
            SYSBuduiSystem.SaveAndSend_TroopsBuzhenInfo(arrPos);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_TROOPS_BUZHEN_INFO) == nSent + 1));
            List<CSTroopsBuzhenInfo> kSent = m_kRun.Received<CSTroopsBuzhenInfo>(ProtocolType.CS_TROOPS_BUZHEN_INFO);
            CSTroopsBuzhenInfo kInfo = kSent[kSent.Count - 1];
            Assert.Equal(5, kInfo.positions.Count);
            Assert.Equal(1, kInfo.positions[0].zhanfa);
            Assert.Equal(0.3f, kInfo.positions[1].fx);
            Assert.Equal(new Vector2(0.9f, 1f), SYSBuduiSystem.GetTroopPos(4));
            Assert.True(SYSBuduiSystem.HasTroop(2));
            Assert.False(SYSBuduiSystem.HasTroop(3));
            Assert.Equal("Zhao Yun", SYSBuduiSystem.GetTroopName_UTF_8(0));

            // the spearmen's tactics: 0 (default) and 1, the second from soldier level 2
            Assert.Equal(1, TechSystem.GetZhanfaID(1, 1));
            Assert.Equal(0, TechSystem.GetZhanfaID(1, 2));
            Assert.True(TechSystem.IsOperationOpen(1, 0));
            Assert.False(TechSystem.IsOperationOpen(1, 1));
            Assert.False(TechSystem.IsOperationOpen(99, 0));

            // the skill order of the five troops, sent as one event with the awakened card apart
            SYSBuduiSystem.SaveAndSendSkillConfig(new List<int> { 3, 1, 2 }, 7);
            Assert.Equal(new List<int> { 3, 1, 2, 0, 0 }, SYSBuduiSystem.GetTroopPriority());
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_SKILL_CONFIG) > 0));
            List<GameEvent> kConfigs = m_kRun.Received<GameEvent>(ProtocolType.CS_SKILL_CONFIG);
            Assert.Equal(new List<int> { 3, 1, 2, 0, 0 }, kConfigs[kConfigs.Count - 1].intparam);
            Assert.Equal(new List<uint> { 7 }, kConfigs[kConfigs.Count - 1].uintparam);
        }
        finally
        {
            PlayerStart.Restore(m_kRun, ProtocolType.SC_TROOPS);
        }
    }

    void PushTroopLimit(int nOld, int nNew)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = (int)EGameEvent.GE_LimitValue;
        kEvent.intparam = new List<int> { (int)ERewardType.RT_LimitTroopCount, nOld, nNew };
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kEvent);
        Assert.True(m_kRun.RunUntil(() => PlayerData.Instance().GetIndexLimitValue((int)EIndexLimitType.ILT_BUDUI) == nNew));
    }

    [Fact]
    public void TheTroopScreenShownAgainAfterATroopSlotOpensHasACardForTheNewSlot()
    {
        m_kRun.Login();
        int nTroops = PlayerData.Instance().GetIndexLimitValue((int)EIndexLimitType.ILT_BUDUI);
        using (GivenAssets kAssets = new GivenAssets())
        {
            try
            {
                TrainingTests.OpenCardOperation(m_kRun, kAssets);
                // a troop slot opens, then the troop screen is shown again, as the formation
                // screen's troop button does
                PushTroopLimit(nTroops, nTroops + 1);
                GameObject kShown = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUDUI);
                Assert.NotNull(kShown);
                Assert.Equal(nTroops + 1, kShown.GetComponent<UIBudui>().m_kGrid.transform.childCount);
            }
            finally
            {
                TrainingTests.CloseCardOperation();
                PushTroopLimit(nTroops + 1, nTroops);
                SYSInfoSystem.Instance().m_kImmediateNoticeList.Clear();
                SYSInfoSystem.Instance().m_kDelaryNoticeList.Clear();
            }
        }
    }

    [Fact]
    public void ChangingThePlanAsksTheServerAndTheNewPlansTroopsAreTheOnesInUse()
    {
        m_kRun.Login();
        PushCards();
        int nChanges = 0;
        MessageHandler kOnChange = delegate() { nChanges++; };
        MessageHelper.AddListener(MessageName.MN_ChangeTroopPlan, kOnChange);
        try
        {
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_PLAN_TROOPS);
            SYSBuduiSystem.Instance().OnReqChangePlan(1);

            Assert.True(m_kRun.RunUntil(() => SYSBuduiSystem.Instance().GetUsingPlan() == 1 && Troops().troops[0].commandercardguid == 4));
            m_kRun.Frames(2);
            List<GameEvent> kSent = m_kRun.Received<GameEvent>(ProtocolType.CS_PLAN_TROOPS);
            Assert.Equal(nSent + 1, kSent.Count);
            Assert.Equal(new List<int> { 1 }, kSent[kSent.Count - 1].intparam);
            Assert.Equal(1, nChanges);
            Assert.NotNull(SYSBuduiSystem.Instance().GetPlanTroop(1, 0));
            // the main screen queries the plan in use
            SYSBuduiSystem.m_nQueryPlan = SYSBuduiSystem.Instance().GetUsingPlan();
            Assert.Equal(ECardUsingState.CUS_Commander, SYSCardSystem.Instance().CardUsingState(4));
            // Zhao Yun leads no troop of this plan; he is still the card the player shows
            Assert.Equal(ECardUsingState.CUS_ShowCard, SYSCardSystem.Instance().CardUsingState(1));
            Assert.Equal(ECardUsingState.CUS_Free, SYSCardSystem.Instance().CardUsingState(6));
            Assert.True(SYSBuduiSystem.IsWarrior(4));
            Assert.False(SYSBuduiSystem.IsWarrior(1));
        }
        finally
        {
            MessageHelper.RemoveListener(MessageName.MN_ChangeTroopPlan, kOnChange);
            // as the start left it: no plan received, none queried
            SYSBuduiSystem.m_nQueryPlan = -1;
            typeof(SYSBuduiSystem).GetField("m_nUsingPlan", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(SYSBuduiSystem.Instance(), -1);
            SYSBuduiSystem.Instance().GetPlanTroops().Clear();
            RestoreStart();
        }
    }

    [Fact]
    public void FormationPlacesTheSoldiersAroundTheCommanderTurnedToHisDirection()
    {
        // cavalry: a soldier 1 right and 2 behind, another 1 left and 2 behind
        Formation kFormation = new Formation(Formation.eFormationType.FT_QI, new Vector3(10f, 0f, 0f), Vector3.right, 3);
        Assert.Equal(new Vector3(10f, 0f, 0f), kFormation.GetPosG(0));
        // facing +x, right is -z and behind is -x
        AssertNear(new Vector3(8f, 0f, -1f), kFormation.GetPosG(1));
        AssertNear(new Vector3(8f, 0f, 1f), kFormation.GetPosG(2));

        kFormation.SetCammanderPosAndDir(Vector3.zero, Vector3.forward);
        AssertNear(new Vector3(1f, 0f, -2f), kFormation.GetPosG(1));
        // only the slots in use move: one of two is in use besides the commander
        Formation kArchers = new Formation(Formation.eFormationType.FT_GONG, new Vector3(5f, 0f, 5f), Vector3.forward, 2);
        AssertNear(new Vector3(5f, 0f, 4f), kArchers.GetPosG(1));
        AssertNear(new Vector3(0f, 0f, -2f), kArchers.GetPosG(2));
    }

    [Fact]
    public void TroopMarchesItsDistanceInItsTimeThenAttacksOnce()
    {
        m_kRun.Login();
        GameObject kTroop = new GameObject("Troop");
        GameObject kSoldier = new GameObject("Soldier");
        kSoldier.transform.parent = kTroop.transform;
        Animation kAnimation = kSoldier.AddComponent<Animation>();
        kAnimation.AddClip(new AnimationClip(), "run");
        kAnimation.AddClip(new AnimationClip(), "attack2");
        kAnimation["run"].wrapMode = WrapMode.Loop;
        kAnimation["attack2"].wrapMode = WrapMode.Loop;
        TroopController kController = kTroop.AddComponent<TroopController>();
        kController.m_moveDist = -3f;
        kController.m_moveTime = 0.5f;
        try
        {
            m_kRun.Frames(2);
            Assert.True(kAnimation.IsPlaying("run"));
            Assert.True(m_kRun.RunUntil(() => kAnimation.IsPlaying("attack2"), 5f));
            // at -6 units a second for 0.5 s, less the last frame's step at most
            Assert.InRange(kTroop.transform.position.z, -3.1f, -2.5f);
            float fZ = kTroop.transform.position.z;
            m_kRun.Frames(5);
            Assert.Equal(fZ, kTroop.transform.position.z);
        }
        finally
        {
            Object.Destroy(kTroop);
        }
    }

    static void AssertNear(Vector3 kExpected, Vector3 kActual)
    {
        Assert.True(Vector3.Distance(kExpected, kActual) < 0.001f, "expected " + kExpected + ", was " + kActual);
    }
}

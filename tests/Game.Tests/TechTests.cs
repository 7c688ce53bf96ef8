/*
 * Each test logs in on the shared run and changes the spearmen's tech, either through TechSystem's
 * upgrade and reset requests or by pushing soldier tech data as the server would. It then checks
 * the requests the run received, the levels, paths and bonuses TechSystem derives, and card 1's
 * wuli. Message counts are read before acting, so only this test's requests are counted. Tests
 * that push SC_SOLDIRES put the start data back in finally, so later tests on the same run see
 * card 1 at 94 again.
 */
using System.Collections.Generic;
using sanguoprotocol;
using Xunit;

/// <summary>
/// Soldier tech: each soldier kind's level and its four techs (CSVTechConfig, CSVSoldier,
/// CSVTech, CSVTechLevel), the upgrades and the reset TechSystem asks for, and the share of the
/// cards' abilities the tech adds.
/// </summary>
[Collection("Game")]
public class TechTests
{
    /// <summary>
    /// The run shared by the "Game" collection; its state carries from one test to the next.
    /// </summary>
    GameRun m_kRun;

    public TechTests(GameRun kRun)
    {
        m_kRun = kRun;
        PanelAssets.GiveWaitOverlay();
    }

    /// <summary>
    /// Reads the card's wuli with the tech bonus applied, so a tech change shows up here. For
    /// example, card 1 is 94 at the start and 96 after one wuli tech level.
    /// </summary>
    static int Wuli(int nGuid)
    {
        int nAbility;
        SYSCardSystem.Instance().GetCardAbility(nGuid, null, ECardAbility.CA_Wuli, out nAbility);
        return nAbility;
    }

    /// <summary>
    /// The soldier tech data with the spearmen at this level and tech levels; the other kinds as
    /// at the start.
    /// </summary>
    static SCDataSoldiresTech Spearmen(int nLevel, int[] arrTechLevels)
    {
        SCDataSoldiresTech kTech = new SCDataSoldiresTech();
        // One entry per soldier kind, in enum order up to MT_Count; only index 0, the spearmen,
        // takes the given level and tech levels.
        for (int i = 0; i < (int)EMiliType.MT_Count; i++)
        {
            SCDataSoldiresTech.OneSoldire kSoldier = new SCDataSoldiresTech.OneSoldire();
            kSoldier.level = (i == 0) ? nLevel : 1;
            // The array is copied into a new list, so the caller's array is not held by the data.
            kSoldier.itemsLevel = (i == 0) ? new List<int>(arrTechLevels) : new List<int> { 0, 0, 0, 0 };
            kTech.soldires.Add(kSoldier);
        }
        return kTech;
    }

    [Fact]
    public void TechUpgradeAsksForTheSlotAndTheLearnedLevelRaisesTheSpearmensAbilities()
    {
        m_kRun.Login();
        Assert.True(TechSystem.IsTechEmpty());
        Assert.Null(TechSystem.GetCurrentTechLevelItem(EMiliType.MT_QiangBing, 0));
        Assert.Equal(94, Wuli(1));
        // Counts and the dirty flag are taken before the request, because earlier tests on the
        // same run may already have sent upgrades.
        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_SOLDIRETECH_UPGRADE);
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Tech);

        TechSystem.TechUpgrade(EMiliType.MT_QiangBing, 0);

        // The tech dirty flag changes once the server's answer has been applied; the checks below
        // need that answer in place.
        Assert.True(m_kRun.RunUntil(() => PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Tech) != nFlag));
        List<CSSoldireTechUpgrade> kSent = m_kRun.Received<CSSoldireTechUpgrade>(ProtocolType.CS_SOLDIRETECH_UPGRADE);
        Assert.Equal(nSent + 1, kSent.Count);
        Assert.Equal((int)EMiliType.MT_QiangBing, kSent[kSent.Count - 1].militype);
        // Index 0 is the tech slot; a soldier upgrade sends -1 here instead.
        Assert.Equal(0, kSent[kSent.Count - 1].itemindex);
        Assert.False(TechSystem.IsTechEmpty());
        // tech level 1 costs one tech star, the next 2
        Assert.Equal(1, TechSystem.GetCurrentTechLevelItem(EMiliType.MT_QiangBing, 0).nStar);
        Assert.Equal(2, TechSystem.GetNextTechLevelItem(EMiliType.MT_QiangBing, 0).nStar);
        // the soldiers' 5% and the tech's 2%: (int)(90 * 0.07) = 6
        Assert.Equal(96, Wuli(1));
        // the archers (card 2) are not touched
        Assert.Equal(99, Wuli(2));

        // Puts the start's soldier data back, which takes the learned level away again.
        PlayerStart.Restore(m_kRun, ProtocolType.SC_SOLDIRES);
        Assert.Equal(94, Wuli(1));
    }

    [Fact]
    public void BonusCountsEveryTechOfTheLevelsBelowAndOnlyTheLearnedOnesOfTheCurrentLevel()
    {
        m_kRun.Login();
        // Spearmen at soldier level 3, with their four techs at levels 2, 1, 0 and 4.
        PlayerStart.Push(m_kRun, ProtocolType.SC_SOLDIRES, Spearmen(3, new int[] { 2, 1, 0, 4 }));
        try
        {
            // One path entry for each soldier level reached.
            Assert.Equal(3, TechSystem.GetPlayerSoldierUpgradePath(EMiliType.MT_QiangBing).Count);
            // levels 1 and 2 whole (2 x 4 techs x 4 levels), and 2 + 1 + 0 + 4 of level 3
            Assert.Equal(39, TechSystem.GetPlayerTechUpgradePath(EMiliType.MT_QiangBing).Count);
            // The 39 splits into the 32 tech levels below soldier level 3 and the 7 learned within
            // it.
            Assert.Equal(32, TechSystem.GetPlayerBeforeTechPath(EMiliType.MT_QiangBing).Count);
            Assert.Equal(7, TechSystem.GetPlayerCurrentTechPath(EMiliType.MT_QiangBing).Count);
            // wuli: three soldier levels of 5% and ten wuli tech levels of 2%
            Assert.Equal(0.35f, TechSystem.GetAbilityBonus(EMiliType.MT_QiangBing, ECardAbility.CA_Wuli), 4);
            // Zhili and bingli also get the 0.15 from the three soldier levels, plus their own
            // tech levels.
            Assert.Equal(0.33f, TechSystem.GetAbilityBonus(EMiliType.MT_QiangBing, ECardAbility.CA_Zhili), 4);
            Assert.Equal(0.31f, TechSystem.GetAbilityBonus(EMiliType.MT_QiangBing, ECardAbility.CA_Bingli), 4);
            // Zhanli gets no tech bonus.
            Assert.Equal(0f, TechSystem.GetAbilityBonus(EMiliType.MT_QiangBing, ECardAbility.CA_Zhanli));
            // The archers stay at soldier level 1 with no techs, so they keep just one soldier
            // level's 5%.
            Assert.Equal(0.05f, TechSystem.GetAbilityBonus(EMiliType.MT_GongBing, ECardAbility.CA_Wuli), 4);
            // 90 + (int)(90 * 0.35)
            Assert.Equal(121, Wuli(1));
            // 0.99 of the whole tree's 1.95
            Assert.Equal(0.99f / 1.95f, TechSystem.GetTechCompletePercent(EMiliType.MT_QiangBing), 4);

            Assert.Equal("Spear 4", TechSystem.GetNextSoldierItem(EMiliType.MT_QiangBing).strName);
            Assert.Equal(30, TechSystem.GetNextSoldierItem(EMiliType.MT_QiangBing).nNeedStar);
            // Tech 3 is at level 4 already, so it has no next level.
            Assert.Null(TechSystem.GetNextTechLevelItem(EMiliType.MT_QiangBing, 3));
            // There is no sixth soldier level and no tech index 4; techs are numbered 0 to 3.
            Assert.Null(TechSystem.GetSoldierItem(EMiliType.MT_QiangBing, 6));
            Assert.Null(TechSystem.GetTechItem(EMiliType.MT_QiangBing, 3, 4));
            Assert.Equal("Blades", TechSystem.GetTechItem(EMiliType.MT_QiangBing, 3, 0).strTechName);

            // At the top soldier level, with none of that level's techs learned.
            PlayerStart.Push(m_kRun, ProtocolType.SC_SOLDIRES, Spearmen(5, new int[] { 0, 0, 0, 0 }));
            // no soldier level above the fifth
            Assert.Null(TechSystem.GetNextSoldierItem(EMiliType.MT_QiangBing));
            // 0.24 of the tree's 1.95 is still unlearned.
            Assert.Equal(1.0f - 0.24f / 1.95f, TechSystem.GetTechCompletePercent(EMiliType.MT_QiangBing), 4);
        }
        finally
        {
            // In finally, so a failed check does not leave level 3 spearmen for the next test.
            PlayerStart.Restore(m_kRun, ProtocolType.SC_SOLDIRES);
        }
    }

    [Fact]
    public void SoldierUpgradeAndBothResetsAskTheServerWhichSendsTheTechBack()
    {
        m_kRun.Login();
        try
        {
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_SOLDIRETECH_UPGRADE);
            // A soldier upgrade goes out as the same upgrade request as a tech upgrade, with the
            // cavalry's kind and no tech slot.
            TechSystem.SoldierUpgrade(EMiliType.MT_QiBing);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_SOLDIRETECH_UPGRADE) == nSent + 1));
            List<CSSoldireTechUpgrade> kSent = m_kRun.Received<CSSoldireTechUpgrade>(ProtocolType.CS_SOLDIRETECH_UPGRADE);
            Assert.Equal((int)EMiliType.MT_QiBing, kSent[kSent.Count - 1].militype);
            Assert.Equal(-1, kSent[kSent.Count - 1].itemindex);

            nSent = m_kRun.ReceivedCount(ProtocolType.CS_TECH_CLEAN);
            TechSystem.CleanTechPowerMoney();
            TechSystem.CleanTechPowerCardSoul();
            // The two resets are sent in call order, so the last two clean requests are money and
            // then card soul.
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_TECH_CLEAN) == nSent + 2));
            List<CSTechClean> kCleans = m_kRun.Received<CSTechClean>(ProtocolType.CS_TECH_CLEAN);
            Assert.Equal((int)TECH_CLEAN_TYPE.TCT_MONEY, kCleans[kCleans.Count - 2].nType);
            Assert.Equal((int)TECH_CLEAN_TYPE.TCT_CARDGHOST, kCleans[kCleans.Count - 1].nType);
            // the reset's answer: nothing learned anywhere
            Assert.True(m_kRun.RunUntil(() => TechSystem.IsTechEmpty()));
            // With the techs cleared, card 1 is back at its start wuli.
            Assert.Equal(94, Wuli(1));
        }
        finally
        {
            PlayerStart.Restore(m_kRun, ProtocolType.SC_SOLDIRES);
        }
    }
}

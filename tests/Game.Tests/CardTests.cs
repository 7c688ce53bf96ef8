using System.Collections.Generic;
using sanguoprotocol;
using Xunit;

/// <summary>
/// Job 6, the cards: the list the server sends, the filters and sorting of the card screens, the
/// abilities worked out from the tables, and upgrade, advance, stones, decompose, smriti and lock
/// as SYSCardSystem sends them and takes in the server's answers.
/// </summary>
[Collection("Game")]
public class CardTests
{
    GameRun m_kRun;

    public CardTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    static SYSCardSystem Cards
    {
        get { return SYSCardSystem.Instance(); }
    }

    static int Ability(int nGuid, ECardAbility eAbility)
    {
        int nAbility;
        Cards.GetCardAbility(nGuid, null, eAbility, out nAbility);
        return nAbility;
    }

    [Fact]
    public void UpgradeSendsTheCardAndLevelsAndTakesTheLevelTheServerGives()
    {
        PlayerStart.Enter(m_kRun);
        Assert.Equal(94, Ability(1, ECardAbility.CA_Wuli));
        int nAnswers = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_UpgradeSuccess);

        Cards.UpgradeCard(1, 4);

        Assert.True(m_kRun.RunUntil(() => Cards.FindOneCard(1).GetLevel() == 5
            && PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_UpgradeSuccess) == nAnswers + 1));
        List<CSCardUpgrade> kSent = m_kRun.Received<CSCardUpgrade>(ProtocolType.CS_CARD_UPGRADE);
        Assert.Equal(1, kSent[kSent.Count - 1].cardguid);
        Assert.Equal(4, kSent[kSent.Count - 1].levelnum);
        // 90 plus 4 levels of 3 (style 1), plus the spearmen's 5%: (int)(102 * 0.05) = 5
        Assert.Equal(107, Ability(1, ECardAbility.CA_Wuli));

        PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        Assert.Equal(1, Cards.FindOneCard(1).GetLevel());
    }
}

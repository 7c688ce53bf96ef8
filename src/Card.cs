using System;
using System.Collections.Generic;

/// <summary>
/// One card (general) as the client holds it: what the server sends of it (table id, level,
/// advance level, stones, lock, awakening) and what follows from its CSVCard row. The abilities
/// with their bonuses are worked out by SYSCardSystem; a card made up for a preview (a fake card)
/// may carry its three abilities itself (SetWuli, SetZhili, SetBingli).
/// </summary>
public class Card
{
    private int m_nCsvId = 0;
    private int m_nLevel = 1;
    private int m_nAdvancedLevel = 0;
    private int[] m_arrStoneLevel = new int[(int)ECardStoneType.CST_Max];
    private int[] m_arrStoneStar = new int[(int)ECardStoneType.CST_Max];
    private bool m_bLock = false;

    private bool m_bJueXingActive = false;
    private int m_nJueXingExp = 0;
    private List<int> m_kJueXingMask = new List<int>();

    // set only on preview cards; -1 means "from the table"
    private int m_nWuli = -1;
    private int m_nZhili = -1;
    private int m_nBingli = -1;
    private int m_nMiliType = -1;

    public Card()
    {
    }

    public Card(int nCsvId, int nLevel)
        : this(nCsvId, nLevel, 0)
    {
    }

    public Card(int nCsvId, int nLevel, int nAdvancedLevel)
    {
        m_nCsvId = nCsvId;
        m_nLevel = nLevel;
        m_nAdvancedLevel = nAdvancedLevel;
    }

    public Card(int nCsvId, int nLevel, int nAdvancedLevel, int[] arrStoneLevel, int[] arrStoneStar, bool bLock)
        : this(nCsvId, nLevel, nAdvancedLevel)
    {
        CopyStones(arrStoneLevel, m_arrStoneLevel);
        CopyStones(arrStoneStar, m_arrStoneStar);
        m_bLock = bLock;
    }

    private static void CopyStones(int[] kFrom, int[] kTo)
    {
        if (kFrom == null)
        {
            return;
        }
        for (int i = 0; i < kFrom.Length && i < kTo.Length; ++i)
        {
            kTo[i] = kFrom[i];
        }
    }

    public Card Clone()
    {
        Card kCard = (Card)MemberwiseClone();
        kCard.m_arrStoneLevel = (int[])m_arrStoneLevel.Clone();
        kCard.m_arrStoneStar = (int[])m_arrStoneStar.Clone();
        kCard.m_kJueXingMask = new List<int>(m_kJueXingMask);
        return kCard;
    }

    private CSVCard.Item CsvItem()
    {
        return CSVCard.Instance().GetItem(m_nCsvId);
    }

    public int GetCsvId()
    {
        return m_nCsvId;
    }

    public void SetCsvId(int nCsvId)
    {
        m_nCsvId = nCsvId;
    }

    public int GetLevel()
    {
        return m_nLevel;
    }

    public void SetLevel(int nLevel)
    {
        m_nLevel = nLevel;
    }

    public int GetAdvancedLevel()
    {
        return m_nAdvancedLevel;
    }

    public void SetAdvancedLevel(int nAdvancedLevel)
    {
        m_nAdvancedLevel = nAdvancedLevel;
    }

    /// <summary>
    /// Level of the stone of kind nType (ECardStoneType); 0 for a kind the card has no slot of.
    /// </summary>
    public int GetStoneLevel(int nType)
    {
        if (nType < 0 || nType >= m_arrStoneLevel.Length)
        {
            return 0;
        }
        return m_arrStoneLevel[nType];
    }

    public void SetStoneLevel(int nType, int nLevel)
    {
        if (nType >= 0 && nType < m_arrStoneLevel.Length)
        {
            m_arrStoneLevel[nType] = nLevel;
        }
    }

    public int GetStoneStar(int nType)
    {
        if (nType < 0 || nType >= m_arrStoneStar.Length)
        {
            return 0;
        }
        return m_arrStoneStar[nType];
    }

    public void SetStoneStar(int nType, int nStar)
    {
        if (nType >= 0 && nType < m_arrStoneStar.Length)
        {
            m_arrStoneStar[nType] = nStar;
        }
    }

    public bool GetLock()
    {
        return m_bLock;
    }

    public void SetLock(bool bLock)
    {
        m_bLock = bLock;
    }

    /// <summary>
    /// Awakening as the server sends it: whether it is active, its experience, and the talent
    /// chosen at each talent tier (0 not chosen, 1 or 2 the choice).
    /// </summary>
    public void SetJuexingInfo(bool bActive, int nExp, List<int> kTalents)
    {
        m_bJueXingActive = bActive;
        m_nJueXingExp = nExp;
        m_kJueXingMask = (kTalents != null) ? new List<int>(kTalents) : new List<int>();
    }

    public bool GetJueXingActive()
    {
        return m_bJueXingActive;
    }

    public void SetJueXingActive(bool bActive)
    {
        m_bJueXingActive = bActive;
    }

    public int GetJueXingExp()
    {
        return m_nJueXingExp;
    }

    public void SetJueXingExp(int nExp)
    {
        m_nJueXingExp = nExp;
    }

    /// <summary>
    /// The highest awakening level whose experience the card has reached (CSVCardJuexingLevel);
    /// 0 while awakening is not active.
    /// </summary>
    public int GetJueXingLevel()
    {
        if (!m_bJueXingActive)
        {
            return 0;
        }
        int nLevel = 0;
        foreach (KeyValuePair<int, CSVCardJuexingLevel.Item> kv in CSVCardJuexingLevel.Instance().m_kItems)
        {
            if (m_nJueXingExp >= kv.Value.nNeedExp && kv.Value.id > nLevel)
            {
                nLevel = kv.Value.id;
            }
        }
        return nLevel;
    }

    public List<int> GetJueXingMask()
    {
        return m_kJueXingMask;
    }

    public string CsvName()
    {
        CSVCard.Item kItem = CsvItem();
        return (kItem != null) ? kItem.strName : string.Empty;
    }

    /// <summary>
    /// The advance level's prefix (CSVCardAdvanced), empty for a card not advanced.
    /// </summary>
    public string PrefixName()
    {
        if (m_nAdvancedLevel <= 0)
        {
            return string.Empty;
        }
        CSVCardAdvanced.Item kItem = CSVCardAdvanced.Instance().GetItem(m_nAdvancedLevel);
        return (kItem != null) ? kItem.strPrefix : string.Empty;
    }

    public string Name()
    {
        return PrefixName() + CsvName();
    }

    public string Desc()
    {
        CSVCard.Item kItem = CsvItem();
        return (kItem != null) ? kItem.strDesc : string.Empty;
    }

    public int Quality()
    {
        CSVCard.Item kItem = CsvItem();
        return (kItem != null) ? kItem.nQuality : 0;
    }

    public int Country()
    {
        CSVCard.Item kItem = CsvItem();
        return (kItem != null) ? kItem.nCountry : 0;
    }

    public int Style()
    {
        CSVCard.Item kItem = CsvItem();
        return (kItem != null) ? kItem.nStyle : 0;
    }

    /// <summary>
    /// The card's rarity kind (CSVCard nUncommon, EUncommonType: 0 normal, 4 follower-only, ...).
    /// </summary>
    public int Common()
    {
        CSVCard.Item kItem = CsvItem();
        return (kItem != null) ? kItem.nUncommon : 0;
    }

    /// <summary>
    /// The style as ECardStyle, or ECS_Special for a card listed in CSVCardSpecial.
    /// </summary>
    public int GetCardType()
    {
        if (CSVCardSpecial.Instance().GetItem(m_nCsvId) != null)
        {
            return (int)ECardStyle.ECS_Special;
        }
        return Style();
    }

    /// <summary>
    /// The card's soldier kind: the one its training set, or the table's.
    /// </summary>
    public EMiliType Militype()
    {
        if (m_nMiliType >= 0)
        {
            return (EMiliType)m_nMiliType;
        }
        CSVCard.Item kItem = CsvItem();
        return (kItem != null) ? (EMiliType)kItem.nMiliType : EMiliType.MT_QiangBing;
    }

    public void SetMiliType(int nMiliType)
    {
        m_nMiliType = nMiliType;
    }

    /// <summary>
    /// The group the card belongs to; a commander's cooperation bonus goes to followers of the
    /// groups it names.
    /// </summary>
    public int TroopID()
    {
        CSVCard.Item kItem = CsvItem();
        return (kItem != null) ? kItem.nTroopID : 0;
    }

    /// <summary>
    /// The commander's cooperations: for each group it names (arrCoopID), the bonus share
    /// (arrCoopBonus) and the cooperation's name (arrCoopName).
    /// </summary>
    public List<CoopInfo> GetCoopInfo()
    {
        List<CoopInfo> kList = new List<CoopInfo>();
        CSVCard.Item kItem = CsvItem();
        if (kItem == null || kItem.arrCoopID == null)
        {
            return kList;
        }
        for (int i = 0; i < kItem.arrCoopID.Length; ++i)
        {
            if (kItem.arrCoopID[i] <= 0)
            {
                continue;
            }
            CoopInfo kInfo = new CoopInfo();
            kInfo.nCoopID = kItem.arrCoopID[i];
            if (kItem.arrCoopBonus != null && i < kItem.arrCoopBonus.Length)
            {
                kInfo.fCoopBonus = kItem.arrCoopBonus[i];
            }
            if (kItem.arrCoopName != null && i < kItem.arrCoopName.Length)
            {
                kInfo.strCoopName = kItem.arrCoopName[i];
            }
            kList.Add(kInfo);
        }
        return kList;
    }

    /// <summary>
    /// The active skill of the card at its advance level: advance levels 0 to 3 use the normal,
    /// real, ghost and god skill of its row, as SYSBuduiSystem.SkillId picks them.
    /// </summary>
    public int SkillId()
    {
        CSVCard.Item kItem = CsvItem();
        if (kItem == null)
        {
            return 0;
        }
        switch (m_nAdvancedLevel)
        {
            case 1:
                return kItem.nRealSkill;
            case 2:
                return kItem.nGhostSkill;
            case 3:
                return kItem.nGodSkill;
        }
        return kItem.nNormalSkill;
    }

    /// <summary>
    /// The skill the card gives a friend's troop it helps.
    /// </summary>
    public int FriendSkillId()
    {
        CSVCard.Item kItem = CsvItem();
        return (kItem != null) ? kItem.nFriendSkill : 0;
    }

    /// <summary>
    /// Adds the card's passive skills (the table's three, those set) to kList.
    /// </summary>
    public void PassiveSkillIDS(List<int> kList)
    {
        CSVCard.Item kItem = CsvItem();
        if (kItem == null || kList == null)
        {
            return;
        }
        if (kItem.nPassiveSkill1 > 0)
        {
            kList.Add(kItem.nPassiveSkill1);
        }
        if (kItem.nPassiveSkill2 > 0)
        {
            kList.Add(kItem.nPassiveSkill2);
        }
        if (kItem.nPassiveSkill3 > 0)
        {
            kList.Add(kItem.nPassiveSkill3);
        }
    }

    /// <summary>
    /// The card's own ability before any bonus: its table value (or a preview card's own).
    /// </summary>
    public int AbilityBase(ECardAbility eAbility)
    {
        switch (eAbility)
        {
            case ECardAbility.CA_Wuli:
                return GetWuli();
            case ECardAbility.CA_Zhili:
                return GetZhili();
            case ECardAbility.CA_Bingli:
                return GetBingli();
        }
        return 0;
    }

    public int GetWuli()
    {
        if (m_nWuli >= 0)
        {
            return m_nWuli;
        }
        CSVCard.Item kItem = CsvItem();
        return (kItem != null) ? kItem.fForce : 0;
    }

    public void SetWuli(int nWuli)
    {
        m_nWuli = nWuli;
    }

    public int GetZhili()
    {
        if (m_nZhili >= 0)
        {
            return m_nZhili;
        }
        CSVCard.Item kItem = CsvItem();
        return (kItem != null) ? kItem.fIntelligence : 0;
    }

    public void SetZhili(int nZhili)
    {
        m_nZhili = nZhili;
    }

    public int GetBingli()
    {
        if (m_nBingli >= 0)
        {
            return m_nBingli;
        }
        CSVCard.Item kItem = CsvItem();
        return (kItem != null) ? kItem.fTroops : 0;
    }

    public void SetBingli(int nBingli)
    {
        m_nBingli = nBingli;
    }

    /// <summary>
    /// The morale a card brings as a troop's maid, as a share: 10, 20, 30 or 50 for qualities 1
    /// to 4, plus a third of its level, over 100 (quality 3 at level 31 gives 0.4033).
    /// </summary>
    public float BattleMoraleBonus()
    {
        float fQualityBonus = 0f;
        switch (Quality())
        {
            case (int)ECardQuality.CQ_White:
                fQualityBonus = 10f;
                break;
            case (int)ECardQuality.CQ_Black:
                fQualityBonus = 20f;
                break;
            case (int)ECardQuality.CQ_Silver:
                fQualityBonus = 30f;
                break;
            case (int)ECardQuality.CQ_Gold:
                fQualityBonus = 50f;
                break;
        }
        return (fQualityBonus + (float)m_nLevel / 3) / 100f;
    }
}

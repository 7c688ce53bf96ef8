using System.Collections.Generic;
using System.IO;
using sanguoprotocol;

/// <summary>
/// Card training: each card may train two advanced soldier types (its CSVTrainingWarriorInfo
/// row) and fit training books in its book slots. The server sends the training of every card
/// (TrainingCardInfo) and the books the player owns; this system keeps both, answers what the
/// screens and the card system read of them, and sends the player's training requests.
/// </summary>
public class SysTrainingWarrior : Singleton<SysTrainingWarrior>
{
    /// <summary>
    /// Reads the data messages (the game's own protobuf model).
    /// </summary>
    private static sanguoSerializer ms_kSerializer = new sanguoSerializer();
    private TrainingCardInfo m_kTrainingCardInfo = null;
    private SCTrainingBookInfo m_kBookInfo = null;
    private bool m_bInited = false;

    public void Init()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_TRANING_CARD_INFO, OnRecTrainingCardInfo);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_TRANING_BOOK_INFO, OnRecTrainingBookInfo);
    }

    private void OnRecTrainingCardInfo(int iMsgType, MemoryStream kStream)
    {
        TrainingCardInfo kInfo = ms_kSerializer.Deserialize(kStream, null, typeof(TrainingCardInfo)) as TrainingCardInfo;
        if (kInfo == null)
        {
            return;
        }
        m_kTrainingCardInfo = kInfo;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_TrainingCardUpdate);
    }

    private void OnRecTrainingBookInfo(int iMsgType, MemoryStream kStream)
    {
        SCTrainingBookInfo kInfo = ms_kSerializer.Deserialize(kStream, null, typeof(SCTrainingBookInfo)) as SCTrainingBookInfo;
        if (kInfo == null)
        {
            return;
        }
        m_kBookInfo = kInfo;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_TrainingCardUpdate);
    }

    public TrainingCardInfo GetTrainingCardInfo()
    {
        return m_kTrainingCardInfo;
    }

    /// <summary>
    /// The training of the card with this guid; null for a card never trained.
    /// </summary>
    public TrainingCardData GetTrainingCardData(int nGuid)
    {
        if (m_kTrainingCardInfo == null || m_kTrainingCardInfo.kTrainingCardData == null)
        {
            return null;
        }
        for (int i = 0; i < m_kTrainingCardInfo.kTrainingCardData.Count; ++i)
        {
            if (m_kTrainingCardInfo.kTrainingCardData[i].iGUID == nGuid)
            {
                return m_kTrainingCardInfo.kTrainingCardData[i];
            }
        }
        return null;
    }

    /// <summary>
    /// How many training books the player owns, of every kind.
    /// </summary>
    public int GetTrainingBookCount()
    {
        int nCount = 0;
        if (m_kBookInfo != null && m_kBookInfo.iBookCount != null)
        {
            for (int i = 0; i < m_kBookInfo.iBookCount.Count; ++i)
            {
                nCount += m_kBookInfo.iBookCount[i];
            }
        }
        return nCount;
    }

    /// <summary>
    /// What the books fitted on a card add to one ability (their CSVTrainingBookInfo values).
    /// </summary>
    public int GetCardTotalBookAttrInfo(TrainingCardData kCardData, ECardAbility eAbility)
    {
        int nTotal = 0;
        if (kCardData == null || kCardData.iBookID == null)
        {
            return nTotal;
        }
        for (int i = 0; i < kCardData.iBookID.Count; ++i)
        {
            if (kCardData.iBookID[i] <= 0)
            {
                continue;
            }
            CSVTrainingBookInfo.Item kBook = CSVTrainingBookInfo.Instance().GetItem(kCardData.iBookID[i]);
            if (kBook == null)
            {
                continue;
            }
            switch (eAbility)
            {
                case ECardAbility.CA_Wuli:
                    nTotal += kBook.nWuli;
                    break;
                case ECardAbility.CA_Zhili:
                    nTotal += kBook.nZhili;
                    break;
                case ECardAbility.CA_Bingli:
                    nTotal += kBook.nBing;
                    break;
            }
        }
        return nTotal;
    }

    /// <summary>
    /// The training bonus of a card to its three abilities.
    /// </summary>
    public CardAttr GetTrainingAttr(int nGuid)
    {
        CardAttr kAttr = new CardAttr();
        TrainingCardData kData = GetTrainingCardData(nGuid);
        if (kData == null)
        {
            return kAttr;
        }
        kAttr.iWuli = GetCardTotalBookAttrInfo(kData, ECardAbility.CA_Wuli);
        kAttr.iZhili = GetCardTotalBookAttrInfo(kData, ECardAbility.CA_Zhili);
        kAttr.iBingli = GetCardTotalBookAttrInfo(kData, ECardAbility.CA_Bingli);
        return kAttr;
    }

    /// <summary>
    /// The two advanced soldier types a card can train (CSVSoldireTech nType), from its
    /// CSVTrainingWarriorInfo row.
    /// </summary>
    public List<int> GetWarriorTypeList(int nCsvId)
    {
        List<int> kList = new List<int>();
        CSVTrainingWarriorInfo.Item kItem = CSVTrainingWarriorInfo.Instance().GetItem(nCsvId);
        if (kItem == null)
        {
            return kList;
        }
        if (kItem.nWarriorType1 > 0)
        {
            kList.Add(kItem.nWarriorType1);
        }
        if (kItem.nWarriorType2 > 0)
        {
            kList.Add(kItem.nWarriorType2);
        }
        return kList;
    }

    /// <summary>
    /// The level a card has reached in its training type nIndex (1 or 2); 0 when not trained.
    /// </summary>
    public int GetCardWarriorAdvLevel(int nGuid, int nIndex)
    {
        TrainingCardData kData = GetTrainingCardData(nGuid);
        if (kData == null || kData.iWarriorLevel == null || nIndex < 1 || nIndex > kData.iWarriorLevel.Count)
        {
            return 0;
        }
        return kData.iWarriorLevel[nIndex - 1];
    }

    /// <summary>
    /// The soldier type the card fights as: its training type in use, or its own (CSVCard).
    /// </summary>
    public int GetCardTrainingAdvTechType(int nGuid)
    {
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        TrainingCardData kData = GetTrainingCardData(nGuid);
        if (kCard != null && kData != null && kData.iIndex > 0)
        {
            List<int> kTypes = GetWarriorTypeList(kCard.GetCsvId());
            if (kData.iIndex <= kTypes.Count && GetCardWarriorAdvLevel(nGuid, kData.iIndex) > 0)
            {
                return kTypes[kData.iIndex - 1];
            }
        }
        if (kCard != null)
        {
            CSVCard.Item kCsv = CSVCard.Instance().GetItem(kCard.GetCsvId());
            if (kCsv != null)
            {
                return kCsv.nMiliType;
            }
        }
        return 0;
    }

    /// <summary>
    /// The CSVSoldireTech row the card's soldiers use: its training type at the level reached,
    /// or the plain row of its own soldier type. 0 when there is none.
    /// </summary>
    public int GetCurTrainingAdvTechId(int nGuid)
    {
        int nType = GetCardTrainingAdvTechType(nGuid);
        TrainingCardData kData = GetTrainingCardData(nGuid);
        if (kData != null && kData.iIndex > 0)
        {
            CSVSoldireTech.Item kAdv = GetTrainingTechCSVItem(nType, GetCardWarriorAdvLevel(nGuid, kData.iIndex));
            if (kAdv != null)
            {
                return kAdv.id;
            }
        }
        foreach (CSVSoldireTech.Item kItem in CSVSoldireTech.Instance().m_kItems.Values)
        {
            if (kItem.bIsAdvType == 0 && kItem.nType == nType)
            {
                return kItem.id;
            }
        }
        return 0;
    }

    public CSVSoldireTech.Item GetTrainingTechCSVItem(int nType, int nLevel)
    {
        foreach (CSVSoldireTech.Item kItem in CSVSoldireTech.Instance().m_kItems.Values)
        {
            if (kItem.nType == nType && kItem.nLevel == nLevel)
            {
                return kItem;
            }
        }
        return null;
    }

    /// <summary>
    /// Every level of a soldier type, lowest first.
    /// </summary>
    public List<CSVSoldireTech.Item> GetAllCSVItemByType(int nType)
    {
        List<CSVSoldireTech.Item> kList = new List<CSVSoldireTech.Item>();
        foreach (CSVSoldireTech.Item kItem in CSVSoldireTech.Instance().m_kItems.Values)
        {
            if (kItem.nType == nType)
            {
                kList.Add(kItem);
            }
        }
        kList.Sort(delegate(CSVSoldireTech.Item kA, CSVSoldireTech.Item kB) { return kA.nLevel.CompareTo(kB.nLevel); });
        return kList;
    }

    /// <summary>
    /// The tactics (zhanfa ids) a soldier row allows, from its '|' separated strZhanFa.
    /// </summary>
    public List<int> GetSoldierZhanfa(int nSoldierId)
    {
        List<int> kList = new List<int>();
        CSVSoldireTech.Item kItem = CSVSoldireTech.Instance().GetItem(nSoldierId);
        if (kItem == null || string.IsNullOrEmpty(kItem.strZhanFa))
        {
            return kList;
        }
        string[] arrIds = kItem.strZhanFa.Split('|');
        for (int i = 0; i < arrIds.Length; ++i)
        {
            int nId;
            if (int.TryParse(arrIds[i], out nId))
            {
                kList.Add(nId);
            }
        }
        return kList;
    }

    /// <summary>
    /// Asks to fight with the card's training type nType.
    /// </summary>
    public void OnReqUseTrainingWarriors(int nGuid, int nType)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.intparam = new List<int>();
        kEvent.intparam.Add(nGuid);
        kEvent.intparam.Add(nType);
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_TRANING_TECH_USE);
    }

    /// <summary>
    /// Asks to fit a training book in the card's book slot nIndex.
    /// </summary>
    public void OnReqUseTrainingBook(int nGuid, int nIndex, CSVTrainingBookInfo.Item kBook)
    {
        if (kBook == null)
        {
            return;
        }
        GameEvent kEvent = new GameEvent();
        kEvent.intparam = new List<int>();
        kEvent.intparam.Add(nGuid);
        kEvent.intparam.Add(nIndex);
        kEvent.intparam.Add(kBook.id);
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_TRANING_BOOK_USE);
    }

    /// <summary>
    /// Asks to take the book out of the card's book slot nIndex.
    /// </summary>
    public void OnReqUnUseTrainingBook(int nGuid, int nIndex)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.intparam = new List<int>();
        kEvent.intparam.Add(nGuid);
        kEvent.intparam.Add(nIndex);
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_TRANING_BOOK_UNUSE);
    }
}

using System.IO;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// Adventures (奇遇): the server sends the result of one adventure (SC_ADVENTURE_RESULT), which is
/// kept and played on the adventure screen; the texts and rewards of each step come from the
/// adventure tables. Steps are numbered from 1: step n of an adventure is entry n-1 of its
/// result list and of its tables' per-step columns.
/// </summary>
public class SYSAdventureSystem : Singleton<SYSAdventureSystem>
{
    /// <summary>
    /// What the server decided for one step of a big adventure (the values of
    /// SCAdventureResult.nAdventureResultList).
    /// </summary>
    public enum ESelectState
    {
        ESS_No = 1,             // 未提名
        ESS_General = 2,        // 提名未获奖
        ESS_Superior = 3,       // 获奖
    }

    private sanguoprotocol.SCAdventureResult m_kLastResult = null;

    public SYSAdventureSystem()
    {
    }

    public void Init()
    {
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_ADVENTURE_RESULT, OnAdventureResult);
    }

    /// <summary>
    /// Keeps the result, tells the listeners, and plays it on the adventure screen.
    /// </summary>
    private void OnAdventureResult(int iMsgType, MemoryStream kStream)
    {
        sanguoprotocol.SCAdventureResult kResult = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(sanguoprotocol.SCAdventureResult)) as sanguoprotocol.SCAdventureResult;
        if (null == kResult)
        {
            return;
        }
        if (null == CSVAdventure.Instance().GetItem(kResult.nAdventureID))
        {
            Debug.LogError("SYSAdventureSystem: unknown adventure " + kResult.nAdventureID);
            return;
        }

        m_kLastResult = kResult;
        MessageDispatcher.Instance().FireFinishedAdventure(kResult);

        GameObject kUiObj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_ADVENTURE, false);
        if (null == kUiObj)
        {
            return;
        }
        UIAdventure kAdventure = kUiObj.GetComponent<UIAdventure>();
        if (null != kAdventure)
        {
            kAdventure.RunAdventure(kResult);
        }
    }

    /// <summary>
    /// The last adventure result the server sent; null before the first.
    /// </summary>
    public sanguoprotocol.SCAdventureResult GetLastResult()
    {
        return m_kLastResult;
    }

    private static string _GetText(string[] arrText, int nIndex)
    {
        if (null == arrText || nIndex < 1 || nIndex > arrText.Length || null == arrText[nIndex - 1])
        {
            return string.Empty;
        }
        return arrText[nIndex - 1];
    }

    private static CSVAdventureBig.Item _GetBigItem(int nAdventureID)
    {
        CSVAdventure.Item kItem = CSVAdventure.Instance().GetItem(nAdventureID);
        if (null == kItem)
        {
            return null;
        }
        return CSVAdventureBig.Instance().GetItem(kItem.nSizeID);
    }

    /// <summary>
    /// The message of step nIndex of a big adventure; empty when there is none.
    /// </summary>
    public static string GetMsgText(int nAdventureID, int nIndex)
    {
        CSVAdventureBig.Item kBig = _GetBigItem(nAdventureID);
        if (null == kBig)
        {
            return string.Empty;
        }
        return _GetText(kBig.arrMsgText, nIndex);
    }

    /// <summary>
    /// The text announcing what step nIndex of a big adventure is about to give.
    /// </summary>
    public static string GetRewardDesc(int nAdventureID, int nIndex)
    {
        CSVAdventureBig.Item kBig = _GetBigItem(nAdventureID);
        if (null == kBig)
        {
            return string.Empty;
        }
        return _GetText(kBig.arrRewardDesc, nIndex);
    }

    /// <summary>
    /// The reward of step nIndex as type, sub-type and count; false when the adventure or the step
    /// has none.
    /// </summary>
    public static bool GetReward(int nAdventureID, int nIndex, out int nType, out int nParam, out int nCount)
    {
        nType = 0;
        nParam = -1;
        nCount = 0;
        CSVAdventure.Item kItem = CSVAdventure.Instance().GetItem(nAdventureID);
        if (null == kItem || null == kItem.arrRewardType || nIndex < 1 || nIndex > kItem.arrRewardType.Length)
        {
            return false;
        }
        nType = kItem.arrRewardType[nIndex - 1];
        if (null != kItem.arrRewardParam && nIndex <= kItem.arrRewardParam.Length)
        {
            nParam = kItem.arrRewardParam[nIndex - 1];
        }
        if (null != kItem.arrRewardValue && nIndex <= kItem.arrRewardValue.Length)
        {
            nCount = kItem.arrRewardValue[nIndex - 1];
        }
        return nType != (int)ERewardType.RT_None;
    }

    /// <summary>
    /// The name of the reward of step nIndex (a card's, an item's or a resource's name).
    /// </summary>
    public static string GetRewardName(int nAdventureID, int nIndex)
    {
        int nType, nParam, nCount;
        if (!GetReward(nAdventureID, nIndex, out nType, out nParam, out nCount))
        {
            return string.Empty;
        }
        return SYSInfoSystem.Instance().GetResourceName((ERewardType)nType, nParam);
    }

    /// <summary>
    /// The reward of step nIndex as the player sees it: its name and count, after the reward-detail
    /// heading when bDetail is set.
    /// </summary>
    public static string GetShowRewardDesc(int nAdventureID, int nIndex, bool bDetail)
    {
        int nType, nParam, nCount;
        if (!GetReward(nAdventureID, nIndex, out nType, out nParam, out nCount))
        {
            return string.Empty;
        }
        string strDesc = SYSInfoSystem.Instance().GetResourceName((ERewardType)nType, nParam) + " x" + nCount;
        if (bDetail)
        {
            strDesc = ConstString.Adventure_RewardDetail + strDesc;
        }
        return strDesc;
    }
}

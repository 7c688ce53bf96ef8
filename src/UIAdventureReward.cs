/*
 * Steps through an adventure's result list, showing one reward description at a time. Run first
 * checks the adventure's size: any size other than 1 leaves at once through Exit, which hides the
 * panel and tells the root UIAdventure. Otherwise Run stores the result and looks for the first
 * entry equal to 3. Each button click moves on to the next such entry, and when none is left the
 * panel exits.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using sanguoprotocol;

public class UIAdventureReward : MonoBehaviour
{
    enum FindRewardType
    {
        FRT_FIRST,
        FRT_NEXT,
    }

    public UIAdventure m_kRoot;

    public GameObject m_kBtn = null;
    public UILabel m_kRewardText;

    private sanguoprotocol.SCAdventureResult m_kSCAdventureResult = null;
    /// <summary>
    /// Index in nAdventureResultList of the reward being shown.
    /// </summary>
    private int m_nCurIndex = 0;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_kBtn).onClick += OnClick;
    }

    public void Run(sanguoprotocol.SCAdventureResult kSCAdventureResult)
    {
        //处理宝箱
        if (CSVAdventure.Instance().GetItem(kSCAdventureResult.nAdventureID).nSize != 1)
        {
            List<string> kHeadPic = new List<string>();
            for (int i = 0; i < kSCAdventureResult.nAdventureResultList.Count; ++i)
            {
                if (kSCAdventureResult.nAdventureResultList[i] == 3)
                {
                    kHeadPic.Add(SYSAdventureSystem.GetShowRewardDesc(kSCAdventureResult.nAdventureID, i, false));
                }
            }
            Exit();
            return;
        }

        m_kSCAdventureResult = kSCAdventureResult;

        m_nCurIndex = 0;
        // If no entry equals 3, the panel is never shown and control goes back to the root.
        if (FindPlayerReward(FindRewardType.FRT_FIRST))
        {
            UpdateRewardDesc();
            gameObject.SetActive(true);
        }
        else
        {
            Exit();
        }
    }

    bool FindPlayerReward(FindRewardType frt)
    {
        int nStartIndex = 0;
        if (FindRewardType.FRT_FIRST == frt)
        {
            nStartIndex = 0;
        }
        else if (FindRewardType.FRT_NEXT == frt)
        {
            // The search starts after the current index so the same entry isn't found again;
            // m_nCurIndex changes only when a match is found.
            nStartIndex = m_nCurIndex + 1;
        }

        bool bFind = false;
        for (int i = nStartIndex; i < m_kSCAdventureResult.nAdventureResultList.Count; ++i)
        {
            if (m_kSCAdventureResult.nAdventureResultList[i] == 3)
            {
                m_nCurIndex = i;
                bFind = true;
                break;
            }
        }
        return bFind;
    }

    void UpdateRewardDesc()
    {
        // The description is asked for by list index plus one, so a match at index 0 asks for
        // reward 1.
        m_kRewardText.text = SYSAdventureSystem.GetShowRewardDesc(m_kSCAdventureResult.nAdventureID, m_nCurIndex + 1, false);
    }

    void Exit()
    {
        gameObject.SetActive(false);
        m_kRoot.RewardReturned();
    }

    void OnClick(GameObject kGo)
    {
        if (!FindPlayerReward(FindRewardType.FRT_NEXT))
        {
            Exit();
            return;
        }
        UpdateRewardDesc();
    }

    void OnReturn()
    {
        Exit();
    }
}

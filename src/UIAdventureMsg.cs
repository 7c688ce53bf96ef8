/*
 * Message panel used twice per adventure: first with the adventure's title and text, then with a
 * summary of what a big adventure gave the player. It records which pass it is in so that Exit can
 * report it to the root, which decides the next step.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIAdventureMsg : MonoBehaviour
{
    sanguoprotocol.SCAdventureResult m_kSCAdventureResult;

    public UIAdventure m_kRoot;

    public enum AdventureMsgType
    {
        AMT_MESSAGE,
        AMT_PLAYER_REWARD,
    }

    AdventureMsgType m_eAMT;

    public GameObject m_kBtn;
    public UILabel m_kTitle;
    public UILabel m_kMsg;

    void Start()
    {
        UIEventListener.Get(m_kBtn).onClick += OnClick;
    }

    void Update()
    {

    }

    public void Run(sanguoprotocol.SCAdventureResult kSCAdventureResult, AdventureMsgType eAMT)
    {
        m_kSCAdventureResult = kSCAdventureResult;
        // Kept so that Exit can tell the root which pass just ended.
        m_eAMT = eAMT;

        if (eAMT == AdventureMsgType.AMT_MESSAGE) // 初始对话
        {
            RunOnMessage();
        }
        else if (eAMT == AdventureMsgType.AMT_PLAYER_REWARD) // 收获
        {
            RunOnReward();
        }
    }

    void RunOnMessage()
    {
        CSVAdventure.Item table = CSVAdventure.Instance().GetItem(m_kSCAdventureResult.nAdventureID);
        m_kTitle.text = table.strTitle;
        m_kMsg.text = table.strText;
        this.gameObject.SetActive(true);
    }

    void RunOnReward()
    {
        CSVAdventure.Item table = CSVAdventure.Instance().GetItem(m_kSCAdventureResult.nAdventureID);
        // Adventures that are not big get no summary; Exit runs at once, sending the root straight
        // to its close branch.
        if (table.nSize != (int)AdventureSize.ADVENTURE_BIG_SIZE)
        {
            Exit();
            return;
        }

        int nSuperiorCount = 0;
        int nGeneralCount = 0;
        foreach (int nID in m_kSCAdventureResult.nAdventureResultList)
        {
            if (nID == (int)SYSAdventureSystem.ESelectState.ESS_Superior)
            {
                nSuperiorCount ++;
            }
            else if (nID == (int)SYSAdventureSystem.ESelectState.ESS_General)
            {
                nGeneralCount ++;
            }
        }

        // With no Superior or General entries a pity message shows, and the title is left as the
        // previous pass set it.
        if (nSuperiorCount == 0 && nGeneralCount == 0)
        {
            m_kMsg.text = ConstString.WhatAPity;
            this.gameObject.SetActive(true);
            return;
        }
        
        m_kTitle.text = CSVAdventure.Instance().GetItem(m_kSCAdventureResult.nAdventureID).strTitle;
        // For the results Superior, General, Superior the counts are 2 and 1, so "2" plus
        // RewardCount and then "1" plus NominationCount are appended after this opening text.
        m_kMsg.text = string.Format(ConstString.MsgTextFormat, ConstString.MasterStrong, ConstString.GetInTotal);

        List<string> strList = new List<string>();
        
        if (nSuperiorCount != 0)
        {
            strList.Add(nSuperiorCount.ToString() + ConstString.RewardCount);
        }
        
        if (nGeneralCount != 0)
        {
            strList.Add(nGeneralCount.ToString() + ConstString.NominationCount);
        }


        // At least one count is nonzero at this point, so strList holds one or two entries.
        m_kMsg.text += strList[0];
        for (int i = 1; i < strList.Count; i++)
        {
            m_kMsg.text += strList[i];
        }

        this.gameObject.SetActive(true);
    }

    void OnClick(GameObject kGo)
    {
        Exit();
    }

    void Exit()
    {
        this.gameObject.SetActive(false);
        m_kRoot.ShowMsgReturned(m_eAMT);
    }

    void OnReturn()
    {
        Exit();
    }
}

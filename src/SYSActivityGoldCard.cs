/*
 * Gold-card activity client. JoinIn asks the server to show the activity, and OnAcivityEvent
 * dispatches on the event type at position 1: 0 opens the gold-card screen, 2 opens the formation
 * screen for a battle, 5 stores a card result, and 6 stores an index into CSVActivityGoldCardNew.
 * That index decides whether GetCardCsvID and GetCardDes read the four cards from the new table or
 * from the activity row. SelectCardDifficulty sends the chosen card and mode back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using sanguoprotocol;

/// <summary>
/// Holds one card's outcome from event 5: the card index and the original and current percent
/// values as received.
/// </summary>
public class GoldCardResult
{
    public int m_nCardIndex;
    public int m_nOriPercent;
    public int m_nCurPercent;
}

public class SYSActivityGoldCard : SYSAcivityBase
{
    private GoldCardResult m_kResult;
    public int m_iExInfoIndex = 0;   //为0走默认配置，否则走CSVActivityGoldCardNew表 

	public string m_strTime = string.Empty;
	/// <summary>
	/// Descriptions for cards 0 to 3, filled from strParam2 to strParam5 by InitEx and used when no
	/// new-table row applies.
	/// </summary>
	public string[] m_strDes = new string[4];

	public SYSActivityGoldCard()
	{
	}
    // 读表
    public override bool InitEx(CSVActivity.Item rItem)
    {
		m_strTime = rItem.strDefaultTimeDes;
		m_strDes [0] = rItem.strParam2;
		m_strDes [1] = rItem.strParam3;
		m_strDes [2] = rItem.strParam4;
		m_strDes [3] = rItem.strParam5;
        return true;
    }
    public override bool SetInfoEx(sanguoprotocol.ActivityInfoData rItem)
    {
        return true;
    }
    public override void OnAcivityEvent(GameEvent kGameEvent)
    {
        // Three values cover the event types that read position 2. The result event also reads
        // positions 3 and 4.
        if (kGameEvent.intparam.Count < 3)
        {
            Debug.LogError("Activity GoldCard GameEvent param not enough. server error");
            return;
        }
        int iEventType = kGameEvent.intparam[1];
        switch (iEventType)
        {
            case 0: // show ui
                {
                    GameObject goUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_ACTIVITY_GOLD_CARD, -1, -1);
                    UIActivityGoldCard cUIActivityGoldCard = goUI.GetComponent<UIActivityGoldCard>();
                    cUIActivityGoldCard.SetActivityID(m_iAcivityID);
                    break;
                }

            case 2: // enter battle 
                {
                    // The value at position 2 goes to the formation screen as its second argument,
                    // next to 3. Exit confirmation is then turned on for that screen.
                    GameObject goUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUZHEN, 3, kGameEvent.intparam[2]);
                    UIBuzhenMain main = goUI.GetComponent<UIBuzhenMain>();
                    main.SetExitConfirm(true);
                    break;
                }
            case 5: // the result you got
                {
                    GoldCardResult cResult = new GoldCardResult();
                    cResult.m_nCardIndex = kGameEvent.intparam[2];
                    cResult.m_nOriPercent = kGameEvent.intparam[3];
                    cResult.m_nCurPercent = kGameEvent.intparam[4];
                    m_kResult = cResult;
                    break;
                }

            case 6:
                {
                    // Once this is positive, card lookups use this row of CSVActivityGoldCardNew;
                    // zero sends them back to the activity row.
                    m_iExInfoIndex = kGameEvent.intparam[2];
                    break;
                }
         
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Null until a result event arrives, and null again after DeleteResult. Each new result event
    /// replaces the previous result.
    /// </summary>
    public GoldCardResult GetResult()
    {
        return m_kResult;
    }
    public void DeleteResult()
    {
        m_kResult = null;
    }
    /// <summary>
    /// Sends activity id, enter-battle request, card index and mode, in that order.
    /// </summary>
    public void SelectCardDifficulty(int nCardIndex, EActivityGoldCardBattleMode eMode)
    {
        // send cs
        GameEvent cGameEvent = new GameEvent();
        cGameEvent.intparam = new List<int>();
        cGameEvent.intparam.Add(m_iAcivityID);
        cGameEvent.intparam.Add((int)ACTIVITYEVENTTYPE.EVENT_TYPE_REQUEST_ENTER_BATTLE);
        cGameEvent.intparam.Add(nCardIndex);
        cGameEvent.intparam.Add((int)eMode);

        Game.Instance().GetNetMsgSender().Send(cGameEvent, ProtocolType.CS_ACTIVITY_EVENT);
    }
    /// <summary>
    /// Counts how many of the first four player values are at least 100 and compares that count
    /// with the activity row's nParam6. For example, values 100, 40, 120, 0 with nParam6 of 2 give
    /// a count of 2, so the result is true. Without player data the count is 0.
    /// </summary>
    public bool IsGotOneCard()
    {
        ActivityPlayerData tPlayerData = Singleton<SYSActivitySystem>.Instance().GetPlayerDataById(m_iAcivityID);
        int nCount = 0;
        if (tPlayerData != null)
        {
            for (int index = 0; index < 4; index++ )
            {
                if (tPlayerData.iParam[index] >= 100)
                {
                    nCount++;
                }
            }
        }

        CSVActivity.Item p = CSVActivity.Instance().GetItem(m_iAcivityID);
        if (nCount >= p.nParam6)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// With a positive extra index and an existing row, indexes 0 to 3 map to nCardID1 to nCardID4
    /// and any other index gives 0. If that row is missing, the activity row's nParam1 to nParam4
    /// are used instead.
    /// </summary>
    public int GetCardCsvID(int nIndex)
    {
        if (m_iExInfoIndex > 0)
        {//goldcardNew表
            CSVActivityGoldCardNew.Item p = CSVActivityGoldCardNew.Instance().GetItem(m_iExInfoIndex);
            if (p != null)
            {
                if (nIndex == 0)
                {
                    return p.nCardID1;
                }
                else if (nIndex == 1)
                {
                    return p.nCardID2;
                }
                else if (nIndex == 2)
                {
                    return p.nCardID3;
                }
                else if (nIndex == 3)
                {
                    return p.nCardID4;
                }
                return 0;
            }
        }

        CSVActivity.Item k = CSVActivity.Instance().GetItem(m_iAcivityID);
        if (nIndex == 0)
        {
            return k.nParam1;
        }
        else if (nIndex == 1)
        {
            return k.nParam2;
        }
        else if (nIndex == 2)
        {
            return k.nParam3;
        }
        else if (nIndex == 3)
        {
            return k.nParam4;
        }
        return 0;
    }

    /// <summary>
    /// Indexes outside 0 to 3 give an empty string. Otherwise the new-table description is
    /// preferred when its row exists, and the texts stored by InitEx are the fallback.
    /// </summary>
    public string GetCardDes(int nIndex)
    {
        if (nIndex < 0 || nIndex >= 4)
        {
            return string.Empty;
        }

        if (m_iExInfoIndex > 0)
        {
            CSVActivityGoldCardNew.Item k = CSVActivityGoldCardNew.Instance().GetItem(m_iExInfoIndex);
            if (k != null)
            {
                if (nIndex == 0)
                {
                    return k.nCardDes1;
                }
                else if (nIndex == 1)
                {
                    return k.nCardDes2;
                }
                else if (nIndex == 2)
                {
                    return k.nCardDes3;
                }
                else if (nIndex == 3)
                {
                    return k.nCardDes4;
                }
            }
        }

        return m_strDes[nIndex];
    }

    //特殊处理活动参加
	public override bool JoinIn()
	{
		// Only sends a show-UI request; the screen itself opens when an event of type 0 reaches
		// OnAcivityEvent.
		GameEvent cGameEvent = new GameEvent();
		cGameEvent.intparam = new List<int>();
		cGameEvent.intparam.Add(m_iAcivityID);
		cGameEvent.intparam.Add((int)ACTIVITYEVENTTYPE.EVENT_TYPE_REQUEST_SHOW_UI);
		Game.Instance().GetNetMsgSender().Send(cGameEvent, ProtocolType.CS_ACTIVITY_EVENT);	
		return true;
	}
}

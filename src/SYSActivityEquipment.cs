/*
 * Equipment-activity setup. InitEx copies the battle limit, ticket and resource lists, three level
 * ids and three combat-power values from the activity row. JoinIn opens the activity screen
 * locally without sending a request.
 */
using UnityEngine;
using System;
using sanguoprotocol;
using ProtoBuf;

public class SYSActivityEquipment : SYSAcivityBase
{
    public int m_iMaxBattleNum;
    private int m_iResNum;
    private int m_iTicketNum;

    public CInt3ParamList m_kResList = new CInt3ParamList();
    public CInt3ParamList m_kTicketList = new CInt3ParamList();
    public int m_iLevelID1;
    public int m_iLevelID2;
    public int m_iLevelID3;
    public int[] m_kZhanliList = new int[3];

    public SYSActivityEquipment()
    {

    }
    public override bool InitEx(CSVActivity.Item rItem)
    {
        m_iMaxBattleNum = rItem.nParam1;
        m_kTicketList.SetData(rItem.strParam1);
        m_kResList.SetData(rItem.strParam2);
        // The three values are parsed only when strParam4 has at least three '|' parts. Extra
        // parts are ignored, and a non-numeric part makes int.Parse throw.
        string[] _List = rItem.strParam4.Split('|');
        if( _List != null && _List.Length >= 3 )
        {
            m_kZhanliList[0] = int.Parse(_List[0]);
            m_kZhanliList[1] = int.Parse(_List[1]);
            m_kZhanliList[2] = int.Parse(_List[2]);
        }
        m_iLevelID1 = rItem.nParam2;
        m_iLevelID2 = rItem.nParam3;
        m_iLevelID3 = rItem.nParam4;
        return true;
    }


	public override void OnAcivityEvent(GameEvent kGameEvent)
	{
        // Null events are dropped silently; events with fewer than two values are dropped with an
        // error log.
        if (null == kGameEvent)
        {
            return;
        }

		if (kGameEvent.intparam.Count < 2) 
		{
			Debug.LogError ("Activity Equipment GameEvent param not enough. server error");
			return;
		}
		int eventType = kGameEvent.intparam [1];

	}

    //特殊处理活动参加
    public override bool JoinIn()
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Activity_Equipment, -1, -1);
        return true;
    }

}

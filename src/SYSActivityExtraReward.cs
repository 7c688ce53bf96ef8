/*
 * Extra-reward activity setup. InitEx records which of nParam2 to nParam8 are non-zero as enabled
 * types and keeps the reward type, reward amount and count from nParam9, nParam10 and nParam1. The
 * getters expose these values.
 */
using UnityEngine;
using System.Collections.Generic;


public class SYSActivityExtraReward:SYSAcivityBase
{
	private int m_nRewardType;
	private int m_nRewardNum;
	//乘倍数的次数
	private int m_nLotCount;
	//关卡、战场、探险
	private List<int> m_LotType = new List<int> ();

	public SYSActivityExtraReward()
	{
	}

	// 读表
	public override bool InitEx(CSVActivity.Item rItem )
	{
		// A zero column means unused, so it is skipped; duplicate values are kept.
		if (rItem.nParam2 != 0) 
		{
			m_LotType.Add(rItem.nParam2);
		}
		if (rItem.nParam3 != 0) 
		{
			m_LotType.Add(rItem.nParam3);
		}
		if (rItem.nParam4 != 0) 
		{
			m_LotType.Add(rItem.nParam4);
		}
		if (rItem.nParam5 != 0) 
		{
			m_LotType.Add(rItem.nParam5);
		}
		if (rItem.nParam6 != 0) 
		{
			m_LotType.Add(rItem.nParam6);
		}
		if (rItem.nParam7 != 0) 
		{
			m_LotType.Add(rItem.nParam7);
		}
		if (rItem.nParam8 != 0) 
		{
			m_LotType.Add(rItem.nParam8);
		}
		m_nRewardType = rItem.nParam9;
		m_nRewardNum = rItem.nParam10;
		m_nLotCount = rItem.nParam1;
		return true;
	}
	public override bool SetInfoEx( sanguoprotocol.ActivityInfoData rItem )
	{
		return true;
	}
	public override void OnAcivityEvent(sanguoprotocol.GameEvent kGameEvent)
	{

	}
	//关卡、战场、探险
	public int GetLotTypeState(int index)
	{
		// Returns 1 when index is one of the enabled types and 0 otherwise. Zeros are never
		// stored, so an index of 0 always gives 0.
		for (int i = 0; i < m_LotType.Count; i++) 
		{
			if(m_LotType[i] == index)
			{
				return 1;
			}
		}
		return 0;
	}
	public int GetRewardType()
	{
		return m_nRewardType;
	}
	public int GetRewardNum()
	{
		return m_nRewardNum;
	}
	public int GetLotCount()
	{
		return m_nLotCount;
	}
}

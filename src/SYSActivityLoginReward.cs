/*
 * Login-reward activity whose setup keeps only the time text from the row's strParam2.
 */
using UnityEngine;


public class SYSActivityLoginReward : SYSAcivityBase
{
	public static int MAX_TIME_NUM_COUNT = 12;			//最大的恒定时间个数

	public string m_strTime = string.Empty;

	public SYSActivityLoginReward()
	{

	}

	// 读表
	public override bool InitEx(CSVActivity.Item rItem)
	{
		m_strTime = rItem.strParam2;
		return true;
	}
}

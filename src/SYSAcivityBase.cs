/*
 * Base class for one activity. Init copies the id, type and limit from a CSV row and then calls
 * the InitEx hook. SetInfo copies the server's open and close times and then calls SetInfoEx.
 * IsOpen needs both the open flag and a reserved player value at or above the limit. Subclasses
 * override the virtual hooks, which by default succeed or do nothing.
 */
using sanguoprotocol;
using UnityEngine;

public class SYSAcivityBase
{
	public int m_iAcivityID;

	private bool m_bOpen;

	public int m_iAcivityType;

	private int m_iZhanliLimit;

	public bool m_bNeccessary;

	public long m_nNextOpenTime;

	public long m_nNextCloseTime;

	public bool Init()
	{
		return true;
	}

	public bool Init(CSVActivity.Item rItem)
	{
		this.m_iZhanliLimit = rItem.nZhanLiLimited;
		this.m_iAcivityID = rItem.id;
		this.m_iAcivityType = rItem.nType;
		return this.InitEx(rItem);
	}

	public virtual bool IsFinished()
	{
		return false;
	}

	public virtual bool IsJoined()
	{
		return true;
	}

	public virtual bool InitEx(CSVActivity.Item rItem)
	{
		return true;
	}

	public virtual void Update()
	{
	}

	public void SetOpen(bool bOpen)
	{
		this.m_bOpen = bOpen;
	}

	public virtual bool IsOpen()
	{
		int num = PlayerData.Instance().GetReservedInt32Value(0);
		// Example: with a limit of 3000 and a reserved value of 2500, this returns false even when
		// the activity is flagged open.
		return num >= this.m_iZhanliLimit && this.m_bOpen;
	}

	public int GetZhanliLimit()
	{
		return this.m_iZhanliLimit;
	}

	public bool SetInfo(ActivityInfoData rItem)
	{
		this.m_bNeccessary = rItem.bNeccessary;
		this.m_nNextOpenTime = rItem.inextopentime;
		this.m_nNextCloseTime = rItem.inextclosetime;
		// Treated as open whenever the server sends a non-zero next close time.
		this.m_bOpen = (this.m_nNextCloseTime != 0L);
		return this.SetInfoEx(rItem);
	}

	public virtual bool SetInfoEx(ActivityInfoData rItem)
	{
		return true;
	}

	public virtual void OnAcivityEvent(GameEvent kGameEvent)
	{
	}

	public virtual bool JoinIn()
	{
		return true;
	}
}

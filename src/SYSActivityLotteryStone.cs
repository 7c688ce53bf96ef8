/*
 * Stone lottery activity. InitEx loads six price tiers from CSVActivityLotStoneConsume.
 * SendLotRequest picks a tier from the daily count and checks that the player can pay before
 * sending [id, type, multi]. OnAcivityEvent stores the result the server sends back and broadcasts
 * it as MN_LotStoneResult. The getters report the current tier's prices and fixed limits.
 */
using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;

public class SYSActivityLotteryStone : SYSAcivityBase
{
	public const int DALIY_LOT_TIMES = 500;

	public const int HALFPRICE_LOT_COUNT = 20;

	public const int MAX_LOT_PARAMS = 6;

	/// <summary>
	/// Per-tier values indexed 0 to 5, all filled together in InitEx.
	/// </summary>
	public int[] m_iLotTimes = new int[6];

	public int[] m_iConsumeTicket = new int[6];

	public int[] m_iConsumeMoney = new int[6];

	public int m_nRewardIndex;

	public int m_nPanelNum;

	public string m_strRewardName;

	public int m_nRewardNum;

	public bool m_bHarmonized;

	public int m_nMaxLuckPoint;

	public override bool InitEx(CSVActivity.Item rItem)
	{
		this.m_iAcivityID = rItem.id;
		this.m_iAcivityType = rItem.nType;
		this.m_nMaxLuckPoint = rItem.nParam1;
		for (int i = 0; i < 6; i++)
		{
			// Rows 0 to 5 must all exist: nNum fills the tier thresholds, nParam1 the money cost
			// and nParam3 the ticket cost.
			CSVActivityLotStoneConsume.Item item = CSVActivityLotStoneConsume.Instance().GetItem(i);
			this.m_iLotTimes[i] = item.nNum;
			this.m_iConsumeMoney[i] = item.nParam1;
			this.m_iConsumeTicket[i] = item.nParam3;
		}
		// Read once here; it selects which payment rules CheckLotteryValue uses.
		this.m_bHarmonized = SYSInfoSystem.Instance().IsOpened(1000);
		return true;
	}

	public void Exit()
	{
	}

	public string SendLotRequest(int msgType, int multi)
	{
		// Type 3 skips the check; any other type returns the error string from the check and sends
		// nothing if it fails.
		if (msgType != 3)
		{
			int dialyLotteryStoneCount = SYSInfoSystem.Instance().GetDialyLotteryStoneCount();
			int consumeIndex = this.GetConsumeIndex(dialyLotteryStoneCount);
			string result = this.CheckLotteryValue(consumeIndex, multi);
			if (result != null)
			{
				return result;
			}
		}
		GameEvent gameEvent = new GameEvent();
		gameEvent.intparam = new List<int>();
		gameEvent.intparam.Add(this.m_iAcivityID);
		gameEvent.intparam.Add(msgType);
		gameEvent.intparam.Add(multi);
		Game.Instance().GetNetMsgSender().Send(gameEvent, ProtocolType.CS_ACTIVITY_EVENT);
		Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForGameEvent(15, 0f, 5f, 1, 1);
		// A null return means the request was sent.
		return null;
	}

	public void SendRewardRequest(int msgType, int multi)
	{
		GameEvent gameEvent = new GameEvent();
		gameEvent.intparam = new List<int>();
		gameEvent.intparam.Add(this.m_iAcivityID);
		gameEvent.intparam.Add(msgType);
		gameEvent.intparam.Add(multi);
		Game.Instance().GetNetMsgSender().Send(gameEvent, ProtocolType.CS_ACTIVITY_EVENT);
		Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForGameEvent(15, 0f, 5f, 1, 2);
	}

	public override void OnAcivityEvent(GameEvent kGameEvent)
	{
		// Needs six values: id, subtype, panel, reward index, reward type and reward count.
		if (kGameEvent.intparam.Count < 6)
		{
			Debug.LogError("Activity LotStone GameEvent param not enough. server error");
			return;
		}
		int num = kGameEvent.intparam[1];
		// Subtype 2 is ignored and leaves the last stored result in place.
		if (num == 2)
		{
			return;
		}
		this.m_nPanelNum = kGameEvent.intparam[2];
		this.m_nRewardIndex = kGameEvent.intparam[3];
		this.m_strRewardName = this.GetRewardName(kGameEvent.intparam[4]);
		this.m_nRewardNum = kGameEvent.intparam[5];
		MessageHelper.Broadcast<int, int, string, int>(MessageName.MN_LotStoneResult, this.m_nPanelNum, this.m_nRewardIndex, this.m_strRewardName, this.m_nRewardNum);
	}

	public string GetRewardName(int type)
	{
		// Codes with no case here, including 15, 20, 21, 22 and 25, give an empty name.
		int num = type;
		switch (num)
		{
		case 2:
			return ConstString.CardSoul;
		default:
			switch (num)
			{
			case 13:
				return ConstString.GodValue;
			default:
				switch (num)
				{
				case 15:
				case 20:
				case 21:
				case 22:
				case 25:
					break;
				case 16:
					return ConstString.DragonStone;
				case 17:
					return ConstString.TigerStone;
				case 18:
					return ConstString.RosefinchStone;
				case 19:
					return ConstString.RedtortoiseStone;
				case 23:
					return ConstString.Smriti;
				case 24:
					return ConstString.LotTicket;
				case 26:
					return ConstString.GoldCoin;
				case 27:
					return ConstString.SilverCoin;
				default:
					return string.Empty;
				}
				break;
			}
			break;
		}
		return string.Empty;
	}

	private string CheckLotteryValue(int index, int multi)
	{
		// In this mode the daily count must be positive and the tickets must cover the tier's
		// ticket cost times multi, for example 2 × 10 = 20.
		if (this.m_bHarmonized)
		{
			if (SYSInfoSystem.Instance().GetDialyLotteryStoneCount() <= 0)
			{
				return ConstString.LotteryStoneCountNotEnough;
			}
			if (SYSInfoSystem.Instance().GetLotteryStoneTicket() < this.m_iConsumeTicket[index] * multi)
			{
				return ConstString.NoTicket;
			}
			return null;
		}
		else
		{
			// Otherwise tickets, if the player has any, are charged one per draw; only with no
			// tickets does the daily count and the money cost of the tier apply.
			if (SYSInfoSystem.Instance().GetLotteryStoneTicket() > 0)
			{
				if (SYSInfoSystem.Instance().GetLotteryStoneTicket() < multi)
				{
					return ConstString.NoTicketOnly;
				}
				return null;
			}
			else
			{
				if (SYSInfoSystem.Instance().GetDialyLotteryStoneCount() <= 0)
				{
					return ConstString.LotteryStoneCountNotEnough;
				}
				if (SYSInfoSystem.Instance().GetMoney() < this.m_iConsumeMoney[index] * multi)
				{
					// Example: a tier cost of 20 with multi 10 needs at least 200 money.
					return ConstString.MoneyNotEnough;
				}
				return null;
			}
		}
	}

	public int GetConsumeIndex(int nLotTimes)
	{
		for (int i = 0; i < 6; i++)
		{
			// Returns the first tier whose threshold 500 - m_iLotTimes[i] is below the count; with
			// m_iLotTimes[0] = 100, a count of 450 selects tier 0.
			if (nLotTimes > 500 - this.m_iLotTimes[i])
			{
				return i;
			}
		}
		// If no tier matches, the last tier is used.
		return 5;
	}

	public override bool JoinIn()
	{
		GameObject gameObject = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_LOTTERY_STONE, -1, -1);
		// The lottery screen gets the activity id so its requests name this activity.
		UILotteryStone component = gameObject.GetComponent<UILotteryStone>();
		component.SetActivityID(this.m_iAcivityID);
		return true;
	}

	public int GetConsumeMoney()
	{
		int dialyLotteryStoneCount = SYSInfoSystem.Instance().GetDialyLotteryStoneCount();
		int consumeIndex = this.GetConsumeIndex(dialyLotteryStoneCount);
		// Cost of one draw at the tier for today's count, so the value changes as the count
		// changes.
		return this.m_iConsumeMoney[consumeIndex];
	}

	public int GetConsumeTicket()
	{
		int dialyLotteryStoneCount = SYSInfoSystem.Instance().GetDialyLotteryStoneCount();
		int consumeIndex = this.GetConsumeIndex(dialyLotteryStoneCount);
		return this.m_iConsumeTicket[consumeIndex];
	}

	public bool IsHarmonized()
	{
		return this.m_bHarmonized;
	}

	public int GetMaxLotTime()
	{
		// Returns the same value as DALIY_LOT_TIMES.
		return 500;
	}

	public int GetHalfPriceCount()
	{
		return 20;
	}

	public int GetMaxLuckPoint()
	{
		return this.m_nMaxLuckPoint;
	}
}

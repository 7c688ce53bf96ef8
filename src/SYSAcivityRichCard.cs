/*
 * Client side of the rich card activity. Outgoing requests are CS_ACTIVITY_EVENT messages of the
 * form [activity id, subtype]. Incoming events are handled in OnAcivityEvent, which switches on
 * intparam[1], stores luck, level and ratio, and opens the matching screens. The getters then
 * expose those stored values.
 */
using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;

public class SYSAcivityRichCard : SYSAcivityBase
{
	private int m_nLuckNum;

	private float m_fLevelRatio;

	private int m_nLevel;

	public override void OnAcivityEvent(GameEvent kGameEvent)
	{
		// Events must carry at least the activity id at [0] and the subtype at [1].
		if (kGameEvent == null)
		{
			return;
		}
		if (kGameEvent.intparam.Count < 2)
		{
			Debug.LogError("Activity RichCard GameEvent param not enough. server error");
			return;
		}
		int num = kGameEvent.intparam[1];
		switch (num)
		{
		case 1:
			if (kGameEvent.intparam.Count > 2)
			{
				// A value of -1 at [2] shows the notice instead of a level.
				if (kGameEvent.intparam[2] == -1)
				{
					SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MilitaryOrdersNotEnough);
				}
				else
				{
					// [2] is kept as the current level and also used as the level id, which must
					// exist in CSVLevel before any UI is built.
					this.m_nLevel = kGameEvent.intparam[2];
					LevelInfo levelInfo = new LevelInfo();
					levelInfo.m_nLevelId = kGameEvent.intparam[2];
					CSVLevel.Item item = CSVLevel.Instance().GetItem(levelInfo.m_nLevelId);
					if (item == null)
					{
						return;
					}
					levelInfo.m_strLevelName = ConstString.UI_LevelInfo_Notice07;
					levelInfo.m_strDropDesc = ConstString.UI_LevelInfo_Notice05;
					// A single default consume entry is added, so the list has one element.
					RepeatConsumeInfo item2 = default(RepeatConsumeInfo);
					levelInfo.m_kListConsumeInfo.Add(item2);
					RepeatConditionInfo item3 = default(RepeatConditionInfo);
					CSVActivity.Item item4 = CSVActivity.Instance().GetItem(kGameEvent.intparam[0]);
					if (item4 == null)
					{
						return;
					}
					int nParam = item4.nParam11;
					// The condition's second parameter comes from nParam11 of the activity row
					// found by the id at [0].
					item3.m_nRepeatTypeParam1 = 1;
					item3.m_nRepeatTypeParam2 = nParam;
					levelInfo.m_kListConditionInfo.Add(item3);
					for (int i = 0; i < 4; i++)
					{
						ItemInfo item5 = default(ItemInfo);
						// Four placeholder rewards use border textures 1 to 4, for example
						// icon_cardborder3_Tex for i = 2.
						item5.m_strBorder = "Common/ResouceIcon/Border/icon_cardborder" + (i + 1) + "_Tex";
						item5.m_strIcon = "Common/ResouceIcon/Small/icon_richicard_Tex";
						item5.m_strName = string.Empty;
						item5.m_nCount = 0;
						levelInfo.m_kListRewardItem.Add(item5);
					}
					GameObject gameObject = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Activity_RichCardInfo, -1, -1);
					if (gameObject == null)
					{
						return;
					}
					// The screen is moved to z = -1 before its data is set.
					gameObject.transform.localPosition = new Vector3(0f, 0f, -1f);
					UIActivityLevelInfo component = gameObject.GetComponent<UIActivityLevelInfo>();
					List<LevelInfo> list = new List<LevelInfo>();
					list.Add(levelInfo);
					component.SetData(list, kGameEvent.intparam[0]);
				}
			}
			break;
		case 2:
			if (kGameEvent.intparam.Count > 3)
			{
				this.m_nLuckNum = kGameEvent.intparam[2];
				// The ratio is sent in thousandths, so 1250 becomes 1.25.
				this.m_fLevelRatio = (float)kGameEvent.intparam[3] / 1000f;
			}
			break;
		case 3:
			break;
		case 5:
			if (kGameEvent.intparam.Count > 3)
			{
				this.m_nLuckNum = kGameEvent.intparam[2];
				this.m_fLevelRatio = (float)kGameEvent.intparam[3] / 1000f;
				// Case 5 stores the same values as case 2 and also opens the rich card screen.
				GameObject gameObject2 = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_RichCard, -1, -1);
			}
			break;
		}
	}

	public void OnBattleRestartUpdate(GameEvent kGameEvent)
	{
		if (kGameEvent == null)
		{
			return;
		}
		// Reads [1] and [2] directly, so the event must carry at least three values.
		this.m_nLevel = kGameEvent.intparam[1];
		this.m_nLuckNum = kGameEvent.intparam[2];
		int zhanliLevel = SYSInfoSystem.Instance().GetZhanliLevel();
		CSVActivityRichCard.Item item = CSVActivityRichCard.Instance().GetItem(zhanliLevel);
		// The ratio is the table's extra value plus one, so 0.2 gives 1.2; the row is looked up by
		// the player's level from SYSInfoSystem.
		this.m_fLevelRatio = item.fExtra + 1f;
	}

	private void SendActivityReq()
	{
		GameEvent gameEvent = new GameEvent();
		gameEvent.intparam = new List<int>();
		gameEvent.intparam.Add(this.m_iAcivityID);
		// Subtype 1, the same code handled by case 1 in OnAcivityEvent.
		gameEvent.intparam.Add(1);
		Game.Instance().GetNetMsgSender().Send(gameEvent, ProtocolType.CS_ACTIVITY_EVENT);
		Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForGameEvent(15, 0.5f, 5f, 0, 0);
	}

	public override bool JoinIn()
	{
		this.SendActivityReq();
		return true;
	}

	public int GetLuckNum()
	{
		return this.m_nLuckNum;
	}

	public int GetLevel()
	{
		return this.m_nLevel;
	}

	public float GetZhanRatio()
	{
		return this.m_fLevelRatio;
	}

	public void Clear()
	{
		this.m_nLuckNum = 0;
		this.m_fLevelRatio = 0f;
		this.m_nLevel = 0;
	}

	public void OnReqRepeatRichCard()
	{
		GameEvent gameEvent = new GameEvent();
		gameEvent.intparam = new List<int>();
		gameEvent.intparam.Add(this.m_iAcivityID);
		gameEvent.intparam.Add(5);
		Game.Instance().GetNetMsgSender().Send(gameEvent, ProtocolType.CS_ACTIVITY_EVENT);
		// Same send as the join request but with subtype 5 and a zero wait delay.
		Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForGameEvent(15, 0f, 5f, 0, 0);
	}

	public void OnReqDeductOrder()
	{
		GameEvent gameEvent = new GameEvent();
		gameEvent.intparam = new List<int>();
		gameEvent.intparam.Add(this.m_iAcivityID);
		gameEvent.intparam.Add(6);
		// Subtype 6 is sent without starting a wait screen.
		Game.Instance().GetNetMsgSender().Send(gameEvent, ProtocolType.CS_ACTIVITY_EVENT);
	}
}

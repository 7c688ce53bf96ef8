/*
 * Runs the post-battle card lottery screen. Start loads the lottery base and card item into the
 * panel and listens for the lottery response. A click on the card item sends the request, and the
 * response fills the card display. The exit button stays hidden until the card item reports its
 * show finished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIBattlefieldLottery : MonoBehaviour 
{
	public GameObject m_kLabelGet;
	public GameObject m_kPanel;
	public GameObject m_kExitButton;

	private UILotteryShow m_kUILotteryCardItem;

	private void ActiveExitButton()
	{
		m_kExitButton.SetActive(true);
	}

	void OnTitleReturn()
	{
		MessageHelper.Broadcast(MessageName.MN_ExitBattlefield);
	}

	// Use this for initialization
	void Start () 
	{
		m_kExitButton.SetActive(false);

		GameObject lotteryBase = ResourceMgr.LoadUIResources("UI/UI_LOTTERY_BASE_Prefab");
		UIManager.AddChild(m_kPanel, lotteryBase);
		
		UIEventListener.Get(m_kExitButton).onClick += onExit;
		Singleton<UIManager>.Instance().AddTitleToPanel(m_kPanel, 0);

		m_kUILotteryCardItem = UICardFactory.GetUILotteryCardItem();
		m_kUILotteryCardItem.AddToPanel(m_kPanel);

		m_kUILotteryCardItem.SetClicker(OnCSLottery);

		m_kUILotteryCardItem.SetFinishDealer(ActiveExitButton);

		MessageHelper.AddListener<Card, List<Card>>(MessageName.MN_LotteryCardRsp, OnLotteryCardFinish);
	}

	void OnDestroy()
	{
		MessageHelper.RemoveListener<Card, List<Card>>(MessageName.MN_LotteryCardRsp, OnLotteryCardFinish);
	}

	/// <summary>
	/// Broadcasts the level's lottery type and a count of 1, then fires the request; a non-null
	/// string is an error shown as a notice, and false tells the card item the click did not go
	/// through.
	/// </summary>
	bool OnCSLottery(GameObject go)
	{
		String str = null;
		MessageHelper.Broadcast(MessageName.MN_LotteryTypeChange, GetLotteryType());
		MessageHelper.Broadcast(MessageName.MN_LotteryTimesChange, 1);
		str = MessageDispatcher.Instance().FireSendLotteryRequest();
        if (str != null)
        {
			SYSInfoSystem.Instance().AddUIMessageNotice(str);
			return false;
		}
		
		return true;
	}

	int GetLotteryType()
	{
		int level = Singleton<GameGlobalData>.Instance().GetSelectedLevel();
		
		CSVLevel.Item csvItem = CSVLevel.Instance().GetItem(level);
		if (csvItem != null)
		{
			return csvItem.nCardLotteryType;
		}
		// Returns -1 when the selected level has no CSV entry.
		return -1;

	}

	public void OnLotteryCardFinish(Card realCard, List<Card> lieCards)
	{
		if (m_kUILotteryCardItem != null)
		{
			// Tells the card display whether the drawn card was already collected.
			m_kUILotteryCardItem.LotteryCardsShow(realCard, lieCards, false, Singleton<SYSCardSystem>.Instance().Collected(realCard.GetCsvId()));
		}
	}

	void onExit(GameObject go)
	{
		MessageHelper.Broadcast(MessageName.MN_BattleLotteryUIClose);
	}
}

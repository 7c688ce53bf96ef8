/*
 * Runs the activity screen. RefreshUI sorts the player's activity data, keeps the open activities
 * that belong to this tab and fills a pool of banners. It then selects one activity and shows its
 * detail panel. It runs on Start, on SetDefaultActivity and whenever Update sees a player-data
 * dirty flag change. A banner click broadcasts MN_UI_ActivityChangeIndex, which RefreshPanel here
 * and every banner receive. m_kListActivityID survives refreshes and only grows.
 */
using ProtoBuf;
using sanguoprotocol;
using System.Collections.Generic;
using UnityEngine;

public class UIActivity : MonoBehaviour
{
	public GameObject m_kBtnClose;

	public UIGrid m_kGridBanner;
	public UIActivityBannerItem m_kItemBanner;

	public UIActivityPanel1 m_kPanelType1;
	public UIActivityPanel2 m_kPanelType2;
	public UIActivityPanel3 m_kPanelType3;

	/// <summary>
	/// These dirty-flag values are captured when the component is created; Update compares them
	/// with the current values to detect changed data.
	/// </summary>
	private int m_iAccumulationDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AccumulationActivityAsset);
	private int m_iInviteDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_InviteInfo);

	/// <summary>
	/// Banners are pooled: new ones are added when needed, none are removed, and unused ones are
	/// hidden.
	/// </summary>
	private List<UIActivityBannerItem> m_kListBanner = new List<UIActivityBannerItem>();
	private List<int> m_kListActivityID = new List<int>();
	private int m_nCurActivityId = 0;

	void Start()
	{
		SYSInfoSystem.Instance().AddBtnCount(EBtnClickCount.EBCC_ActivityBtnCount);
		UIEventListener.Get(m_kBtnClose).onClick = OnClose;

		MessageHelper.AddListener<int>(MessageName.MN_UI_ActivityChangeIndex, RefreshPanel);
		RefreshUI();
	}

	/// <summary>
	/// The selection is set before the refresh, so RefreshUI keeps it instead of picking the first
	/// activity.
	/// </summary>
	public void SetDefaultActivity(int nId)
	{
		m_nCurActivityId = nId;
		RefreshUI();
	}

	/// <summary>
	/// The two flags are checked separately, so when both change in the same frame RefreshUI runs
	/// twice.
	/// </summary>
	void Update()
	{
		// 如果活动状态变化，刷新界面
		int iDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AccumulationActivityAsset);
		if (this.m_iAccumulationDirtyflag != iDirtyFlag)
		{
			RefreshUI();

			// 刷新 标志位
			this.m_iAccumulationDirtyflag = iDirtyFlag;
		}

        int iInviteDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_InviteInfo);
        if (this.m_iInviteDirtyFlag != iInviteDirtyFlag)
        {
            RefreshUI();

            this.m_iInviteDirtyFlag = iInviteDirtyFlag;
        }
	}

	void OnDestroy()
	{
		MessageHelper.RemoveListener<int>(MessageName.MN_UI_ActivityChangeIndex, RefreshPanel);
	}

	private void RefreshUI()
	{
        // With no activity data or no list yet, the refresh does nothing and the current banners
        // stay as they are.
        ActivityInfo activityInfo = PlayerData.Instance().GetDataObject<ActivityInfo>(DataTypeIndex.DTI_ActivityInfoData);
        if(activityInfo == null)
        {
            return;
        }

        if (activityInfo.kActivityInfo == null)
        {
            return;
        }

        // 为活动排序
        activityInfo.kActivityInfo.Sort(delegate(ActivityInfoData rleft, ActivityInfoData right)
        {
            CSVActivity.Item rSort = CSVActivity.Instance().GetItem(rleft.iID);
            if(rSort == null)
            {
                return 0;
            }

            CSVActivity.Item rSort2 = CSVActivity.Instance().GetItem(right.iID);
            if (rSort2 == null)
            {
                return 0;
            }

            return rSort2.nSortID - rSort.nSortID;
        });

        // Finished activities are gathered separately and appended after the loop, so on the first
        // build they come after the unfinished ones.
        List<int> kFinishList = new List<int>();
        for (int i = 0; i < activityInfo.kActivityInfo.Count; i++)
        {
            if(activityInfo.kActivityInfo[i] == null)
            {
                continue;
            }

            int nActivityId = activityInfo.kActivityInfo[i].iID;

            // 活动是打开着的
            if(!Singleton<SYSActivitySystem>.Instance().IsActivtiyOpen(nActivityId))
            {
                continue;
            }

            // 刷选出活动这一标签下的，可以点击的活动
            if(Singleton<SYSActivitySystem>.Instance().IsNormalActivity((EActivityType)activityInfo.kActivityInfo[i].iType) != 
                EActivityShowType.EAST_HuoDong)
            {
                continue;
            }

            // Ids kept from an earlier refresh are skipped, so an activity that finishes later
            // stays where it already was.
            if(m_kListActivityID.Contains(nActivityId))
            {
                continue;
            }

            if(Singleton<SYSActivitySystem>.Instance().IsActivityFinish(nActivityId) && !kFinishList.Contains(nActivityId))
            {
                kFinishList.Add(nActivityId);
            }
            else
            {
                m_kListActivityID.Add(nActivityId);
            }
        }

        m_kListActivityID.AddRange(kFinishList);

		if(m_kListBanner.Count < m_kListActivityID.Count)
		{
			// The template is deactivated first, so it never shows as a banner and its clones
			// start inactive until SetData activates them.
			m_kItemBanner.gameObject.SetActive(false);

			int iNeed = m_kListActivityID.Count - m_kListBanner.Count;
			for(int i = 0; i < iNeed; ++i)
			{
		        GameObject go = NGUITools.AddChild(m_kGridBanner.gameObject, m_kItemBanner.gameObject);
				UIActivityBannerItem kItemBanner = go.GetComponent<UIActivityBannerItem>();
				m_kListBanner.Add(kItemBanner);
			}
		}

        // 默认开启一个活动
        if(m_nCurActivityId == 0 && m_kListActivityID.Count > 0)
        {
            m_nCurActivityId = m_kListActivityID[0];
        }

		for(int i = 0; i < m_kListBanner.Count; ++i)
		{
			if(i < m_kListActivityID.Count)
			{
				m_kListBanner[i].SetData(m_kListActivityID[i]);
			}
			else
			{
				m_kListBanner[i].gameObject.SetActive(false);
			}

			if(m_kListActivityID[i] == m_nCurActivityId)
			{
				m_kListBanner[i].SetSelect(true);
				// The panel is shown without resetting its position, so a refresh does not move
				// the panel's view.
				ShowPanel(m_kListActivityID[i], false);
			}
		}
		// Asks the grid to lay out again after banners were activated or hidden.
		m_kGridBanner.repositionNow = true;
	}

	// 根据不同的活动类型 决定用 那个类型的面板
	private void RefreshPanel(int nActivityId)
	{
		ShowPanel(nActivityId, true);
	}

	/// <summary>
	/// Does nothing for an id with no config row. The current selection changes only when the id is
	/// in the banner list. bRestPosition is true for a banner click and false during a refresh.
	/// </summary>
	private void ShowPanel(int nActivityId, bool bRestPosition)
	{
		CSVActivity.Item kItemData = CSVActivity.Instance().GetItem(nActivityId);
		if(kItemData == null)
		{
			return;
		}

		for(int i = 0; i < m_kListActivityID.Count; ++i)
		{
			if(nActivityId == m_kListActivityID[i])
			{
				m_nCurActivityId = nActivityId;
				break;
			}
		}

		// Type 7 is the friend invite and type 9 the accumulated top-up and spending activity;
		// every other type uses panel 3.
		int nType = kItemData.nType;
		// UI界面中没有选择任何东西情况下的按钮状态
		m_kPanelType1.gameObject.SetActive(false);
		m_kPanelType2.gameObject.SetActive(false);
		switch(nType)
		{
            //登陆奖励活动
            case 7:     //LT_LOGIN_ACTIVITY = 7,
                m_kPanelType1.SetData(nActivityId, bRestPosition);
                m_kPanelType2.gameObject.SetActive(false);
                m_kPanelType3.gameObject.SetActive(false);
                break;
			// If the activity object is missing, the method returns with panels 1 and 2 already
			// hidden and panel 3 left as it was.
			case 9:		//LT_ACT_ACCUMLATION = 9, 累积充值和消费活动
				{
					m_kPanelType3.gameObject.SetActive(false);
					// 区分当前累积活动的类型，返回的循环类型是哪种
					SYSActivityAccumulation act = (SYSActivityAccumulation)(Singleton<SYSActivitySystem>.Instance().GetAcivity(nActivityId));
					if (null == act)
					{
						return;
					}

					// 阶梯充值和独立活动
					if (act.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_STEP ||
						act.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_IDEPENDENT)
					{
						m_kPanelType1.SetData(nActivityId, bRestPosition);
						m_kPanelType2.gameObject.SetActive(false);
                    }
					else  // 基础累积充值
					{
						m_kPanelType1.gameObject.SetActive(false);
						m_kPanelType2.SetData(nActivityId);
					}
				}
				break;
			default:
				m_kPanelType3.SetData(nActivityId);
				m_kPanelType1.gameObject.SetActive(false);
				m_kPanelType2.gameObject.SetActive(false);
				break;
		}
	}

	void OnClose(GameObject kGo)
	{
		Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_ACTIVITY_BASE);
	}
}

/*
 * One row of an activity reward list. SetData stores an ActivityData entry with its index inside
 * the activity and calls RefreshUI. RefreshUI fills a pooled set of reward icons, lays them out in
 * one of two sizes, and sets the button and finish marker from the entry's state. Friend-invite
 * rows claim through SYSActivitySystem. Accumulation rows claim through the accumulation activity,
 * and choose-reward rows first need an icon picked via SelectReward plus a confirmation.
 * m_nChooseIndex holds that pick, and each SetData resets it to -1.
 */
using UnityEngine;
using System.Collections.Generic;

public 	class	UIActivityPanelItem1	: MonoBehaviour
{
	public UILabel 			m_kLabDesc;
	public GameObject		m_kBtnReward;
	public UIGrid 			m_kGrid;
	public GameObject		m_kObjFinish;
	public UITexture		m_kTexBtnBg;
	public UILabel			m_kLabBtnContent;
	
	ActivityData 			m_kData;
	EActivityType			m_eType;
	int						m_nActivityId;
	int						m_nIndex;
	List<UIResIcon> 		m_kListReward		=	new List<UIResIcon>();
	int						m_nChooseIndex		=	-1;

	void Start () 
	{
		UIEventListener.Get(m_kBtnReward).onClick       	=	OnGetReward;
	}

	public void SetData( int nActivityId,int nIndex, ActivityData data ) 
	{
		m_kData				=	data;
		m_nIndex			=	nIndex;
		m_eType				=	m_kData.eActivityType;
		m_nActivityId		=	nActivityId;
		m_nChooseIndex		=	-1;
		RefreshUI();
		gameObject.SetActive( true );

	}

	void RefreshUI()
	{
		// The icon pool only grows by the shortfall; extra icons are hidden in the following loop.
		if(m_kListReward.Count < m_kData.kListData.Count)
		{
			int nCount =m_kData.kListData.Count-m_kListReward.Count;
			for(int i=0;i<nCount;i++)
			{
				UIResIcon kResIcon	=	SYSInfoSystem.Instance().GetResIcon();
				kResIcon.transform.parent		=	m_kGrid.gameObject.transform;
				kResIcon.transform.localPosition =	new Vector3(0, 0, -5);
				kResIcon.transform.localScale	=	new Vector3(0.7f, 0.7f, 1f );
				
				m_kListReward.Add(kResIcon);
			}
			
		}
		for(int i = 0 ;i < m_kListReward.Count; i++ )
		{
			if(i < m_kData.kListData.Count)
			{
				m_kListReward[i].gameObject.SetActive(true);
				m_kListReward[i].SetResData( m_kData.kListData[i]);
				m_kListReward[i].SetTip(1);
				
			}
			else
			{
				m_kListReward[i].gameObject.SetActive(false);
			}
		}
		float s1			=	1.0f;
		// Fewer than 6 rewards use 75-wide cells at scale 0.7 with maxPerLine set to 0. Six or
		// more use 62-wide cells at scale 0.55 and leave maxPerLine as it was.
		if (m_kData.kListData.Count<6)
		{
			m_kGrid.transform.localPosition	=	new Vector3(-225,-15,0);
			m_kGrid.cellWidth				=	75;
			m_kGrid.maxPerLine				=	0;
			s1								=	0.7f;
		}
		else
		{
			m_kGrid.transform.localPosition	=	new Vector3(-240,-15,0);
			m_kGrid.cellWidth				=	62;
			s1								=	0.55f;
		}
		// Every pooled icon is rescaled, which replaces the scale set at creation. Each one is
		// also reset to enabled, unselected and without a click handler before the state switch.
		for(int i=0;i<m_kListReward.Count;i++)
		{
			m_kListReward[i].transform.localScale=new Vector3(s1,s1,1);
			m_kListReward[i].SetEnable(true);
			m_kListReward[i].SetSelect(false);
			m_kListReward[i].SetClickFunc(null, 0);
		}
		m_kGrid.repositionNow = true;
		
		string strBtnBgFile = string.Empty;
		
		switch( m_kData.eState )
		{
		case EActivityrRewardState.EABT_Disable:
			
			m_kObjFinish.SetActive( false );
			m_kBtnReward.SetActive( true );
			strBtnBgFile 			= UIManager.Instance().GetButtonTex(1, 0);
			RenderUtility.LoadUITexture( m_kTexBtnBg, strBtnBgFile );
			m_kLabBtnContent.text 	= ConstString.UI_PLAYER_RETURN_REWARD_LOCKEC;
			UIPromptManager.BindPromptForButton(m_kBtnReward, false, false);
			
			break;
		case EActivityrRewardState.EABT_Enable:
			
			m_kObjFinish.SetActive( false );
			m_kBtnReward.SetActive( true );
			strBtnBgFile			= UIManager.Instance().GetButtonTex(1, 1);
			RenderUtility.LoadUITexture( m_kTexBtnBg, strBtnBgFile );
			switch( m_eType )
			{
			case EActivityType.EAT_FriendInvite:
				m_kLabBtnContent.text	= ConstString.UI_Rebate_ReqReward;
				break;
			case EActivityType.EAT_Accumulation:
				SYSActivityAccumulation temp		= (SYSActivityAccumulation)SYSActivitySystem.Instance().GetAcivity(m_nActivityId);
				// The row's index within the activity decides whether this entry is a
				// choose-reward entry.
				if(temp!=null &&temp.IsChooseRewardActivity(m_nActivityId,m_nIndex))
				{
					if(m_nChooseIndex<0)
					{
						m_kLabBtnContent.text		=	ConstString.UI_Activity_Text01;
					}
					else
					{
						m_kLabBtnContent.text		=	ConstString.UI_Rebate_ReqReward;
					}
					for(int i=0;i<m_kListReward.Count;i++)
					{
						if(i>=m_kData.kListData.Count)
						{
							continue;
						}
						// Only the picked icon shows as enabled and selected; a click passes the
						// icon's index to SelectReward.
						m_kListReward[i].SetEnable(i==m_nChooseIndex);
						m_kListReward[i].SetSelect(i==m_nChooseIndex);
						m_kListReward[i].SetClickFunc(SelectReward,i);
					}
				}
				else
				{
					m_kLabBtnContent.text	= ConstString.UI_Rebate_ReqReward;
				}
				break;
				
			}
			
			// In the Enable state the button gets a prompt badge for both activity types.
			UIPromptManager.BindPromptForButton(m_kBtnReward, true, false);
			break;
		case EActivityrRewardState.EABT_Finish:
			
			// Finished rows hide the button and show the finish marker instead.
			m_kObjFinish.SetActive( true );
			m_kBtnReward.SetActive( false );
			UIPromptManager.BindPromptForButton(m_kBtnReward, false, false);
			
			break;
		}
		m_kLabDesc.text									=	m_kData.strDesc;
	}
	void SelectReward(int nIndex)
	{
		m_nChooseIndex=nIndex;
		RefreshUI();
	}
	void OnGetReward( GameObject kGo )
	{
		// Clicks act only in the Enable state, as held in the stored data.
		if(m_kData.eState!=EActivityrRewardState.EABT_Enable)
		{
			return ;
		}
		switch( m_eType )
		{
		case EActivityType.EAT_FriendInvite:
			SYSActivitySystem.Instance().OnGetInviteReward( m_nIndex );
			break;
		case EActivityType.EAT_Accumulation:
			SYSActivityAccumulation temp		= (SYSActivityAccumulation)SYSActivitySystem.Instance().GetAcivity(m_nActivityId);
			if(temp == null)
			{
				return ;
			}
			
			if(temp.IsChooseRewardActivity(m_nActivityId,m_nIndex))
			{
				// A missing or out-of-range pick shows the choose-reward notice instead of a
				// confirmation.
				if(m_nChooseIndex<0||m_nChooseIndex>=m_kData.kListData.Count)
				{
					SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_ActivityNotice02);
					return;
				}
				GameObject kGo1				=	UIManager.Instance().ShowConfirmAskUI(string.Format(ConstString.UI_ActivityNotice01,GetRewardDesc()));
				kGo1.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm+= OnSelectRewardConfirm;
				kGo1.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel+= OnCloseAskUI;
			}
			else
			{
				// Rows without a choice send 0 as the chosen reward index.
				temp.OnReqAccumulationReward(m_nActivityId, m_nIndex,0);
			}
			
			break;
			
		}
	}
	void OnSelectRewardConfirm()
	{
		OnChooseReward(m_nChooseIndex);
	}
	string GetRewardDesc()
	{
		string strRtn = string.Empty;
		// Only the upper bound is checked here; OnGetReward has already rejected negative picks
		// before opening the box.
		if(m_nChooseIndex>=m_kData.kListData.Count)
		{
			return strRtn;
		}

		strRtn	=	SYSInfoSystem.Instance().GetResourceName((ERewardType)m_kData.kListData[m_nChooseIndex ].nType,m_kData.kListData[m_nChooseIndex ].nParam1);
		strRtn+=" x "+m_kData.kListData[m_nChooseIndex].nCount;
		return strRtn;
	}
	void OnCloseAskUI()
	{
		UIManager.Instance().OnCloseConfirmAskUI();
	}	
	/// <summary>
	/// Fetches the activity again at confirm time, then sends both the row index and the chosen
	/// reward index.
	/// </summary>
	void OnChooseReward(int nSelectIndex)
	{
		SYSActivityAccumulation temp		= (SYSActivityAccumulation)SYSActivitySystem.Instance().GetAcivity(m_nActivityId);
		if(temp == null)
		{
			return ;
		}
		temp.OnReqAccumulationReward(m_nActivityId, m_nIndex,nSelectIndex);
	}
}

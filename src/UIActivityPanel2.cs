/*
 * Shows one accumulation activity. SetData looks up the activity's table row and its system
 * object, resets the spring scroll and calls RefreshUI. RefreshUI loads the background, fills a
 * pooled row of reward icons from the first ActivityData entry, centres the grid by reward count,
 * and sets the reward button from the cycle state of entry 0. For choose-reward activities,
 * clicking an icon stores its index through SelectReward and rebuilds the panel. The reward button
 * then asks for confirmation before sending the request. Update polls the player dirty flag for
 * accumulation assets and, when it changes, clears the selection and refreshes.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class UIActivityPanel2 : MonoBehaviour 
{
	public UITexture	m_kTexBg;
	public GameObject	m_kBtnReward;
	public UILabel		m_kLabBtnContent;
	public UITexture	m_kTexBtnBg;
	public UILabel		m_kLabDesc;
	public UILabel 		m_kLabTitle;
	public UIGrid 		m_kGrid;
	public UIDraggablePanel m_kPanelDraggable;
	public SpringPanel 	m_kSpring;
	List<UIResIcon >	m_kListRewardIcon	=	new List<UIResIcon>();
	int 				m_nActivityId;
	CSVActivity.Item 	m_kActivityItem;
	SYSActivityAccumulation         m_kActivity;
	List<ActivityData> 	m_kListActivityData	=	new List<ActivityData>();
	int 				m_nRewardTimes		=	0;
	/// <summary>
	/// Captured when the component is constructed, so a flag change before the first Update causes
	/// one refresh with the selection cleared.
	/// </summary>
	int 				m_iAccumulationDirtyflag 	= PlayerData.Instance ().GetDataDirtyFlag (DataTypeIndex.DTI_AccumulationActivityAsset);
	/// <summary>
	/// -1 means no reward is chosen; SetData and a dirty-flag change in Update both reset it to -1.
	/// </summary>
	int 				m_nSelectedIndex =	-1;
	
	public void SetData( int nActivityID  )
	{
		m_nActivityId	=	nActivityID;
		m_nSelectedIndex	=	-1;
		m_kActivityItem	=	CSVActivity.Instance().GetItem(m_nActivityId);
		if(m_kActivityItem == null)
		{
			return;
		}
		m_kActivity 	= 	(SYSActivityAccumulation)SYSActivitySystem.Instance ().GetAcivity(m_nActivityId);
		// Resets the spring target's x to 0 so the draggable content springs back to its start.
		m_kSpring.target.x				=	0;
		m_kSpring.enabled				=	true;
		
		RefreshUI();
		gameObject.SetActive( true );
	}
	
	void RefreshUI()
	{
		RenderUtility.LoadUITexture(m_kTexBg, Path.Combine("UI/Activity",m_kActivityItem.strGBBasePic));
		// The label defaults to the join text and takes the table text only when it is non-empty;
		// the state switch below can overwrite it again.
		string btnContent=ConstString.UI_HUODONG_Join;
		if(m_kActivityItem.strBtnText!=string.Empty)
		{
			btnContent = m_kActivityItem.strBtnText;
		}
		m_kLabBtnContent.text=btnContent;
		//rewards
		if(m_kActivity==null)
		{
			return;
		}
		// Only the first entry of this list feeds the icons, title and button below; an empty list
		// ends the refresh here.
		m_kListActivityData  =	m_kActivity.GetAccumulationActivityDataList(m_nActivityId);

		if(m_kActivity==null || m_kListActivityData.Count<1)
		{
			return;
		}
		// This is the player's saved progress for the activity. When it is missing, a notice is
		// shown and the rewards stay unfilled.
		sanguoprotocol.AccumulationActivityPlayerData dataAsset =SYSActivitySystem.Instance ().GetAccumulationActivityPlayerDataById(m_nActivityId);
		if (dataAsset == null)
		{
			 SYSInfoSystem.Instance().AddUIMessageNotice( "Too Many AccumulationActivity!" );
			return ;
		}
		int nAccumulationAmount =dataAsset.iAccumulationAmount;

		// The activity title is a format string, and its {0} receives the accumulated amount as
		// returned by ReplaceAmount.
		m_kLabDesc.text = string.Format(m_kActivity.GetActivityTitle(m_nActivityId),m_kActivity.ReplaceAmount(m_nActivityId,nAccumulationAmount));

		// Icons are pooled and the list only grows by the shortfall: 3 existing icons and 5
		// rewards create 2 more. Surplus icons are hidden in the next loop.
		if(m_kListRewardIcon.Count< m_kListActivityData[0].kListData.Count)
		{
			int nCount =m_kListActivityData[0].kListData.Count-m_kListRewardIcon.Count;
			for(int i=0;i<nCount;i++)
			{
				UIResIcon kResIcon	=	SYSInfoSystem.Instance().GetResIcon();
				kResIcon.transform.parent		=	m_kGrid.gameObject.transform;
				kResIcon.transform.localPosition =	new Vector3(0, 0, -3);
				kResIcon.transform.localScale	=	new Vector3(0.8f, 0.8f, 1f);

				// Lets a drag that starts on an icon scroll the draggable panel.
				UIDragPanelContents kContents = kResIcon.gameObject.AddComponent<UIDragPanelContents>();
				kContents.draggablePanel = m_kPanelDraggable;

				m_kListRewardIcon.Add(kResIcon);
			}
			
		}
		for(int i = 0 ;i < m_kListRewardIcon.Count; i++ )
		{
			if(i < m_kListActivityData[0].kListData.Count)
			{
				m_kListRewardIcon[i].gameObject.SetActive(true);
				m_kListRewardIcon[i].SetResData( m_kListActivityData[0].kListData[i]);
				m_kListRewardIcon[i].SetTip(1);
			}
			else
			{
				m_kListRewardIcon[i].gameObject.SetActive(false);
			}
		}

		Vector3 vecGridpos			=	new Vector3(-100, -115, 0);
		int nRewards						=	m_kListActivityData[0].kListData.Count;
		string strReturn			= string.Empty;
		sanguoprotocol.AccumulationActivityPlayerData lHAccActData	=	SYSActivitySystem.Instance().GetAccumulationActivityPlayerDataById(m_nActivityId);
		if(lHAccActData!=null)
			strReturn				=	 string.Format(ConstString.UI_ActivityNotice05,lHAccActData.iRewardedTimes);
		m_kLabTitle.text			=	m_kListActivityData[0].strDesc+strReturn;
		// Moves the grid 50 units left per extra reward so the row stays centred: 1 reward sits at
		// x=150, 4 at x=0, and six or more at x=-100.
		switch(nRewards)
		{
		case 1:
			vecGridpos	=	new Vector3(150,-115,0);
			break;
		case 2:
			vecGridpos	=	new Vector3(100,-115,0);
			break;
		case 3:
			vecGridpos	=	new Vector3(50,-115,0);
			break;
		case 4:
			vecGridpos	=	new Vector3(0,-115,0);
			break;
		case 5:
			vecGridpos	=	new Vector3(-50,-115,0);
			break;
		default:
			vecGridpos	=	new Vector3(-100,-115,0);
			break;
		}
		m_kGrid.transform.localPosition	=	vecGridpos;
		m_kGrid.repositionNow			=	true;
		//按钮在相应状态
		for(int i=0;i<m_kListRewardIcon.Count;i++)
		{
			// Every icon is reset to enabled, unselected and without a click handler. Only the
			// choose-reward branch below binds clicks again.
			m_kListRewardIcon[i].SetEnable(true);
			m_kListRewardIcon[i].SetSelect(false);
			m_kListRewardIcon[i].SetClickFunc(null, 0);
		}
		
		string strBtnBgFile			=	string.Empty;
		//每天可领次数范围内累积可领取
		m_nRewardTimes						=	m_kActivity.GetCycRewardTimes(m_nActivityId);
		// The state of entry 0 picks the button texture (second GetButtonTex argument 0 or 1), the
		// label and the prompt badge.
		switch( m_kActivity.GetCycleState( m_nActivityId, 0) )
		{
		case EActivityrRewardState.EABT_Disable:
			strBtnBgFile					=	UIManager.Instance().GetButtonTex( 1, 0 );
			RenderUtility.LoadUITexture( m_kTexBtnBg, strBtnBgFile );
			m_kLabBtnContent.text = ConstString.UI_PLAYER_RETURN_REWARD_LOCKEC;
			UIPromptManager.BindPromptForButton(m_kBtnReward, false, false);

			break;
		case EActivityrRewardState.EABT_Enable:
			strBtnBgFile					=	UIManager.Instance().GetButtonTex( 1, 1 );
			RenderUtility.LoadUITexture( m_kTexBtnBg, strBtnBgFile );
			m_kLabBtnContent.text = ConstString.UI_Rebate_ReqReward;
			UIPromptManager.BindPrompt(m_kBtnReward, m_nRewardTimes, false);
			//choose
			if(m_kActivity!=null && m_kActivity.IsChooseRewardActivity(m_nActivityId,0))
			{
				// Until an icon is picked, the label asks the player to choose one. After that,
				// only the picked icon shows as enabled and selected.
				if(m_nSelectedIndex<0)
				{
					m_kLabBtnContent.text		=	ConstString.UI_Activity_Text01;
				}
				else
				{
					m_kLabBtnContent.text		=	ConstString.UI_Rebate_ReqReward;
				}
				for(int i=0;i<m_kListRewardIcon.Count;i++)
				{
					if(i>=m_kListActivityData[0].kListData.Count)
					{
						continue;
					}
					m_kListRewardIcon[i].SetEnable(i==m_nSelectedIndex);
					m_kListRewardIcon[i].SetSelect(i==m_nSelectedIndex);
					// Clicking an icon passes its index i to SelectReward.
					m_kListRewardIcon[i].SetClickFunc(SelectReward,i);
				}
			}
			break;
		case EActivityrRewardState.EABT_Finish:
			strBtnBgFile					=	UIManager.Instance().GetButtonTex( 1, 0 );
			RenderUtility.LoadUITexture( m_kTexBtnBg, strBtnBgFile );
			m_kLabBtnContent.text 					= ConstString.UT_Gift_Notice06;
			UIPromptManager.BindPromptForButton(m_kBtnReward, false, false);
			break;
		}	
	}
	void SelectReward(int nIndex)
	{
		// Stores the picked index and rebuilds the whole panel so the highlight and label follow
		// it.
		m_nSelectedIndex=nIndex;
		RefreshUI();
	}
	
	void Start () 
	{
		// Bound once at Start, so the handler stays across later SetData calls.
		UIEventListener.Get(m_kBtnReward).onClick       	=	OnReqReward;
	}
	
	void OnReqReward(GameObject kGo)
	{
		// Uses the remaining count stored by the last RefreshUI.
		if(m_nRewardTimes <1)
		{
			return;
		}
		// Choose-reward activities need a selection and a confirmation box. Other activities
		// request entry 0 at once and pass the current selection index along.
		if(m_kActivity.IsChooseRewardActivity( m_nActivityId, 0))
		{
			if(m_nSelectedIndex<0)
			{
				SYSInfoSystem.Instance().AddUIMessageNotice( ConstString.UI_ActivityNotice02);
				return ;
			}
			GameObject kGo1		=	UIManager.Instance().ShowConfirmAskUI(string.Format(ConstString.UI_ActivityNotice01,GetRewardDesc()));
			// Confirm sends the request with the selected index; cancel only closes the box.
			kGo1.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm+= OnSelectRewardConfirm;
			kGo1.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel+= OnCloseAskUI;
		}
		else
		{
			m_kActivity.OnReqAccumulationReward(m_nActivityId, 0,m_nSelectedIndex);
		}
	}
	string GetRewardDesc()
	{
		string strRtn = string.Empty;
		// An out-of-range selection, such as -1 or an index past the reward count, yields an empty
		// description.
		if(m_nSelectedIndex>=m_kListActivityData[0].kListData.Count||m_nSelectedIndex<0)
		{
			return strRtn;
		}
		strRtn	=	SYSInfoSystem.Instance().GetResourceName((ERewardType)m_kListActivityData[0].kListData[m_nSelectedIndex ].nType,m_kListActivityData[0].kListData[m_nSelectedIndex ].nParam1);
		// Produces the resource name, then " x ", then the count.
		strRtn+=" x "+m_kListActivityData[0].kListData[m_nSelectedIndex].nCount;
		return strRtn;
	}
	void OnSelectRewardConfirm()
	{
		m_kActivity.OnReqAccumulationReward(m_nActivityId, 0,m_nSelectedIndex);
	}
	void OnCloseAskUI()
	{
		UIManager.Instance().OnCloseConfirmAskUI();
	}
	void Update()
	{
		// Polled every frame; a different value means the accumulation data changed, so the
		// selection is dropped and the panel is rebuilt.
		int dirtyFlag = PlayerData.Instance().GetDataDirtyFlag( DataTypeIndex.DTI_AccumulationActivityAsset );
		if( m_iAccumulationDirtyflag != dirtyFlag )
		{	
			m_nSelectedIndex					= -1;
			RefreshUI();
			m_iAccumulationDirtyflag 			= dirtyFlag;
		}
	}

}

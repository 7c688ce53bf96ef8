/*
 * A popup that lists reward choices and reports the picked index. SetData takes the reward list
 * and a callback, and RefreshUI clones the template item for each missing row. Each item calls
 * SelectItem when clicked. Confirm with a valid pick opens a confirmation box, whose confirm
 * invokes the callback with the index and destroys the popup. The close button destroys the popup
 * without calling back.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIChooseReward : MonoBehaviour {

	UIChooseReward.OnConfirm eventOnConfirm;
	public GameObject	m_kBtnClose;
	public GameObject	m_kBtnConfirm;
	public UIGrid		m_kGrid;
	public SpringPanel 	m_kSpring;
	public UIChooseRewardItem 	m_kItem;

	List<UIChooseRewardItem> m_kList			=	new List<UIChooseRewardItem>();
	List<ResData>		m_kListRewardData		=	new List<ResData>();
	int					m_nIndex				=	-1;

	public delegate void OnConfirm(int nIndex);

	/// <summary>
	/// Forwards to the private delegate. SetData assigns that delegate directly, which replaces any
	/// handlers added through this event.
	/// </summary>
	public event UIChooseReward.OnConfirm m_eventOnConfirm
	{ 
		add{ eventOnConfirm += value; }
		remove{ eventOnConfirm -= value; }
	} 
	
	void Start () {
		UIEventListener.Get(m_kBtnConfirm).onClick = OnClickConfirm;
		UIEventListener.Get(m_kBtnClose).onClick	=	OnClose;
	}
	
	public void SetData( List<ResData> list, OnConfirm fun)
	{
		m_kListRewardData=list;
		eventOnConfirm=fun;
		RefreshUI();
	}
	private void RefreshUI()
	{
		//init
		if(m_kListRewardData.Count > m_kList.Count)
		{
			int nCount = m_kListRewardData.Count-m_kList.Count;
			// The template is hidden, so clones start inactive until their own SetData activates
			// them.
			m_kItem.gameObject.SetActive( false );
			for(int i=0;i<nCount;i++)
			{	
				GameObject	obj			=	NGUITools.AddChild(m_kGrid.gameObject,m_kItem.gameObject);
				UIChooseRewardItem temp	=	obj.GetComponent<UIChooseRewardItem>();
				m_kList.Add(temp);
			}
		}
		for(int i=0;i<m_kList.Count;i++)
		{
			if(i<m_kListRewardData.Count)
			{
				m_kList[i].SetData(m_kListRewardData[i],i);
				// The highlight follows m_nIndex, which starts at -1, so nothing is highlighted at
				// first.
				m_kList[i].SetSelected(i==m_nIndex);
			}
			else
			{
				m_kList[i].gameObject.SetActive( false );
			}
		}
		m_kGrid.repositionNow=true;
		
	}
	private void OnClickConfirm(GameObject go)
	{
		// Does nothing until an item within the list range is picked.
		if(m_nIndex<0||m_nIndex>=m_kListRewardData.Count)
		{
			return ;
		}
		GameObject kGo = UIManager.Instance().ShowConfirmAskUI( ConstString.UI_Activity_Text02 );
		kGo.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnConfim;
		kGo.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel+= OnCloseAskUI;
	}
	private void OnConfim()
	{
		eventOnConfirm(m_nIndex);
		// The popup destroys itself after reporting, so each instance reports at most one choice
		// through this path.
		Destroy (gameObject);
	}
	void OnCloseAskUI()
	{
		UIManager.Instance().OnCloseConfirmAskUI();
	}
	public void SelectItem(int nIndex)
	{
		m_nIndex = nIndex;
		RefreshUI();
	}
	private void OnClose(GameObject kGo)
	{
		Destroy (gameObject);
	}
}

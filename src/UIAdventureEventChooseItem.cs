/*
 * One option button. SetData stores the dispatch guid, the option number and the label. A click
 * sends the completion request with that option and hides the parent option panel.
 */
using UnityEngine;

public class UIAdventureEventChooseItem : MonoBehaviour {
	public UILabel	m_kText;
	private int m_nEventIndex;
	private int m_nGuid;

	public UIAdventureEventChoose m_kChoose;

	public void SetData (string strText,int nGuid,int nEventId)
	{
		m_nEventIndex = nEventId;
		m_nGuid = nGuid;
		m_kText.text = strText;


	}
	void OnClick () {

		Singleton<SysAdventureEvent>.Instance().OnReqCompleteDispatchEvent(m_nGuid,m_nEventIndex);
		m_kChoose.gameObject.SetActive (false);
		// 选择选项
		
		
	}
}

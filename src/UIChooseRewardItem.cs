/*
 * One selectable entry in the choose-reward popup. SetData creates its resource icon on first use
 * and reuses it afterwards, records the entry's index and activates the entry. A click reports
 * that index to the owning popup's SelectItem.
 */
using UnityEngine;

public class UIChooseRewardItem : MonoBehaviour {

	UIResIcon	m_kIcon;
	int 		m_nIndex;
	public UIChooseReward m_kPanelMain;
	public GameObject	m_kObjSelect;

	void Start () {
		UIEventListener.Get(gameObject).onClick = OnItemClick;
		UIEventListener.Get(gameObject).onLongPress = OnItemLongPress;
	}

	public void SetData(ResData data,int nIndex)
	{
		m_nIndex = nIndex;
		if(m_kIcon == null)
		{
			m_kIcon = SYSInfoSystem.Instance().GetResIcon();
			m_kIcon.transform.parent = gameObject.transform;
			m_kIcon.transform.localPosition=new Vector3(0,0,-5);
			m_kIcon.transform.localScale=new Vector3(1,1,1);
		}
		m_kIcon.SetResData (data);
		gameObject.SetActive (true);
	}
	public void SetSelected(bool flag)
	{
		m_kObjSelect.SetActive(flag);
	}
	void OnItemClick(GameObject kGo)
	{
		m_kPanelMain.SelectItem(m_nIndex);
	}
	void OnItemLongPress(GameObject go, bool bPress)
	{
	}
}

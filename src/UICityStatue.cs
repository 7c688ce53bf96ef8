/*
 * Shows a champion's name bar over a statue. SetChampionInfo stores the name and power and places
 * an anchor object above the statue. Update keeps asking the manager for a bar until it gets one,
 * then refreshes the name each frame and sets the label colour once.
 */
using UnityEngine;

public class UICityStatue : MonoBehaviour
{
	UIPlayerNameBarItem m_kNameItem;
	
	private string m_sChampionName;
	private int m_nChampionZhanli;
	
	private GameObject m_kGo;
	
	private bool isColorSet = false;
	
	// Update is called once per frame
	void Update () 
	{
		if (m_kNameItem == null && UIPlayerNameBarMgr.Instance != null)
		{
			m_kNameItem = UIPlayerNameBarMgr.Instance.GetStatueItem();
		}
		
		if (m_kNameItem != null && m_sChampionName != null)
		{		
			m_kNameItem.SetName(m_sChampionName,m_kGo.transform,SYSInfoSystem.Instance().GetZhanliLevel(m_nChampionZhanli));
			
			if(!isColorSet)
			{
				m_kNameItem.SetNameLabColor();
				
				isColorSet = true;
				
			}
		}
	}
	
	public void SetChampionInfo(string name,int zhanli,float fPosY = 4.06f)
	{
		m_sChampionName = name;
		m_nChampionZhanli = zhanli;
		if (m_kGo == null)
		{
			m_kGo = new GameObject();
		}		
		m_kGo.transform.position = new Vector3(transform.position.x,fPosY,transform.position.z);
	}
}

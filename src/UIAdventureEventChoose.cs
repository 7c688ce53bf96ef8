/*
 * Option panel for a finished dispatch event. It fills the first three items with the step's three
 * option texts, numbered 1 to 3, then shows itself. If the step is unknown or there are fewer than
 * three items, it stays hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAdventureEventChoose : MonoBehaviour {

	public List<UIAdventureEventChooseItem> m_kList = new List<UIAdventureEventChooseItem>();

	public void SetData (int nGuid,int nEventShowId ) {
		CSVEventShow.Item kItem = CSVEventShow.Instance().GetItem(nEventShowId);
		
		if (kItem == null || m_kList.Count < 3)
		{
			return;
		}
		m_kList[0].SetData(kItem.strOption1,nGuid,1);
		m_kList[1].SetData(kItem.strOption2,nGuid,2);
		m_kList[2].SetData(kItem.strOption3,nGuid,3);
		this.gameObject.SetActive (true);
	
	}
}

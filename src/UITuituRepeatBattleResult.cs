/*
 * Plays back the results of a repeat sortie one row at a time. Start clones the m_kItem template
 * into ms_iRepeatCount rows under m_kGrid and then destroys the template. SetShow arms a flag, and
 * the next Update pulls the result list from PlayerData, fills the rows and schedules
 * _UpdateDetail. That method reveals one row every two seconds, scrolls the spring panel to it,
 * and shows the OK button once all rows are revealed.
 */
using UnityEngine;

public class UITuituRepeatBattleResult : MonoBehaviour
{
	// 重复出征
	public GameObject					m_btnOK;

	public GameObject					m_kItem;
	public GameObject					m_kGrid;	

	public static int ms_iRepeatCount = 5;
	private bool						m_bShow = false;
	private bool						m_bShowDetail = false;

	public GameObject					m_kTip;
	private SpringPanel					m_kSpring;

	private int							m_iIndex = -1;
	private int							m_iResultCount = 0;

	private UITuituRepeatBattleResultItem[]	m_kItems = new UITuituRepeatBattleResultItem[UITuituRepeatBattleResult.ms_iRepeatCount];

	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_btnOK).onClick += OnClose;
		for (int i = 0; i < UITuituRepeatBattleResult.ms_iRepeatCount; ++i)
		{
			GameObject go = NGUITools.AddChild(m_kGrid.gameObject,m_kItem);
			m_kItems[i] = go.GetComponent<UITuituRepeatBattleResultItem>();	
			if (m_kItems[i] != null)
			{
				m_kItems[i].gameObject.SetActive(true);	
			}
		}
		GameObject.Destroy(m_kItem);

		m_kSpring = GetComponentInChildren<SpringPanel>();
		
		m_btnOK.SetActive(false);
	}

	public void SetShow()
	{
		m_bShow = true;

		m_btnOK.SetActive(false);
	}

	void Update()
	{
		if (m_bShow)
		{
			sanguoprotocol.RepeatBattleResultList bttleResult = 
				PlayerData.Instance().GetDataObject<sanguoprotocol.RepeatBattleResultList>(DataTypeIndex.DTI_BattleResultAsset);

			// A missing result list leaves m_bShow set, so the read is retried every frame until
			// the data arrives.
			if (bttleResult == null)
			{
				return;
			}

			int iIndex = 0;
			for (int i = 0; i < UITuituRepeatBattleResult.ms_iRepeatCount; ++i)
			{
				if (m_kItems[i] != null)
				{
					m_kItems[i].gameObject.SetActive(false);

					// Rows are hidden first and filled only up to the result count; rows beyond it
					// keep whatever data they held before.
					if (iIndex < bttleResult.kResult.Count)
					{
						m_kItems[i].SetData(bttleResult.kResult[iIndex]);
					}
						
					iIndex++;
				}
			}

			m_bShowDetail = true;
			m_iIndex = 0;
			m_iResultCount = bttleResult.kResult.Count;
			this.Invoke("_UpdateDetail", 2.0f);
			
			m_bShow = false;
		}
	}

	void OnClose(GameObject kGo)
	{
		gameObject.SetActive(false);
	}	

	void _UpdateDetail()
	{
		if (!m_bShowDetail)
		{
			return;
		}

		if (m_iIndex < 0)
		{
			return;
		}

		// Stops at the smaller of 5 and the result count. With 3 results, rows 0 to 2 are revealed
		// and the fourth call shows OK.
		if (m_iIndex < UITuituRepeatBattleResult.ms_iRepeatCount && m_iIndex < m_iResultCount)
		{
			m_kItems[m_iIndex].gameObject.SetActive(true);
			if (m_kSpring)
			{
				// Each row scrolls 370 units further; row 2 gives a target y of 720.
				m_kSpring.target.y = (m_iIndex * 370) - 20;
				m_kSpring.enabled = true;
			}

			m_iIndex++;

			this.Invoke("_UpdateDetail", 2.0f);
		}
		else
		{
			m_iIndex = -1;
			m_bShowDetail = false;
			
			m_btnOK.SetActive(true);
		}
	}
}

/*
 * Fills a list entry for any non-challenge resource. RefreshData replaces the icon with a new one
 * from SYSInfoSystem, enlarges weapon icons, and shows the resource name and a shortened count. A
 * click opens a tip for the same type and id.
 */
using UnityEngine;

public class UIPlayerResNormalItem : UIDragBaseItem
{
	public class ResourceItemData
	{
		public ERewardType	rewardType;
		public int			iCsvID;
	}
	
	private ERewardType	m_eRewardType;
	private int			m_nItemCsvID;

    public GameObject m_kIconPos;
    public UISprite m_kSpriteBg;
	public UILabel m_kResName;
	public UILabel m_kResCount;

	private UIResIcon m_resIcon;

	void Start()
	{
        UIEventListener.Get(gameObject).onClick += OnItemClicked;
	}

	protected override void RefreshData()
	{
		ResourceItemData vData = Data as ResourceItemData;
        m_eRewardType = vData.rewardType;
        m_nItemCsvID = vData.iCsvID;
        
		Vector3 v3IconPosTmp = m_kIconPos.transform.localPosition;
		if (m_eRewardType != ERewardType.RT_ChallengeItems)
		{
			bool bDestroy = false;
			// Any previous icon is destroyed, so each refresh builds and sets up a fresh icon from
			// GetResIcon.
			if(m_resIcon != null)
			{
				Destroy(m_resIcon.gameObject);
				bDestroy = true;
			}

			if (m_resIcon == null || bDestroy)
			{
				m_resIcon = SYSInfoSystem.Instance().GetResIcon();
				UIManager.AddChild(m_kIconPos, m_resIcon.gameObject);
				m_resIcon.gameObject.SetActive(true);
				m_resIcon.SetRes((int)m_eRewardType, m_nItemCsvID, 0, 0);
			}
			// Weapon icons get a fixed larger scale; all others use 1.
			if (m_eRewardType == ERewardType.RT_WeaponItem)
			{
				m_resIcon.SetGameObjectScale(1.1025641f);
			}
			else
			{
				m_resIcon.SetGameObjectScale(1f);
			}

			int iNum = SYSInfoSystem.Instance().GetResourceNum(m_eRewardType, m_nItemCsvID);
			string strName = SYSInfoSystem.Instance().GetResourceName(m_eRewardType, m_nItemCsvID, 0);
			
			m_kResName.text = strName;
			// The count is shortened by NumberShorthand and prefixed with x.
			m_kResCount.text = "x" + StringHelper.NumberShorthand(iNum);
		}
    }

	void OnItemClicked(GameObject kgo)
	{
		GameObject uiTip = Singleton<UIManager>.Instance().ShowTip();
		UITip kUI = uiTip.GetComponent<UITip>();
		if (null == kUI)
			return;

		// The tip uses the type and id from the last refresh.
		kUI.SetItem((int)m_eRewardType, m_nItemCsvID);
	}
}

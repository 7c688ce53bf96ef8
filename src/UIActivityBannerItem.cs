/*
 * One banner in the activity list. SetData shows the title, icon, remaining time and reward
 * prompt, then activates the banner. A click broadcasts this banner's id, and every listening
 * banner highlights itself only if the id matches its own.
 */
using System.IO;
using UnityEngine;

public class UIActivityBannerItem : MonoBehaviour
{
	public UITexture m_kTexIcon;
	public UILabel m_kLabName;
	public UILabel m_kLabTime;

	public GameObject m_kObjSelect;

	private CSVActivity.Item m_kActivityItem;
	private int m_nActivityId = 0;

	void Start()
	{
		MessageHelper.AddListener<int>(MessageName.MN_UI_ActivityChangeIndex, OnChangeState);
	}

	void OnDestroy()
	{
		MessageHelper.RemoveListener<int>(MessageName.MN_UI_ActivityChangeIndex, OnChangeState);
	}

	// 通知选中
	private void OnChangeState(int nId)
	{
		SetSelect(nId == this.m_nActivityId);
	}

	public void SetData(int nActivityId)
	{
		m_nActivityId = nActivityId;
		m_kActivityItem = CSVActivity.Instance().GetItem(m_nActivityId);
		// For an unknown id the new id is still stored, but the labels, icon and active state keep
		// their previous values.
		if(m_kActivityItem == null)
		{
			return;
		}

		m_kLabName.text = m_kActivityItem.strDefaultTitle;
		RenderUtility.LoadUITexture(m_kTexIcon, System.IO.Path.Combine("UI/Activity", m_kActivityItem.strMiniPic));

		m_kLabTime.text = Singleton<SYSActivitySystem>.Instance().GetActivityLastTime(m_nActivityId);

        UIPromptManager.BindPromptForButton(this.gameObject, Singleton<SYSActivitySystem>.Instance().IsActivityHasRewward(m_nActivityId));

		// For a finished activity, a fixed notice replaces the remaining-time text that was just
		// set.
		if(Singleton<SYSActivitySystem>.Instance().IsActivityFinish(m_nActivityId))
		{
			m_kLabTime.text = ConstString.UT_Gift_Notice06;
		}

		gameObject.SetActive(true);
	}

	public void SetSelect(bool flag)
	{
		m_kObjSelect.SetActive(flag);
	}

	/// <summary>
	/// NGUI calls this by name when the banner's collider is clicked.
	/// </summary>
	private void OnClick()
	{
		MessageHelper.Broadcast(MessageName.MN_UI_ActivityChangeIndex, m_nActivityId);
	}
}

/*
 * Lets the player choose how many zhujun to buy with resource 2. SetData reads the player's data
 * and the per-unit cost from SYSCupCountrySystem, then derives the maximum count the stock allows.
 * The add and delete buttons share one handler that tells them apart by sender. Confirm sends
 * OnReqSetZhujunCount and hides the panel, or shows a notice when the count is zero.
 */
using UnityEngine;

public class UICupCountryZhuJun : MonoBehaviour
{
    public GameObject m_kBtnClose;
    public GameObject m_kBtnAdd;
    public GameObject m_kBtnDel;
    public GameObject m_kBtnConfirm;
    public UILabel m_kLabZhuJunCount;
    public UILabel m_kLabNeedRice;
    private int m_nZhujunCount     = 0;
    private int m_nCost            = 0;
    private int m_nMaxZhujunCount  = 0;
    sanguoprotocol.CCPlayer m_kMyAsset = new sanguoprotocol.CCPlayer();

    void Start()
    {
        UIEventListener.Get(m_kBtnAdd).onClick += OnChangeCount;
        UIEventListener.Get(m_kBtnDel).onClick += OnChangeCount;
        UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        UIEventListener.Get(m_kBtnConfirm).onClick += OnConfirm;
    }

    public void SetData()
    {
        m_nZhujunCount = 0;
        m_nCost = 0;
        m_nMaxZhujunCount = 0;

        m_kMyAsset = Singleton<SYSCupCountrySystem>.Instance().getMyselfInfo();
        // On this return the panel is not activated and the old labels stay.
        if (m_kMyAsset == null || m_kMyAsset.resource == null || m_kMyAsset.resource.Count < 3)
        {
            return;
        }
        m_nCost = Singleton<SYSCupCountrySystem>.Instance().getBuyBlCostLC();
        // Integer division: a stock of 250 at a cost of 100 allows 2. getBuyBlCostLC must not
        // return zero here.
        m_nMaxZhujunCount = m_kMyAsset.resource[2] / m_nCost;

        RefreshUI();
        base.gameObject.SetActive(true);
    }

	private void RefreshUI()
	{
		m_kLabZhuJunCount.text = m_nZhujunCount.ToString();
		int cost = Singleton<SYSCupCountrySystem>.Instance().getBuyBlCostLC();
		// The cost is fetched again instead of using m_nCost, so it reflects the system's current
		// value.
		m_kLabNeedRice.text = (cost * m_nZhujunCount).ToString();
	}

	void OnChangeCount(GameObject kGo)
	{
		if(kGo == m_kBtnAdd)
		{
			if(m_nZhujunCount < m_nMaxZhujunCount)
			{
				m_nZhujunCount++;

				RefreshUI();
			}
		}
		else if(kGo == m_kBtnDel)
		{
			// Delete stops at 1, so once the player has added a unit the count cannot go back to
			// zero.
			if(m_nZhujunCount > 1)
			{
				m_nZhujunCount--;

				RefreshUI();
			}
		}
	}

	void OnConfirm(GameObject kGo)
	{
        if (m_nZhujunCount == 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_GuildFlag_Text25);

            return;
        }
        Singleton<SYSCupCountrySystem>.Instance().OnReqSetZhujunCount(m_nZhujunCount);
        OnClose(null);
	}

	void OnClose(GameObject kGo)
	{
		base.gameObject.SetActive(false);
	}
}

/*
 * One focus-event row. SetData stores the row's state, computes its expanded background height and
 * reward layout, and leaves it collapsed. OnClick toggles the row open or closed, showing or
 * hiding the message, background and reward panel, and asks the owning list to shift the following
 * rows by m_ItemExpandLength. The receive button requests the reward, and Received updates the row
 * after the reply.
 */
using UnityEngine;

public class UICupCountryFocusEventItem : MonoBehaviour {

    public UILabel m_kLBTime;

    public UILabel m_kLbTitle;

    public UILabel m_kMessage;

    public Transform m_kBgMessage;

    public GameObject m_kOpenEventFlag;

    public UICupCountryFocusEvent m_kCCEvent;

    public UnityEngine.GameObject m_kRewardsPanel;

    public UnityEngine.GameObject[] m_kGiftObj;

    public UILabel[]               m_GiftNum;

	public UnityEngine.GameObject m_kBtnReceive;

	public UILabel m_kLbReceive;

	public UnityEngine.GameObject m_kReceivedTex;

    /// <summary>
    /// Starting local positions of the four gift slots. They are captured once so visible gifts can
    /// be packed into the leading slots.
    /// </summary>
    private Vector3[] m_giftItemPos = new Vector3[4];

    private bool m_giftPosSaved;

    private int m_nIndex;

    private int m_eventID;

    private bool m_canReceive;

	private bool m_nowEvent;

    /// <summary>
    /// Number of zero gift entries. A value of 4 means there are no rewards to show.
    /// </summary>
    private int dontNeedShowCount;

    /// <summary>
    /// Distance the row grows when expanded. Each SetData overwrites it.
    /// </summary>
    public float m_ItemExpandLength = 49.0f;


	void Start () {

		UIEventListener.Get(m_kBtnReceive).onClick += OnClickReceive;
	}

    public void SetData(string time, string title, string message, int nIndex, int eventID,bool canReceive, bool nowEvent, int[] gift)
    {
        m_nIndex = nIndex;
        m_eventID = eventID;
        m_canReceive = canReceive;
		m_nowEvent = nowEvent;

        // Gift data must have exactly four entries. Otherwise the state fields are set but the
        // labels and layout stay unchanged.
        if (gift.Length != 4)
        {
            Debug.LogError("事件" + nIndex + "奖励信息错误");
             return;
        }

        m_kLBTime.text = time;
        m_kLbTitle.text = title;
        m_kMessage.text = message;
        m_kMessage.gameObject.SetActive(false);

        Vector3 bgScaleVec = m_kBgMessage.localScale;
        // Background height is the message's rendered height times its label scale, plus 10
        // padding.
        bgScaleVec.y = m_kMessage.relativeSize.y * m_kMessage.transform.localScale.y;
        bgScaleVec.y += 10;

        if (gift == null || gift.Length != 4)
        {
            Debug.LogError("奖励信息错误");
            return;
        }

        dontNeedShowCount = 0;

        for (int i = 0; i < 4; ++i)
        {
            if (gift[i] == 0)
            {
                ++dontNeedShowCount;
            }
        }

        if (dontNeedShowCount != 4)
        {
            if (m_canReceive)
            {
                setRewardPanel(gift);

                // The reward panel adds 70 and sits 40 above the bottom edge. For example, message
                // height 30 gives 40, then 110, and the panel y is -70.
                bgScaleVec.y += 70f;

                Vector3 posGift = m_kRewardsPanel.transform.localPosition;

                posGift.y = -(bgScaleVec.y - 40f);

                m_kRewardsPanel.transform.localPosition = posGift;
            }
            else
            {
                m_kRewardsPanel.SetActive(false);
            }

            // For the current event the rewards are laid out and shown, but the receive button is
            // hidden.
            if (nowEvent)
            {
                setRewardPanel(gift);

                bgScaleVec.y += 70f;

                Vector3 posGift = m_kRewardsPanel.transform.localPosition;

                posGift.y = -(bgScaleVec.y - 40f);

                m_kRewardsPanel.transform.localPosition = posGift;

                m_kBtnReceive.SetActive(false);
                m_kRewardsPanel.SetActive(true);
            }
        }
        else
            m_kRewardsPanel.SetActive(false);

        // The background is never shorter than 70.
        if (bgScaleVec.y < 70)
        {
            bgScaleVec.y = 70;
        }

        m_ItemExpandLength = bgScaleVec.y;

        m_kBgMessage.localScale = bgScaleVec;

        // The row starts collapsed and waits for OnClick.
        m_kBgMessage.gameObject.SetActive(false);
        m_kOpenEventFlag.SetActive(false);
    }

	public void Received()
	{
		// Changes the row only if its reward panel is visible.
		if (m_kRewardsPanel.activeSelf)
		{
			m_kLbReceive.text = ConstString.Received;
			m_kReceivedTex.SetActive(true);
		}
	}

    public void OnClick()
    {
        // The open flag records the expanded state. Collapsing passes the negative length so the
        // following rows move back up.
        if (m_kOpenEventFlag.activeSelf)
        {
            m_kOpenEventFlag.SetActive(false);
            m_kMessage.gameObject.SetActive(false);
            m_kBgMessage.gameObject.SetActive(false);
            m_kRewardsPanel.SetActive(false);
            m_kCCEvent.ShowDetail(m_nIndex, 0 - m_ItemExpandLength);
        }
        else
        {
            m_kOpenEventFlag.SetActive(true);
            m_kMessage.gameObject.SetActive(true);
            m_kBgMessage.gameObject.SetActive(true);

            // On expand, rewards appear only for a claimable or current event with at least one
            // nonzero gift.
            if (m_canReceive || m_nowEvent)
            {
                if (dontNeedShowCount != 4)
                {
                    m_kRewardsPanel.SetActive(true);
                }
            }

            m_kCCEvent.ShowDetail(m_nIndex, m_ItemExpandLength);
        }
    }

    /// <summary>
    /// Writes counts for positive gifts and hides the zero ones. The shown gifts then take the
    /// saved slot positions in order. For example, gifts {0,5,0,3} put gift 1 at slot 0 and gift 3
    /// at slot 1. The panel is left hidden.
    /// </summary>
    private void setRewardPanel(int[] gift)
    {
        var itemList = new System.Collections.Generic.List<UnityEngine.GameObject>();

        for (int i = 0; i < 4; ++i)
        {
            if (!m_giftPosSaved)
                m_giftItemPos[i] = m_kGiftObj[i].transform.localPosition;
            if (gift[i] > 0)
            {
                m_GiftNum[i].text = gift[i].ToString();
                itemList.Add(m_kGiftObj[i]);
            }
            else
                m_kGiftObj[i].SetActive(false);
        }
        m_giftPosSaved = true;

        for (int i = 0, iMax = itemList.Count; i < iMax; i++)
        {
            itemList[i].transform.localPosition = m_giftItemPos[i];
            itemList[i].SetActive(true);
        }


        m_kRewardsPanel.SetActive(false);
    }

	void OnClickReceive(UnityEngine.GameObject go)
	{
        // Only sends the request. The row changes when the owning list calls Received.
        Singleton<SYSCupCountrySystem>.Instance().ReqReceiveEventReward(m_eventID);
	}
}

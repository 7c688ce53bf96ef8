/*
 * Lists the cup-country focus events as rows that expand and collapse. InitDetails runs on the
 * MN_CC_INITFOUCUSEVENT message. It builds one row per event-table entry when that count changes,
 * then initMessage fills the rows in order from flat triples supplied by SYSCupCountrySystem. A
 * coroutine then repositions the grid and, one frame later, clicks the current event's row to
 * expand it. Rows call ShowDetail to move the rows below them. onReceived marks one event's reward
 * as taken.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UICupCountryFocusEvent : MonoBehaviour {

    public GameObject m_kBtnClose;

    public GameObject m_kEventItem;

    public GameObject m_kGrid;

    /// <summary>
    /// Row count of the last build. It starts at 0, so the first InitDetails always builds rows
    /// when the table has entries.
    /// </summary>
    private int eventCount;

    private List<UICupCountryFocusEventItem> kList = new List<UICupCountryFocusEventItem>();

    /// <summary>
    /// Row index of the event whose status is 1 in the latest initMessage, or -1 when there is
    /// none.
    /// </summary>
    private int m_nowEventIndex = -1;

    private int m_nowEventID = -1;

	void Start () {
        
        MessageHelper.AddListener(MessageName.MN_CC_INITFOUCUSEVENT, InitDetails);
        MessageHelper.AddListener<int>(MessageName.MN_CC_FOCUSEVENTRECEIVED, onReceived);

        UIEventListener.Get(m_kBtnClose).onClick += OnClose;
	}

    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_CC_INITFOUCUSEVENT, InitDetails);
        MessageHelper.RemoveListener<int>(MessageName.MN_CC_FOCUSEVENTRECEIVED, onReceived);
    }

    public void InitDetails()
    {
        // Does nothing while the panel is hidden, so the panel must be active before the message
        // arrives.
        if (!this.gameObject.activeSelf)
            return;

        // Rows are created only when the table's entry count differs from the last build. Each
        // created row is appended to kList.
        if (eventCount != CSVCupCountryEvent.Instance().m_kItems.Count)
        {
            eventCount = CSVCupCountryEvent.Instance().m_kItems.Count;

            m_kEventItem.SetActive(false);

            for (int i = 0; i < eventCount; ++i)
            {
                GameObject go = NGUITools.AddChild(m_kGrid, m_kEventItem);
                Vector3 kTmp = go.transform.localPosition;
                kTmp.z = -20;
                go.transform.localPosition = kTmp;

                kList.Add(go.GetComponent<UICupCountryFocusEventItem>());
            }
        }

        initMessage();

        StartCoroutine(RefreshUI());
    }

    IEnumerator RefreshUI()
    {
        m_kGrid.GetComponent<UIGrid>().repositionNow = true;

        // Waiting one frame lets the grid apply repositionNow before the current row expands and
        // shifts the rows below it.
        yield return null;

        if (m_nowEventIndex != -1)
        {
            kList[m_nowEventIndex].OnClick();
        }
    }

    /// <summary>
    /// Shifts every row after nIndex down by offset. A positive offset lowers them, and collapsing
    /// passes a negative length to raise them back. For example, index 2 with offset 49 lowers rows
    /// 3 and onward by 49.
    /// </summary>
    public void ShowDetail(int nIndex ,float offset)
    {
        for (int i = 0; i < kList.Count; ++i)
        {
            if (i > nIndex)
            {
                kList[i].transform.localPosition -= new Vector3(0, offset, 0);
            }
        }
    }

    /// <summary>
    /// thisList holds triples of event id, status and reward flag. The row index (times) follows
    /// triple order.
    /// </summary>
    private void initMessage()
    {
        List<string> nowCityIDList = Singleton<SYSCupCountrySystem>.Instance().getNowFocusEventCityIDList();
        List<int> thisList = Singleton<SYSCupCountrySystem>.Instance().getFoucusEventAffectedCitysName();

        m_nowEventIndex = -1;
        m_nowEventID = -1;

        int times = 0;
        for (int i = 0; i < thisList.Count; i += 3)
        {
            int eventID = thisList[i];
            int status = thisList[i + 1];

            bool rewardEnbale = false;

            // A reward flag of 1 makes the reward claimable. onReceived later sets it to 2.
            if (thisList[i + 2] == 1)
            {
                rewardEnbale = true;
            }

            // Events that are not current are wrapped in a grey color tag. Status 1 swaps these
            // for a bare "{0}".
            string time = "[aaaaaa]{0}[-]";
            string title = "[aaaaaa]{0}[-]";
            string message = "[aaaaaa]{0}[-]";

            string strTime = string.Empty;
            string strTitle = string.Empty;
            string strMessage = string.Empty;

            CSVCupCountryEvent.Item cityEvent = CSVCupCountryEvent.Instance().GetItem(eventID);
            if (cityEvent == null)
            {
                Debug.LogError("没有" + eventID + "号事件");
                // A missing event or a malformed start time stops filling. Rows after this point
                // keep their earlier data.
                return;
            }
            else
            {
                if (cityEvent.nStartTime.Length < 2)
                {
                    Debug.LogError("焦点事件ID" + cityEvent.id + "有错误");
                    return;
                }

                // End time is in minutes since midnight. A 20:30 start lasting 45 gives 1230 + 45
                // = 1275, which is 21:15. No wrap is applied, so 23:30 plus 60 shows 24:30.
                int endTime = cityEvent.nStartTime[0] * 60 + cityEvent.nStartTime[1] + cityEvent.nDurationTime;

                int endHour = endTime / 60;
                int endMin = endTime % 60;

                strTime += StringHelper.SafeStringFormat("{0:00}", cityEvent.nStartTime[0]) + ":" + StringHelper.SafeStringFormat("{0:00}", cityEvent.nStartTime[1]);
                strTime += "~";
                strTime += StringHelper.SafeStringFormat("{0:00}", endHour) + ":" + StringHelper.SafeStringFormat("{0:00}", endMin);

                strTitle += cityEvent.strTitle;
                strMessage += cityEvent.strMessage;

                // Statuses 0 and 2 replace the table text with fixed messages. Status 1 keeps it
                // and fills its placeholders with the current city ids.
                if (status == 0)
                {
                    strMessage = ConstString.UI_CupCountry_FocusEventNotOpen;
                }

                else if (status == 1)
                {
                    // If several triples have status 1, the last one becomes the current event.
                    m_nowEventIndex = times;
                    m_nowEventID = eventID;

                    time = "{0}";
                    title = "{0}";
                    message = "{0}";

                    if (nowCityIDList != null && nowCityIDList.Count != 0)
                    {
                        strMessage = StringHelper.SafeStringFormat(strMessage, nowCityIDList.ToArray());
                    }
                }

                else if (status == 2)
                {
                    strMessage = ConstString.UI_CupCountry_FocusEventClosed;
                }

                time = StringHelper.SafeStringFormat(time, strTime);
                title = StringHelper.SafeStringFormat(title, strTitle);
                message = StringHelper.SafeStringFormat(message, strMessage);

                bool IsNowEvent = false;

                if (m_nowEventID == eventID)
                {
                    IsNowEvent = true;
                }

                // Assumes there are no more triples than rows built from the event table.
                kList[times].SetData(time, title, message, times, cityEvent.id, rewardEnbale, IsNowEvent, cityEvent.arrRewards);
                kList[times].gameObject.SetActive(true);
                ++times;
            }
        }
    }

    void onReceived(int eventID)
    {
        List<int> thisList = Singleton<SYSCupCountrySystem>.Instance().getFoucusEventAffectedCitysName();

        int times = 0;

        // Counts rows in triple order until the matching id. It writes 2 into that triple's flag
        // and marks the row as received.
        for (int i = 0; i < thisList.Count; i += 3)
        {
            if (thisList[i] == eventID)
            {
                thisList[i + 2] = 2;
                kList[times].Received();
                break;
            }
            ++times;
        }
    }

    void OnClose(GameObject kGo)
    {
        // Only hides the panel; rows and message listeners remain.
        this.gameObject.SetActive(false);
    }
}

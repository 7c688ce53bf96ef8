/*
 * Draws one row of the mail list for the mail id set by SetData. It reads sender, title,
 * attachments and send time from SYSMailSystem, shows a claimed or unclaimed attachment icon, and
 * dims read mails with a grey colour tag. Update polls the same dirty counter as UIMail, so the
 * row redraws itself whenever mail data changes. A click forwards the id to the owning UIMail.
 */
using UnityEngine;
using sanguoprotocol;

public class UIMailItem : MonoBehaviour {

    public UILabel m_kLabTitle;
    public UILabel m_kLabTime;
    public UILabel m_kLabSendName;
    public UITexture m_kTexRead;
    public UITexture m_kTexNoRead;

    private UIMail m_kUIMail;
    private int m_iID;

    public GameObject m_kClick;

    /// <summary>
    /// Starts at 0, so the first Update redraws unless the counter is still 0.
    /// </summary>
    private int m_nDataDirtyflag = 0;
    // Use this for initialization
    void Start ()
    {
        UIEventListener.Get(m_kClick).onClick += this.OnBtnClick;
	}
	
	// Update is called once per frame
	void Update ()
    {
	    int dirty = Singleton<SYSMailSystem>.Instance().GetDirty();
	    if(m_nDataDirtyflag != dirty)
	    {
	        refreshUI();
            m_nDataDirtyflag = dirty;
	    }
	}

    void refreshUI()
    {
        // str is empty at this point, so the time text gets no prefix until the colour tag is
        // added below.
        string str = string.Empty;
        string sender;
        string title;
        string detail;
        Singleton<SYSMailSystem>.Instance().GetMailInfo(m_iID, out sender, out title, out detail);
        m_kLabSendName.text = sender;
        m_kLabTitle.text = title;
        MailData kMail = Singleton<SYSMailSystem>.Instance().GetMail(m_iID);
        if (kMail == null)
            return;
        if (kMail.attachments == null)
        {
            m_kTexRead.gameObject.SetActive(false);
            m_kTexNoRead.gameObject.SetActive(false);
        }
        else
        {
            // bRead stays true only if every non-empty attachment has its gain bit set. For
            // example, three attachments with iGainFlag 3 leave the third unclaimed and show the
            // unread icon.
            bool bRead = true;
            bool bResourceNone = true;
            for (int i = 0; i < kMail.attachments.Count; i++)
            {
                int flag = (kMail.iGainFlag & (1 << i));
                if (kMail.attachments[i].iType != 0)
                {
                    bResourceNone = false;
                    if (flag == 0)
                        bRead = false;
                }
            }
            // Mail whose attachments all have type 0 shows neither icon.
            if (bResourceNone)
            {
                m_kTexRead.gameObject.SetActive(false);
                m_kTexNoRead.gameObject.SetActive(false);
            }
            else
            {
                if (bRead)
                {
                    m_kTexRead.gameObject.SetActive(true);
                    m_kTexNoRead.gameObject.SetActive(false);
                }
                else
                {
                    m_kTexRead.gameObject.SetActive(false);
                    m_kTexNoRead.gameObject.SetActive(true);
                }
            }
        }

        // The time label shows the span between the send time and server time.
        int iTimeSpan = Singleton<UT_TimeSystem>.Instance().GetServerTimeSpan(kMail.ulSendTime);
        m_kLabTime.text = str + UTF8String.GetTimeDes( iTimeSpan);
        // Read mail is prefixed with grey 666666, unread with white FFFFFF, on all three labels.
        if (kMail.iReadFlag != 0)
        {
            str = "[666666]";

            m_kLabSendName.text = str + m_kLabSendName.text;
            m_kLabTitle.text = str + m_kLabTitle.text;
            m_kLabTime.text = str + m_kLabTime.text;
        }
        else
        {
            str = "[FFFFFF]";
            m_kLabSendName.text = str + m_kLabSendName.text;
            m_kLabTitle.text = str + m_kLabTitle.text;
            m_kLabTime.text = str + m_kLabTime.text;
        }
    }

    /// <summary>
    /// The parent is kept only so clicks can reach SetSelectMailID; the index is not stored.
    /// </summary>
    public void Init(UIMail kMail, int iIndex)
    {
        m_kUIMail = kMail;
    }

    public void SetData(MailData rData)
    {
        m_iID = (int)rData.iMailID;
        refreshUI();
    }


    void OnBtnClick(GameObject go)
    {
        if (m_kUIMail != null && m_iID >= 0)
        {
            m_kUIMail.SetSelectMailID(m_iID);
        }
    }
}

/*
 * Runs the mail window, with a list panel of pooled rows and a detail panel. Start creates 60 rows
 * from a template, and Update polls two counters in SYSMailSystem, redrawing the list or the
 * detail when either changes. A row click reaches SetSelectMailID, which reports unread mail,
 * switches panels, stores the selection and fills the detail. Attachment buttons map back to
 * attachment indexes. A click passes capacity checks and a five-second per-attachment throttle,
 * then sends a claim event. Closing plays the panel animation backwards and closes the window 0.3
 * seconds later.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using sanguoprotocol;
 
public class UIMail : MonoBehaviour
{
    public GameObject m_kPanelList;
    public GameObject m_kPanelDetail;
    public GameObject m_kLine;
    public GameObject m_kGirdBase;
    public GameObject m_kBtnMailItemBase;
    public GameObject m_kCloseList;
    public GameObject m_kCloseDetail;
    /// <summary>
    /// Seven attachment buttons; refreshDetail fills them in order, skipping empty attachments.
    /// </summary>
    public GameObject[] m_kBtnMailAffix = new GameObject[ms_nMaxMailAffixCount];
    public UILabel m_kLabDetailTitle;
    public UILabel m_kLabDetailText;
    public UILabel m_kLabDetailSender;
    public UILabel m_kLabCount;
    public UILabel m_kLabMailFull;

    /// <summary>
    /// Row pool filled in Start; the list never shows more than these 60 mails.
    /// </summary>
    private UIMailItem[] m_kBtnMailItem = new UIMailItem[ms_nMaxMailItemCount];

    const int ms_nMaxMailItemCount = 60;
    const int ms_nMaxMailAffixCount = 7;

    private int m_iSelectMailID;

    public int              m_iAffixNumLimit = 99999999;
    //动画
    public GameObject       m_kPanelAnimation;

    /// <summary>
    /// Last seen values of the system counters; any difference, not only an increase, triggers a
    /// redraw.
    /// </summary>
    private int m_nDataDirtyflag = 0;
    private int m_nDetailDirtyFlag = 0;

    /// <summary>
    /// Throttle key; default struct equality compares both mailID and index.
    /// </summary>
    struct ClickAffxRecord
    {
        public int mailID;
        public int index;
    }

    /// <summary>
    /// Time of the last accepted click for each mail and attachment pair.
    /// </summary>
    private Dictionary<ClickAffxRecord, float> m_dClickRecord = new Dictionary<ClickAffxRecord, float>();

    void Start()
    {
        UIEventListener.Get(m_kCloseList).onClick += this.OnBtnCloseList;
        UIEventListener.Get(m_kCloseDetail).onClick += this.OnBtnCloseDetail;
        for (int i = 0; i < ms_nMaxMailAffixCount; i++)
        {
            if (m_kBtnMailAffix[i] != null)
            {
                UIEventListener.Get(m_kBtnMailAffix[i]).onClick += this.OnBtnAffix;
            }
        }

        for (int i = 0; i < ms_nMaxMailItemCount; i++)
        {
            // Rows are cloned under the grid from the template, which is hidden afterwards so only
            // clones show.
            GameObject child = NGUITools.AddChild(m_kGirdBase.gameObject, m_kBtnMailItemBase);
            m_kBtnMailItem[i] = child.GetComponent<UIMailItem>();
            if (m_kBtnMailItem[i] != null)
            {
                // Passing this window lets a row click reach SetSelectMailID.
                m_kBtnMailItem[i].Init(this, i);
                m_kBtnMailItem[i].gameObject.SetActive(false);
            }
        }
        m_kBtnMailItemBase.SetActive(false);

        // The counter is recorded after the first fill, so the next Update does not redraw again.
        refreshUIList();
        m_nDataDirtyflag = Singleton<SYSMailSystem>.Instance().GetDirty();

        Singleton<SYSMailSystem>.Instance().SetSelect(null);
    }

    void Update()
    {
        // The grid is repositioned every frame, not only after list changes.
        UIGrid uiGrid = m_kGirdBase.GetComponent<UIGrid>();
        if (uiGrid != null)
            uiGrid.Reposition();

        int dirty = Singleton<SYSMailSystem>.Instance().GetDirty();
        if (m_nDataDirtyflag != dirty)
        {
            m_nDataDirtyflag = dirty;
            refreshUIList();
        }


        dirty = Singleton<SYSMailSystem>.Instance().GetDetailDirty();
        if (m_nDetailDirtyFlag != dirty)
        {
            m_nDetailDirtyFlag = dirty;
            refreshDetail();
        }
    }
    void refreshUIList()
    {
        // All rows are hidden first, so rows left over from removed mails disappear.
        for (int i = 0; i < ms_nMaxMailItemCount; i++)
        {
            if (m_kBtnMailItem[i] != null)
            {
                m_kBtnMailItem[i].gameObject.SetActive(false);
            }
        }

        Dictionary<int, MailData> kMails = Singleton<SYSMailSystem>.Instance().GetMails();
        // An empty mailbox shows a count of 0 out of 60 and hides the full warning.
        if (kMails.Count == 0)
        {
            m_kLabMailFull.gameObject.SetActive(false);
            m_kLabCount.text = string.Format(ConstString.UI_Mail_Count, 0, ms_nMaxMailItemCount);
            return;
        }

        List<MailData> sortMails = new List<MailData>();
        foreach (var kPair in kMails)
        {
            sortMails.Add(kPair.Value);
        }

        // Newest first, sorted by descending ulSendTime; List.Sort is unstable, so mails with
        // equal times may swap.
        sortMails.Sort(delegate (MailData m1, MailData m2)
        {
            if (m1.ulSendTime < m2.ulSendTime) return 1;
            else if (m1.ulSendTime == m2.ulSendTime) return 0;
            else return -1;
        });

        for (int i = 0; i < sortMails.Count && (i < ms_nMaxMailItemCount); i++)
        {
            if (sortMails[i] != null && m_kBtnMailItem[i] != null)
            {
                m_kBtnMailItem[i].SetData(sortMails[i]);
                m_kBtnMailItem[i].gameObject.SetActive(true);
            }
        }

        UIGrid uiGrid = m_kGirdBase.GetComponent<UIGrid>();
        if (uiGrid != null)
            uiGrid.Reposition();

        // The count shows the real number of mails even when more than 60 exist.
        m_kLabCount.text = string.Format(ConstString.UI_Mail_Count, sortMails.Count.ToString(), ms_nMaxMailItemCount);

        // The warning shows above 40 mails. Exactly 60 gives the full text, and any other count
        // above 40 gives the will-full text; for example, 45 warns and 40 shows nothing.
        m_kLabMailFull.gameObject.SetActive(sortMails.Count > 40);
        if (sortMails.Count == ms_nMaxMailItemCount)
        {
            m_kLabMailFull.text = ConstString.UI_Mail_Full;
        }
        else if (sortMails.Count > 40)
        {
            m_kLabMailFull.text = ConstString.UI_Mail_WillFull;
        }
    }

    /// <summary>
    /// Maps each shown attachment button to its attachment index; OnBtnAffix reads it to find the
    /// clicked attachment.
    /// </summary>
    Dictionary<GameObject, int> m_kAffixIndex2Go = new Dictionary<GameObject, int>();
    void refreshDetail()
    {
        // Cleared first so buttons from the previously shown mail no longer map to attachments.
        m_kAffixIndex2Go.Clear();
        for (int i = 0; i < ms_nMaxMailAffixCount; i++)
        {
            if (m_kBtnMailAffix[i] != null)
            {
                m_kBtnMailAffix[i].SetActive(false);
            }
        }

        MailData kMail = Singleton<SYSMailSystem>.Instance().GetSelect();
        if (kMail == null)
            return;

        string sender;
        string title;
        string detail;
        Singleton<SYSMailSystem>.Instance().GetMailInfo((int)kMail.iMailID, out sender, out title, out detail);
        // An empty sender, title or detail keeps the label's previous text.
        m_kLabDetailSender.text = sender != string.Empty ? string.Format(ConstString.MailText1, sender) : m_kLabDetailSender.text;
        m_kLabDetailTitle.text = title != string.Empty ? ConstString.MailText2 + title : m_kLabDetailTitle.text;
        m_kLabDetailText.text = detail != string.Empty ? detail : m_kLabDetailText.text;
        if(kMail.strUltraParams != null &&kMail.strUltraParams.Count >0)
        {
            // Fills placeholders in the detail text with the mail's extra parameters.
            m_kLabDetailText.text = StringHelper.SafeStringFormat(m_kLabDetailText.text, kMail.strUltraParams.ToArray());
        }
        
        List<OneAttachment> kAffixes = kMail.attachments;
        if (kAffixes == null)
            return;

        // Buttons are packed while i tracks attachments. For example, attachments of types 0, 5
        // and 7 use buttons 0 and 1, mapped to indexes 1 and 2.
        int iItemIndex = 0;
        for (int i = 0; i < kAffixes.Count; i++)
        {

            OneAttachment rAttachment = kAffixes[i];
            if (rAttachment == null || rAttachment.iType == 0)
                continue;
            m_kBtnMailAffix[iItemIndex].SetActive(true);

            m_kAffixIndex2Go.Add(m_kBtnMailAffix[iItemIndex], i);
            // Icons are created lazily: a button without a UIResIcon under its Tex_icon child gets
            // one from SYSInfoSystem.
            GameObject kResIconObj = m_kBtnMailAffix[iItemIndex].transform.Find("Tex_icon").gameObject;
            UIResIcon kResIcon = kResIconObj.GetComponentInChildren<UIResIcon>();
            if (kResIcon == null)
            {
                kResIcon = SYSInfoSystem.Instance().GetResIcon();
                UIManager.AddChild(kResIconObj, kResIcon.gameObject);
                kResIcon.gameObject.SetActive(true);
            }

            // 设置资源图像
            bool bAttacheHasGain = ((kMail.iGainFlag & (1 << i)) != 0);
            if (kResIcon != null)
            {
                // The first iParam entry is the resource id, or 0 when the list is null or empty.
                kResIcon.SetRes(rAttachment.iType, (rAttachment.iParam == null || rAttachment.iParam.Count <= 0) ? 0 : rAttachment.iParam[0], 0, rAttachment.iCount);
                kResIcon.SetEnable(!bAttacheHasGain);
            }

            if(bAttacheHasGain)
            {
                // A claimed attachment's collider is disabled, so it cannot be clicked again.
                m_kBtnMailAffix[iItemIndex].gameObject.GetComponent<Collider>().enabled =false;
            }
            else
            {
                m_kBtnMailAffix[iItemIndex].gameObject.GetComponent<Collider>().enabled = true;
            }
            ++iItemIndex;
        }
    }

    void OnReturn()
    {
        OnBtnCloseList(null);
    }
    void OnBtnCloseList(GameObject go)
    {

        // Closing is delayed 0.3 seconds while the panel animation plays backwards.
        Invoke("CloseUI", 0.3f);
        
        ResourceMgr.ReplayAnimatioinBackwards(m_kPanelAnimation, 1.5f, false);
    }
    void CloseUI()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_MAIL);
    }

    /// <summary>
    /// Returns to the list; the selected mail id stays as it was.
    /// </summary>
    void OnBtnCloseDetail(GameObject go)
    {
        m_kPanelList.SetActive(true);
        m_kPanelDetail.SetActive(false);
    }

    /// <summary>
    /// Card attachments (type 1) are refused once the card count is within 50 of MAX_CARD_COUNT,
    /// and type 31 when more than 99 weapons exist. Repeat clicks on the same attachment within 5
    /// seconds are dropped, and a negative mail id sends nothing.
    /// </summary>
    void OnBtnAffix(GameObject go)
    {
        int iItemIndex = -1;
        if (!m_kAffixIndex2Go.TryGetValue(go, out iItemIndex))
            return;

        MailData kMail = Singleton<SYSMailSystem>.Instance().GetMail(m_iSelectMailID);
        if (kMail == null || kMail.attachments.Count <= iItemIndex)
            return;

        int iType = kMail.attachments[iItemIndex].iType;
        if (iType == 1 && Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count >= SYSCardSystem.MAX_CARD_COUNT - 50) // 预留50个备触发礼包使用
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.CardCopiesFull);
            return;
        }

        if(iType == 31 && Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Count> 99)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.WeaponFull, 99));
            return;
        }

        ClickAffxRecord kRecord = new ClickAffxRecord();
        kRecord.mailID = m_iSelectMailID;
        kRecord.index = iItemIndex;
        if (m_iSelectMailID >= 0)
        {
            if (m_dClickRecord.ContainsKey(kRecord))
            {
                // A dropped click leaves the stored time alone, so the 5-second window counts from
                // the last accepted click.
                if (Time.time - m_dClickRecord[kRecord] < 5.0f)
                    return;
                else
                    m_dClickRecord[kRecord] = Time.time;
            }
            else
                m_dClickRecord.Add(kRecord, Time.time);

            Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEvent.Ok_Mail_GetAffix, m_iSelectMailID, iItemIndex);
        }
    }

    /// <summary>
    /// The id is stored even when the mail is not found; in that case the panels do not switch.
    /// </summary>
    public void SetSelectMailID(int iMailID)
    {
        m_iSelectMailID = iMailID;
        MailData mail = Singleton<SYSMailSystem>.Instance().GetMail(m_iSelectMailID);
        if (mail == null)
            return;
        // Only an unread mail raises the read event.
        if(mail.iReadFlag == 0)
        {
            Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEvent.Ok_Mail_ReadMail, m_iSelectMailID);
        }
        m_kPanelList.SetActive(false);
        m_kPanelDetail.SetActive(true);

        Singleton<SYSMailSystem>.Instance().SetSelect(Singleton<SYSMailSystem>.Instance().GetMail(m_iSelectMailID));
        refreshDetail();
    }

    /// <summary>
    /// Returns every run of digits as an int; "a12b3" gives [12, 3], and a run too large for int
    /// makes Convert.ToInt32 throw.
    /// </summary>
    List<int> ExtractString(string content)
    {
        //传入一个字符串，返回里面的所有数字
        MatchCollection results = Regex.Matches(content, @"\d+");

        List<int> listReturn = new List<int>();
        foreach (Match m in results)
        {
            listReturn.Add(Convert.ToInt32(m.Groups[0].Value));
        }
        return listReturn;
    }
}

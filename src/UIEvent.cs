using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Panel of a dispatch (adventure) event: holds the event and the dispatched card it belongs to,
/// and plays the event's show steps through its dialogue, letter or picture page (the page a step
/// uses follows from what the step has: a picture, a speaker, or neither). The pages ask for the
/// event's completion; when the server confirms it the panel closes.
/// </summary>
public class UIEvent : MonoBehaviour
{
    public UIAdventureDia m_kDia;
    public UIAdventureMail m_kMail;
    public UIAdventurePic m_kPic;
    public GameObject m_kBtnClose;

    private int m_nEventID = 0;
    private int m_nDispatchGuid = 0;
    private List<string> m_kParams;
    private int m_nCompleteDirty = 0;

    void Start()
    {
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
        m_nCompleteDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_DispatchCompleteEvent);
    }

    void Update()
    {
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_DispatchCompleteEvent);
        if (nDirty != m_nCompleteDirty)
        {
            m_nCompleteDirty = nDirty;
            OnClose(null);
        }
    }

    /// <summary>
    /// Values put into the event's text ({0}, {1}).
    /// </summary>
    public void SetParams(List<string> kParams)
    {
        m_kParams = kParams;
    }

    /// <summary>
    /// Takes the event and starts its first show step.
    /// </summary>
    public void SetAdventureInfo(int nEventID)
    {
        m_nEventID = nEventID;
        CSVEvent.Item kItem = CSVEvent.Instance().GetItem(nEventID);
        if (kItem != null)
        {
            StartEventShow(kItem.nShowID);
        }
    }

    public void SetDispatchGuid(int nGuid)
    {
        m_nDispatchGuid = nGuid;
    }

    /// <summary>
    /// The dispatched card the event belongs to; 0 for the batch result of quick completion.
    /// </summary>
    public int GetDispatchGuid()
    {
        return m_nDispatchGuid;
    }

    public string GetEventName()
    {
        CSVEvent.Item kItem = CSVEvent.Instance().GetItem(m_nEventID);
        return (kItem != null) ? kItem.strName : string.Empty;
    }

    /// <summary>
    /// Whether the event is a big one, whose completion the dispatch screen counts apart.
    /// </summary>
    public bool GetBigEventFlag()
    {
        CSVEvent.Item kItem = CSVEvent.Instance().GetItem(m_nEventID);
        return kItem != null && kItem.nBigFlag == 1;
    }

    /// <summary>
    /// Shows one step of the event on the page it needs.
    /// </summary>
    public void StartEventShow(int nShowID)
    {
        CSVEventShow.Item kShow = CSVEventShow.Instance().GetItem(nShowID);
        if (kShow == null)
        {
            return;
        }
        bool bPic = HasValue(kShow.strPicName);
        bool bDia = !bPic && HasValue(kShow.strNpcName);

        SetPage(m_kPic, bPic);
        SetPage(m_kDia, bDia);
        SetPage(m_kMail, !bPic && !bDia);

        if (bPic && m_kPic != null)
        {
            m_kPic.SetData(nShowID, m_kParams);
        }
        else if (bDia && m_kDia != null)
        {
            m_kDia.SetData(nShowID, m_kParams);
        }
        else if (m_kMail != null)
        {
            m_kMail.SetData(nShowID, m_kParams);
        }
    }

    private static bool HasValue(string strValue)
    {
        return !string.IsNullOrEmpty(strValue) && strValue != "null";
    }

    private static void SetPage(MonoBehaviour kPage, bool bShow)
    {
        if (kPage != null)
        {
            kPage.gameObject.SetActive(bShow);
        }
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Event);
    }
}

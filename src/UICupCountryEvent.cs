/*
 * Receives harassing-event updates through MessageHelper and routes each one to the talk panel or
 * the choice panel by quest type. The listener is added in Start and removed when the object is
 * destroyed, so messages stop reaching SetData once the panel is gone.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class UICupCountryEvent : MonoBehaviour
{
    public UICupCountryEventChoice m_kPanelChoice;
    public UICupCountryEventTalk m_kPanelTalk;

    private CSVCupCountryQuest.Item m_kItem;

    void Start()
    {
        MessageHelper.AddListener<List<int>>(MessageName.MN_CC_UpdateHarassingEvent, SetData);
    }

    void Destroy()
    {
        MessageHelper.RemoveListener<List<int>>(MessageName.MN_CC_UpdateHarassingEvent, SetData);
    }

    void OnDestroy()
    {
        Destroy();
    }

    /// <summary>
    /// 首位为事件表ID，后面为选项序号
    /// </summary>
    /// <param name="kList"></param>
    public void SetData(List<int> kList)
    {
        // An empty list is ignored and leaves the panels as they are.
        if (kList.Count < 1)
            return;

        int nCsvId = kList[0];

        // Both panels are hidden first so that only the one chosen below ends up shown. A type the
        // switch does not handle leaves both hidden.
        m_kPanelChoice.gameObject.SetActive(false);
        m_kPanelTalk.gameObject.SetActive(false);

        m_kItem = CSVCupCountryQuest.Instance().GetItem(nCsvId);
        if (m_kItem == null)
        {
            // A quest id with no table entry closes the whole event UI.
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_CupCountry_Event);
            return;
        }

        switch (m_kItem.nType)
        {
            case (int)EPM_Type.EPM_NotUsedType:
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_CupCountryEvent_Msg_01);
                break;
            case (int)EPM_Type.EPM_Die:
                m_kPanelTalk.SetData(nCsvId);
                break;
            case (int)EPM_Type.EPM_Choice:
                // The full list, id included, is passed on; the choice panel strips the id itself.
                m_kPanelChoice.SetData(kList);
                break;
        }
    }

    void Update()
    {

    }
}

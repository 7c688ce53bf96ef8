/*
 * Runs a guided sequence in which kList holds one button per step and only one is visible at a
 * time. Clicking step i sends StartGuideStep(i) to parent objects and shows step i + 1. Clicking
 * the last step sends its message, then reports the guide type to the server and hides the guide.
 * A click counter also ends the guide once it passes m_nSafeCount, even if the steps are not done.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

public class UIPublicGuide : MonoBehaviour
{

    public List<GameObject> kList;
    int nClickCount;
    GUIDE_TYPE m_eType;

    private const int m_nSafeCount = 5;

    /// <summary>
    /// Hooks every step button to GoStep, then shows only the first, so kList must not be empty.
    /// The guide type is stored for the report FinishGuide sends.
    /// </summary>
    public void Init(GUIDE_TYPE eType)
    {
        for (int i = 0; i < kList.Count; i++)
        {
            kList[i].SetActive(false);
            UIEventListener.Get(kList[i]).onClick += GoStep;
        }
        m_eType = eType;
        this.gameObject.SetActive(true);
        kList[0].SetActive(true);
    }

    void GoStep(GameObject kGo)
    {
        int nIndex = -1;
        for (int i = 0; i < kList.Count; i++)
        {
            if (kGo == kList[i]) { nIndex = i; break; }
        }
        // Every click that reaches here is counted, even one from an object not in kList, before
        // the index is checked.
        nClickCount++;
        if (nIndex < 0)
            return;
        if (nIndex >= kList.Count - 1)
        {
            this.SendMessageUpwards("StartGuideStep", nIndex);
            FinishGuide();
        }
        else
        {
            HideAllBtn();
            ShowStepBtn(nIndex);
        }
    }

    /// <summary>
    /// 结束引导上传信息
    /// </summary>
    void FinishGuide()
    {
        // Tells the server that this guide type is done, then deactivates the object, which also
        // stops Update from calling FinishGuide again.
        CSFinishGuide kGuide = new CSFinishGuide();
        kGuide.prototype = 301;
        kGuide.eGuideType = (int)m_eType;
        Game.Instance().GetNetMsgSender().Send(kGuide, ProtocolType.CS_FINISH_GUIDE);
        this.gameObject.SetActive(false);
    }

    void HideAllBtn()
    {
        for (int i = 0; i < kList.Count; i++)
        {
            kList[i].SetActive(false);
        }
    }

    void ShowStepBtn(int nIndex)
    {
        this.SendMessageUpwards("StartGuideStep", nIndex);
        kList[nIndex + 1].SetActive(true);
    }

    void Update()
    {
        // Once the guide has taken more than 5 clicks, for example a sixth click, it finishes on
        // the next frame.
        if (nClickCount > m_nSafeCount)
        {
            FinishGuide();
        }
    }
}

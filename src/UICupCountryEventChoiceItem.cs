/*
 * Renders one event choice and handles selecting it. SetData reads the choice's cost string and
 * text from the quest item by index, shows the cost icon and amount when there is a cost, and
 * hides the button when the data is incomplete. A click on a choice that costs something checks
 * resources and asks for confirmation. A free choice is marked selected and confirmed after a
 * short delay. Confirming sends the choice index to SYSCupCountrySystem and closes the event UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICupCountryEventChoiceItem : MonoBehaviour
{
    public UILabel m_kLabContent;
    public UITexture m_kTexIcon;
    public UILabel m_kLabCost;
    public GameObject m_kObjSelected;
	public GameObject m_kObjCost;


    private CSVCupCountryQuest.Item m_kItem;
    private int m_nIndex;

    private int m_nCostType;
    private int m_nCostNum;

    public void SetData(CSVCupCountryQuest.Item kItem, int nIndex)
    {
        m_kItem = kItem;
        m_nIndex = nIndex;

        // The list holds the cost type, then the cost amount, then the choice text.
        List<string> kList = GetRewardTypeParam();

        // Returns early and hides the button.
        if (kList.Count < 3)
        {
            this.gameObject.SetActive(false);
            return;
        }
        

        m_kLabContent.text = kList[2];
        // int.Parse throws if either of the first two cost tokens is not an integer.
        m_nCostType = int.Parse(kList[0]);
        m_nCostNum = int.Parse(kList[1]);


        // Cost type 0 hides the cost display and gives the content label the wider line: 235
        // instead of 190.
        if (m_nCostType != 0)
        {
            string strName = SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)m_nCostType);
            RenderUtility.LoadUITexture(m_kTexIcon, strName);
            m_kLabCost.text = m_nCostNum.ToString();
			m_kObjCost.gameObject.SetActive(true);
			m_kLabContent.lineWidth = 190;
        }
        else
        {
            m_kObjCost.gameObject.SetActive(false);
			m_kLabContent.lineWidth = 235;
        }

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 分三个值返回选项的资源消耗
    /// </summary>
    List<string> GetRewardTypeParam()
    {
        string strParam = string.Empty;
        string strCost = string.Empty;

        // Indexes 1 to 6 select a cost and choice pair; any other index keeps both strings empty.
        switch (m_nIndex)
        {
            case 1:
                strCost = m_kItem.strCost1;
                strParam = m_kItem.strChoice1;
                break;
            case 2:
                strCost = m_kItem.strCost2;
                strParam = m_kItem.strChoice2;
                break;
            case 3:
                strCost = m_kItem.strCost3;
                strParam = m_kItem.strChoice3;
                break;
            case 4:
                strCost = m_kItem.strCost4;
                strParam = m_kItem.strChoice4;
                break;
            case 5:
                strCost = m_kItem.strCost5;
                strParam = m_kItem.strChoice5;
                break;
            case 6:
                strCost = m_kItem.strCost6;
                strParam = m_kItem.strChoice6;
                break;
        }

        // Splits on single spaces. A cost of "3 50" with text T gives ["3", "50", T]. An empty
        // cost gives [""] plus T, only two entries, so SetData hides the button.
        string[] strArray = strCost.Split(' ');

        List<string> list = new List<string>();
        for (int i = 0; i < strArray.Length; i++)
            list.Add(strArray[i]);

        list.Add(strParam);

        return list;
    }

    void OnClick()
    {
        OnDoFinishEvent();
    }

    //提示，是否花力量完成该事件
    void OnDoFinishEvent()
    {
        m_kObjSelected.SetActive(false);

        // Only a positive cost goes through the resource check and confirmation; zero or negative
        // costs finish directly.
        if (m_nCostNum > 0)
        {
            string str = Singleton<SYSCupCountrySystem>.Instance().CheckCupCountryResource(m_nCostNum,m_nCostType);
            // An empty string from the check means the resources suffice. Any other string is the
            // message shown to the player.
            if (str == string.Empty)
            {
                string strName = String.Format(ConstString.UI_CupCountry_Harassing05,Singleton<SYSCupCountrySystem>.Instance().GetCupCountryResourceName((ECCRewardGroup)m_nCostType),m_nCostNum);
                GameObject kConfirmMessageBox = Singleton<UIManager>.Instance().ShowConfirmAskUI(strName);
                // Confirm finishes the event; cancel runs OnCloseAskUI, which does nothing.
                kConfirmMessageBox.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnFinishEventConfirm;
                kConfirmMessageBox.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
            }
            else
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(str);
            }
        }
        else
        {
            m_kObjSelected.SetActive(true);
            // The selected mark is shown, and the finish is invoked by name after 0.9 seconds so
            // the mark is visible before the event UI closes.
            Invoke("OnFinishEventConfirm", 0.9f);
        }
    }

    void OnFinishEventConfirm()
    {
        Singleton<SYSCupCountrySystem>.Instance().OnReqFinishEvent(m_nIndex);
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_CupCountry_Event);
    }

    void OnCloseAskUI()
    {
    }
}

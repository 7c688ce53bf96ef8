/*
 * Shows one training type's portrait and its per-level rows, and lets the player switch the card
 * to that type. SetData loads the portrait, grows a pooled row list to the number of rows for the
 * type, fills and stacks the rows, then shows the panel and scrolls it back to the top. OnConfirm
 * takes the card from the operation panel's guid, finds whether the shown type is the card's first
 * or second slot, and either sends the use request or shows a notice and turns on the select
 * panel's effect; in both cases the panel closes.
 */
using UnityEngine;

public class UICardWarriorsDetail : MonoBehaviour
{
    public UICardWarriorsOpreation m_kOperationPanel;

    public UICardWarriorsSelect m_kSelectPanel;

    public UnityEngine.GameObject m_kBtnClose;

    public UILabel m_kLabName;

    public UITexture m_kTexWarrior;

    /// <summary>
    /// Row from the last SetData call; OnConfirm reads its type, so SetData must run before the
    /// confirm button is used.
    /// </summary>
    private CSVSoldireTech.Item m_kCSVItem;

    public UICardWarriorsDetailItem m_kItem;

    public UnityEngine.GameObject m_kGrid;

    public UnityEngine.GameObject m_kBtnUseWarriors;

    public SpringPanel m_kSpring;

    /// <summary>
    /// Pool of cloned rows. It only grows; rows beyond the current type's count are hidden, not
    /// removed.
    /// </summary>
    private System.Collections.Generic.List<UICardWarriorsDetailItem> m_kItemList = new System.Collections.Generic.List<UICardWarriorsDetailItem>();


    private void Start()
    {
        UIEventListener.Get(m_kBtnClose).onClick += this.OnClose;
        UIEventListener.Get(m_kBtnUseWarriors).onClick += this.OnConfirm;
    }

    private void OnClose(UnityEngine.GameObject kGo)
    {
        base.gameObject.SetActive(false);
    }

    public void SetData(CSVSoldireTech.Item kItem)
    {
        if (kItem == null)
        {
            return;
        }

        m_kCSVItem = kItem;
        m_kLabName.text = m_kCSVItem.strName;
        RenderUtility.LoadUITexture(m_kTexWarrior, m_kCSVItem.strTexName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        m_kTexWarrior.MakePixelPerfect();

        // After MakePixelPerfect the scale holds the texture's size, so textures wider than 256
        // are drawn at 500 and all others at 300.
        if (m_kTexWarrior.transform.localScale.x > 256)
        {
            m_kTexWarrior.transform.localScale = new Vector3(500, 500, 1);
        }
        else
        {
            m_kTexWarrior.transform.localScale = new Vector3(300, 300, 1);
        }

        System.Collections.Generic.List<CSVSoldireTech.Item> kCSVList = Singleton<SysTrainingWarrior>.Instance().GetAllCSVItemByType(kItem.nType);

        // Clones only the shortfall: with 3 pooled rows and 5 table rows, 2 are added. The
        // template is hidden so that only the clones show.
        if (m_kItemList.Count < kCSVList.Count)
        {
            int nSpace = kCSVList.Count-m_kItemList.Count;

            m_kItem.gameObject.SetActive(false);

            for (int i = 0;i<nSpace;i++)
            {
                UnityEngine.GameObject tmp = NGUITools.AddChild(m_kGrid,m_kItem.gameObject);
                // A failed clone or a missing component ends SetData here, so the rows are not
                // filled and the panel is not shown or scrolled back.
                if (tmp == null)
                {
                    return;
                }

                UICardWarriorsDetailItem retem = tmp.GetComponent<UICardWarriorsDetailItem>();
                
                if (retem == null)
                {
                    return;
                }

                m_kItemList.Add(retem);
            }
        }



        // The card's training slot of the type shown (1 or 2), as OnConfirm works it out.
        int nIndex = Singleton<SysTrainingWarrior>.Instance().GetWarriorTypeList(Singleton<SYSCardSystem>.Instance().FindOneCard(m_kOperationPanel.GetGuid()).GetCsvId()).IndexOf(kItem.nType) + 1;
        for (int i=0;i<m_kItemList.Count;i++)
        {
            if (i < kCSVList.Count)
            {
                int nGuid = m_kOperationPanel.GetGuid();
                m_kItemList[i].SetData(kCSVList[i], nGuid,nIndex);

                // Each row after the first is placed below the previous row by that row's
                // GetOffset, which is only set by its SetData, so filling and placing happen in
                // one pass.
                if (i > 0)
                {
                    m_kItemList[i].transform.localPosition = m_kItemList[i - 1].transform.localPosition - new Vector3(0, m_kItemList[i - 1].GetOffset(), 0);
                }
            }
            else
            {
                m_kItemList[i].gameObject.SetActive(false);
            }
        }

        base.gameObject.SetActive(true);

        // Setting the spring's target to y 0 and enabling it scrolls the list back to the top on
        // every SetData.
        m_kSpring.target.y = 0;
        m_kSpring.enabled = true;
    }

    private void OnConfirm(GameObject kGo)
    {
        int nGuid = this.m_kOperationPanel.GetGuid();
        Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        if (card == null)
        {
            return;
        }

        System.Collections.Generic.List<int> typeList = Singleton<SysTrainingWarrior>.Instance().GetWarriorTypeList(card.GetCsvId());
        // The card needs both slot types; with fewer than two, nothing is sent and the panel stays
        // open.
        if (typeList.Count < 2)
        {
            return;
        }

        // Slot numbers are 1-based to match GetCardWarriorAdvLevel. If the type matches neither
        // entry, nCurIdx stays 0.
        int nCurIdx = 0;
        if (this.m_kCSVItem.nType == typeList[0])
        {
            nCurIdx = 1;
        }
        else if (this.m_kCSVItem.nType == typeList[1])
        {
            nCurIdx = 2;
        }

        int nWarriorLevel = Singleton<SysTrainingWarrior>.Instance().GetCardWarriorAdvLevel(nGuid, nCurIdx);
        int nCurTechType = this.m_kCSVItem.nType;
        // Looks up this type's row at the card's level in that slot. If there is no row, the type
        // is not reached, so a notice is shown instead of a request.
        CSVSoldireTech.Item item = Singleton<SysTrainingWarrior>.Instance().GetTrainingTechCSVItem(nCurTechType, nWarriorLevel);

        if (item != null)
        {
            int nType = item.nType;
            Singleton <SysTrainingWarrior>.Instance().OnReqUseTrainingWarriors(nGuid, nType);

            base.gameObject.SetActive(false);
        }
        else
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_TrainingText13);
            m_kSelectPanel.PlayFx(true);
            base.gameObject.SetActive(false);
        }
    }
}

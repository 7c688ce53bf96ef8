/*
 * Fills the tip for one awakening talent or skill and remembers the card guid, the row and the
 * branch, so the choose button can send that pick for that card. SetData loads a passive skill by
 * id and shows the choose button only for a free branch; SetSkillData shows given icon, border and
 * texts and always hides that button. Choosing turns the row into a talent level through the
 * card's talent level list, sends the request and hides the tip.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tip of one awakening talent (or skill): its icon, border, name and description. For a talent
/// the player may still choose (a free branch) the choose button asks the server to take it for
/// that row.
/// </summary>
public class UICardJueXingTalentPassiveTip : MonoBehaviour
{
    public UITexture m_kTexIcon;
    public UITexture m_kTexBorder;
    public UILabel m_kLabName;
    public UILabel m_kLabDesc;
    public GameObject m_kBtnChoose;
    public GameObject m_kBtnClose;

    private int m_nGuid = SYSCardSystem.INVALID_GUID;
    private int m_nIndex = 0;
    private int m_nType = 0;

    void Start()
    {
        if (m_kBtnChoose != null)
        {
            UIEventListener.Get(m_kBtnChoose).onClick += OnChoose;
        }
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
    }

    /// <summary>
    /// The talent nSkillID (a passive skill) of row nIndex, branch nType, of card nGuid.
    /// </summary>
    public void SetData(int nGuid, int nSkillID, ETalentButtonType eType, int nIndex, int nType)
    {
        m_nGuid = nGuid;
        m_nIndex = nIndex;
        m_nType = nType;
        CSVPassiveSkill.Item kSkill = CSVPassiveSkill.Instance().GetItem(nSkillID);
        if (kSkill != null)
        {
            // Talents have no border, so the empty border string hides the border texture in
            // ShowSkill.
            ShowSkill("UI/PassiveSkill/" + kSkill.strIconName, string.Empty, kSkill.strName, kSkill.strDesc);
        }
        if (m_kBtnChoose != null)
        {
            m_kBtnChoose.SetActive(eType == ETalentButtonType.ETBT_Free);
        }
        gameObject.SetActive(true);
    }

    public void SetSkillData(string strIcon, string strBorder, string strName, string strDesc)
    {
        ShowSkill(strIcon, strBorder, strName, strDesc);
        if (m_kBtnChoose != null)
        {
            m_kBtnChoose.SetActive(false);
        }
        gameObject.SetActive(true);
    }

    private void ShowSkill(string strIcon, string strBorder, string strName, string strDesc)
    {
        // An empty icon path loads nothing, so the texture from the previous tip stays on show.
        if (m_kTexIcon != null && !string.IsNullOrEmpty(strIcon))
        {
            RenderUtility.LoadUITexture(m_kTexIcon, strIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        }
        if (m_kTexBorder != null)
        {
            // The border is shown only when a path is given, and only then loaded.
            m_kTexBorder.gameObject.SetActive(!string.IsNullOrEmpty(strBorder));
            if (!string.IsNullOrEmpty(strBorder))
            {
                RenderUtility.LoadUITexture(m_kTexBorder, strBorder, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            }
        }
        if (m_kLabName != null)
        {
            m_kLabName.text = strName;
        }
        if (m_kLabDesc != null)
        {
            m_kLabDesc.text = strDesc;
        }
    }

    private void OnChoose(GameObject kGo)
    {
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
        if (kCard == null)
        {
            return;
        }
        // The row index is turned into a talent level here; for example, row 2 with levels [10,
        // 20, 30] sends level 30. A row outside the list sends nothing and leaves the tip open.
        List<int> kLevels = Singleton<SYSJueXing>.Instance().GetCardTalentLevelList(kCard);
        if (m_nIndex < 0 || m_nIndex >= kLevels.Count)
        {
            return;
        }
        Singleton<SYSJueXing>.Instance().OnReqJueXingTalent(m_nGuid, kLevels[m_nIndex], m_nType);
        OnClose(null);
    }

    private void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
    }
}

/*
 * Tip window that holds several panel kinds. Each setter forwards its data to one panel, and
 * closing destroys the whole window. SetTextSimplePos takes a 2D point but keeps the common
 * panel's z.
 */
using UnityEngine;

/// <summary>
///     提示信息
/// </summary>
public class UITip : MonoBehaviour 
{
    // Tip分类
    public UITipWeapon m_kPanelWeapon; //宝具
    /// <summary>
    /// Each setter below fills exactly one of these panels.
    /// </summary>
    public UITipItem m_kPanleItem; //道具
    public UITipSkill m_kPanelSkill; //法术
    public UITipText m_kPanelText; //文本
    public UITipTextSimple m_kPanelTextSimple; //文本
    public UITipBook m_kPanelBook; //天书
    public UITipCommon m_kPanelCommon; //通用

    public UITexture m_kTexBg;
    public GameObject m_kBtnClose;

    void Start()
    {
        UIEventListener.Get(m_kBtnClose).onClick += new UIEventListener.VoidDelegate(CloseTip);
    }

    public void SetWeapon(MagicWeapon kWeapon)
    {
        m_kPanelWeapon.SetTipWeapon(kWeapon);
    }

    public void SetSkill(Card kCard)
    {
        m_kPanelSkill.SetSkill(kCard);
    }

    public void SetPassiveSkill(int nSkillId)
    {
        m_kPanelSkill.SetPassiveSkill(nSkillId);
    }


    public void SetExclusive(CSVMagicWeaponFormula.Item kItem)
    {
        m_kPanelSkill.SetEvclusive(kItem);
    }

    public void SetItem(int nType,int nSubType = -1)
    {
        m_kPanleItem.SetItem(nType,nSubType);
    }

    public void SetText(string strTitle, string strContent)
    {
        m_kPanelText.SetItem(strTitle, strContent);
    }

    public void SetTextSimple(string strContent)
    {
        m_kPanelTextSimple.SetData(strContent);
    }


    public void SetTextSimplePos(Vector2 vec)
    {
        m_kPanelTextSimple.transform.position = new Vector3(vec.x, vec.y, m_kPanelCommon.transform.position.z);
    }

    public void SetBook(int iBookIndex)
    {
        m_kPanelBook.SetBook(iBookIndex);
    }

    public void SetEquipment()
    {
        m_kPanelSkill.SetEquipmentText();
    }

    public void SetCommonTip(string strBroder, string strIcon, string strName, string strDes)
    {
        m_kPanelCommon.SetData(strBroder, strIcon, strName, strDes);
    }

    public void SetCommonTipPos(Vector2 vec)
    {
        m_kPanelCommon.transform.position = new Vector3(vec.x,vec.y,m_kPanelCommon.transform.position.z);
    }

    /// <summary>
    /// When the skill panel is active, the destroy is put off by Invoke with zero delay, so it runs
    /// later rather than inside the click. Otherwise the window is destroyed at once.
    /// </summary>
    public void CloseTip(GameObject kGo)
    {
        if (m_kPanelSkill.gameObject.activeSelf)
        {
            Invoke("CloseUI", 0.0f);
        }
        else
        {
            CloseUI();
        }
    }

    public void CloseUI()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// NGUI calls OnClick when this object itself is clicked, and it closes the tip with no sender.
    /// </summary>
    void OnClick()
    {
        CloseTip(null);
    }

}

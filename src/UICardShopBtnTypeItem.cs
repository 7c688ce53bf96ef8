/*
 * Acts as one tab button in the card shop. SetItemData fixes its shop type, title and click
 * handler. SelectBtn swaps its look between selected and unselected. A click asks the owning
 * UICardShop, which must be assigned to m_kCardShop, to switch to this tab.
 */
using UnityEngine;

public class UICardShopBtnTypeItem : MonoBehaviour
{
    public UICardShop m_kCardShop;

    public UISprite m_kSpriteBg;

    public UILabel m_kLabelTitle;

    public GameObject m_kExtra;

    private ECardShopType m_kShopType;

    public void SetItemData(ECardShopType eShopType)
    {
        m_kShopType = eShopType;
        switch (eShopType)
        {
            case ECardShopType.EST_Card:
                m_kLabelTitle.text = ConstString.UI_CardShop_LotteryTitle01;
                break;
            case ECardShopType.EST_Weapon:
                m_kLabelTitle.text = ConstString.UI_CardShop_LotteryTitle02;
                break;
            case ECardShopType.EST_GodValue:
                m_kLabelTitle.text = ConstString.UI_CardShop_LotteryTitle03;
                break;
        }
        SetVisible(true);
        RefreshUI();
        UIEventListener.Get(base.gameObject).onClick = OnBtnClick;
    }

    /// <summary>
    /// Shows the extra marker only while SYSLotteryCard reports this shop type as part of an
    /// activity.
    /// </summary>
    public void RefreshUI()
    {
        m_kExtra.SetActive(Singleton<SYSLotteryCard>.Instance().IsShopTypeInActivity(m_kShopType));
    }

    private void OnBtnClick(GameObject go)
    {
        m_kCardShop.OnChangeType(m_kShopType);
    }

    /// <summary>
    /// Selected buttons use the icon_button01_tex sprite with a white background and dark text.
    /// Unselected buttons use icon_button02_tex with a dark green background and light text.
    /// </summary>
    public void SelectBtn(bool selected)
    {
        m_kSpriteBg.spriteName = ((!selected) ? "icon_button02_tex" : "icon_button01_tex");
        m_kSpriteBg.color = ((!selected) ? new Color(54f / 255f, 90f / 255f, 81f / 255f, 1f) : new Color(1f, 1f, 1f, 1f));
        m_kLabelTitle.color = ((!selected) ? new Color(253f / 255f, 1f, 238f / 255f, 1f) : new Color(54f / 255f, 36f / 255f, 22f / 255f, 1f));
        m_kLabelTitle.effectColor = ((!selected) ? new Color(0f, 0f, 0f, 1f) : new Color(1f, 243f / 255f, 212f / 255f, 1f));
    }

    public void SetVisible(bool visible)
    {
        base.gameObject.SetActive(visible);
    }
}

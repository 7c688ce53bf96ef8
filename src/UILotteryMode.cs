/*
 * Shows the panel for one draw mode. SetData stores the ECardLotteryType and calls refreshUI,
 * which sets the single and multi draw buttons, currency icons and counts, description text and
 * meter. Update polls the card shop refresh flag and redraws whenever another screen raises it.
 * Pressing a currency icon shows a tip for the matching item while it is held; releasing it
 * destroys the tip.
 */
using UnityEngine;

public class UILotteryMode : MonoBehaviour
{
    public GameObject m_kAnchor;        //面板下的锚点
    public UILotteryModeItem m_kBtnSingle;
    public UILotteryModeItem m_kBtnMulti;
    public UILabel m_kNormalPrice;
    public UILabel m_kFivePrice;

    //神将之路
    public GameObject m_kProgressFx;
    public UISprite m_kSpriteGodValue;
    public UILabel m_kLabelGodValueNum;             //神将  数值%
    public UILabel m_kLabelGodValue;                //神将  数值/100 

    // 货币展示
    public GameObject m_kObjCoin1;      //货币1的ICON
    public GameObject m_kObjCoin2;      //货币2的ICON
    public UITexture m_kTexCoin1;       //货币1
    public UITexture m_kTexCoin2;       //货币2
    public UILabel m_kCoinNum1;         //货币1数量
    public UILabel m_kCoinNum2;         //货币2数量
    public UILabel m_kLabDesc;          // 钥匙抽取介绍
    int m_nSingleCost;                  //单次抽卡花费 
    private ECardLotteryType m_eType;   //类型

    private GameObject m_kTip;              //道具提示

    /// <summary>
    /// Read when the component is constructed, so a flag raised before the first Update still
    /// causes one refresh.
    /// </summary>
    int m_nRefreshFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_CardShopRefreshFlag);

    void Start()
    {
        Singleton<UIManager>.Instance().AddTitleToPanel(m_kAnchor, 0);

        UIEventListener.Get(m_kObjCoin1).onPress += OnShowTip;
        UIEventListener.Get(m_kObjCoin2).onPress += OnShowTip;
    }

    void Update()
    {
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_CardShopRefreshFlag);
        if (nFlag != m_nRefreshFlag)
        {
            refreshUI();
            m_nRefreshFlag = nFlag;
        }
    }

    /// <summary>
    /// Until this is called, m_eType holds its default value and refreshUI follows whichever case
    /// that value matches.
    /// </summary>
    public void SetData(ECardLotteryType eType)
    {
        m_eType = eType;
        refreshUI();
        
    }

    public void refreshUI()
    {
        // The multi button draws 5 for the silver and faction types and 10 for weapons. Weapons
        // show two key counts, silver in slot 1 and gold in slot 2, while the others fill only
        // slot 1. An unmatched type changes no buttons, but the meter below is still updated.
        switch (m_eType)
        {
            case ECardLotteryType.CLT_RMB:
                m_kBtnSingle.Setdata(m_eType, 1);
                m_kBtnMulti.Setdata(m_eType, 5);
                m_kObjCoin1.SetActive(true);
                RenderUtility.LoadUITexture(m_kTexCoin1, "Common/ResouceIcon/Small/icon_small_coin_silver_Tex");
                m_kCoinNum1.text = SYSInfoSystem.Instance().GetSilverCoin().ToString();
                m_kLabDesc.text = ConstString.UI_LOTTERYMODE_PROMPT;
                break;
            case ECardLotteryType.CLT_Wei:
            case ECardLotteryType.CLT_Shu:
            case ECardLotteryType.CLT_Wu:
            case ECardLotteryType.CLT_Qun:  
                m_kBtnSingle.Setdata(m_eType, 1);
                m_kBtnMulti.Setdata(m_eType, 5);
                m_kObjCoin1.SetActive(true);
                RenderUtility.LoadUITexture(m_kTexCoin1, "Common/ResouceIcon/Small/icon_small_coin_gold_Tex");
                m_kCoinNum1.text = SYSInfoSystem.Instance().GetGoldCoin().ToString();
                m_kLabDesc.text = ConstString.UI_LOTTERYMODE_PROMPT;
                break;
            case ECardLotteryType.CLT_Weapon:
                m_kBtnSingle.Setdata(m_eType, 1);
                m_kBtnMulti.Setdata(m_eType, 10);
                m_kObjCoin1.SetActive(true);
                m_kObjCoin2.SetActive(true);
                RenderUtility.LoadUITexture(m_kTexCoin1, "Common/ResouceIcon/Small/icon_small_key_silver_Tex");
                RenderUtility.LoadUITexture(m_kTexCoin2, "Common/ResouceIcon/Small/icon_small_key_gold_Tex");
                m_kCoinNum1.text = SYSInfoSystem.Instance().GetSilverKey().ToString();
                m_kCoinNum2.text = SYSInfoSystem.Instance().GetGoldKey().ToString();
                m_kLabDesc.text = ConstString.UI_LotWeaponDesc01;
                break;
            default:
                break;
        }

        // Same split as the draw screen: 375 gives 3 for the formatted label, "75/100 ", a fill of
        // 0.75 and an effect width of 120 × 0.75 = 90.
        int nLotteryValue = SYSInfoSystem.Instance().GetGodLotteryValue();
        m_kLabelGodValueNum.text = string.Format(ConstString.CardLotteryGodValue, nLotteryValue / 100);
        m_kLabelGodValue.text = nLotteryValue % 100 + "/100 ";
        m_kSpriteGodValue.fillAmount = (float)(nLotteryValue % 100) / 100.0f;
        m_kProgressFx.transform.localScale = new Vector3(120 * m_kSpriteGodValue.fillAmount, m_kProgressFx.transform.localScale.y, m_kProgressFx.transform.localScale.z);
    }

    /// <summary>
    /// Raising the refresh flag as this panel goes away lets the card shop reload its items.
    /// </summary>
    void OnDestroy()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Lottery_Mode);
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_CardShopRefreshFlag); // 回到卡商店后刷新下卡商店的物品
    }

    void OnTitleReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Lottery_Mode);
    }

    void OnShowTip(GameObject kGo, bool bPress)
    {
        // On release, the tip created by the last press is destroyed.
        if (!bPress)
        {
            Destroy(m_kTip);
            return;
        }

        m_kTip = Singleton<UIManager>.Instance().ShowTip();
        if (m_kTip == null)
        {
            return;
        }

        // The tip is placed under the anchor at local z of -20. The item id is chosen by type, and
        // for weapons it depends on which of the two icons was pressed.
        m_kTip.transform.parent = this.m_kAnchor.transform;
        m_kTip.transform.localPosition = new Vector3(0, 0, -20);

        UITip kTip = m_kTip.GetComponent<UITip>();
        if (kTip == null)
        {
            return;
        }
        switch (m_eType)
        {
            case ECardLotteryType.CLT_RMB:
                kTip.SetItem(27);
                break;
            case ECardLotteryType.CLT_Wei:
            case ECardLotteryType.CLT_Shu:
            case ECardLotteryType.CLT_Wu:
            case ECardLotteryType.CLT_Qun:  
                kTip.SetItem(26);
                break;
            case ECardLotteryType.CLT_Weapon:
                if(kGo == m_kObjCoin1)
                    kTip.SetItem(33);
                else
                    kTip.SetItem(34);
                break;
            default:
                break;
        }

    }

}

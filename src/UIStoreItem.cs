/*
 * A single shop entry that fills its textures, labels and price from the shop tables for one item
 * and, on click, asks for confirmation before sending a purchase request. SetData must run first:
 * it stores the store type and row index that OnSendPayRequest and Update later read. Real-money
 * entries read CSVShopMoney, and every other store type reads CSVShop. Card-soul entries go one
 * step further through CSVShopFushang. Update polls the recharge-back dirty flag each frame and
 * refreshes the two recharge-back badges only when that flag changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using sanguoprotocol;

//---------------------UIStoreItem---------------------
public class UIStoreItem : MonoBehaviour
{
    /// <summary>
    /// Row key into CSVShop or CSVShopMoney, depending on m_eStoreType; it stays -1 until SetData
    /// assigns it.
    /// </summary>
    public int m_nIndex = -1;
    /// <summary>
    /// Sent as the second int parameter of the shop buy request. This class only reads it.
    /// </summary>
    public int m_nType = -1;

    public UITexture m_kTexTitle;
    public UITexture m_kTexExtra;
    public UITexture m_kTexCenter;
    public UITexture m_kTexPriceIcon;
    public UITextureNumber m_kTextureNumberTitle;
    public UILabel m_kLabPrice;
    public UITexture m_kTextureRechargeBackFirst;
    public UITexture m_kTextureRechargeBack;
    public UILabel m_kLabLunaCardNotice;
    public BoxCollider m_kBoxCollider;
    public GameObject m_kObjTitle;
    public GameObject m_kObjLunaCard;
    private UIResIcon m_kIconLuna;
    public GameObject m_kObjPrice;

    public UITexture m_kTexBg;

    /// <summary>
    /// Taking the flag when the object is created means Update reacts only to changes made after
    /// that.
    /// </summary>
    public int m_iRechargeDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RechargeBackAsset);

    void Update()
    {
        int iFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RechargeBackAsset);
        // The stored flag is updated after handling, so each change of the recharge-back data is
        // processed once.
        if (m_iRechargeDirtyFlag != iFlag)
        {
            // Recharge-back badges only apply to real-money items that are not the luna card.
            // Every other entry keeps both badges hidden.
            if (m_eStoreType == EStoreType.EST_Money && !m_bIsLunaCard)
            {
                _refreshRechargeBack();
            }
            else
            {
                m_kTextureRechargeBackFirst.gameObject.SetActive(false);
                m_kTextureRechargeBack.gameObject.SetActive(false);
            }
            m_iRechargeDirtyFlag = iFlag;
        }
    }

    /// <summary>
    /// Turning off the collider blocks clicks. The tint is applied to every label, sprite and
    /// texture under the entry, inactive ones included, because of the true argument. The number
    /// title is tinted separately through SetColor.
    /// </summary>
    public void SetEnable(bool bEnable)
    {
        Color org = Color.white;
        Color gray = Color.gray;
        Color color = (bEnable) ? org : gray;

        m_kBoxCollider.enabled = bEnable;

        foreach (UILabel oLabel in gameObject.GetComponentsInChildren<UILabel>(true))
            oLabel.color = color;

        foreach (UISprite oSprite in gameObject.GetComponentsInChildren<UISprite>(true))
            oSprite.color = color;

        foreach (UITexture oTex in gameObject.GetComponentsInChildren<UITexture>(true))
            oTex.color = color;

        m_kTextureNumberTitle.SetColor(color);
    }

    private EStoreType m_eStoreType;
    /// <summary>
    /// Read only in SetData's Vietnamese branch, so SetVieSpFlag has to be called before SetData
    /// for it to take effect.
    /// </summary>
    private bool m_bVieSpFlag = false;

    void OnClick()
    {
        // Each click opens a fresh confirm box and hooks this entry's handlers to it. Confirm
        // leads to OnSendPayRequest and cancel closes the box.
        GameObject goBox = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_Store_Comfirm);
        goBox.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnSendPayRequest;
        goBox.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
    }



    private void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    /// <summary>
    /// Set by SetData; Update reads it to keep the recharge-back badges hidden for the luna card
    /// entry.
    /// </summary>
    private bool m_bIsLunaCard = false;

    private void OnSendPayRequest()
    {
        // For non-money stores the checks run in order: already bought, missing row, not enough
        // money. The first failing check shows its notice (none for a missing row) and stops the
        // purchase.
        if (m_eStoreType != EStoreType.EST_Money)
        {
            if (Singleton<SYSShopSystem>.Instance().GetUsedGoods().Contains(m_nIndex) == true)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.BoughtAlready);

                return;
            }

            CSVShop.Item oItem = CSVShop.Instance().GetItem(m_nIndex);
            if (oItem == null)
                return;

            if (SYSInfoSystem.Instance().GetMoney() < oItem.nPrice)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MoneyNotEnough);

                return;
            }
        }

        if (m_eStoreType != EStoreType.EST_Money)
        {
            GameEvent oGameEvent = new GameEvent();
            // Request payload is [m_nIndex, m_nType].
            oGameEvent.intparam = new List<int>();
            oGameEvent.intparam.Add(m_nIndex);
            oGameEvent.intparam.Add(m_nType);

            if (m_eStoreType == EStoreType.EST_Cardsoul)
            {
                // For card-soul goods the shop row's nCount is used as the key into
                // CSVShopFushang, the same indirection SetData uses.
                int iValue = CSVShop.Instance().GetItem(m_nIndex).nCount;

                CSVShopFushang.Item oFunShang = CSVShopFushang.Instance().GetItem(iValue);
                if (oFunShang == null)
                    return;

                // Blocks the buy when the cards already held plus the bundle would cross the cap
                // with a margin of 50. For example, if MAX_CARD_COUNT were 500 and the row's
                // nCount were 10, holding 440 or more cards refuses the purchase.
                if ((Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count >= SYSCardSystem.MAX_CARD_COUNT - 50-oFunShang.nCount))
                {
 
                            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.CardCopiesFull);
                            return;

                }
            }

            Game.Instance().GetNetMsgSender().Send(oGameEvent, ProtocolType.CS_REQ_SHOP_BUY);
            Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForEvent(23, 0.0f, 5f);
        }
        else
        {
            CSVShopMoney.Item oItem = CSVShopMoney.Instance().GetItem(m_nIndex);
            if (oItem == null)
                return;

            // Luna card purchases go through the luna card activity's own request, not through the
            // money shop request.
            if (oItem.iIsLunaCard == 1)
            {
                int iActivityId = Singleton<SYSActivitySystem>.Instance().GetActivityIDByType(EActivityType.EAT_LunaCard);
                SYSActivityLunaCard sysActivity = (SYSActivityLunaCard)Singleton<SYSActivitySystem>.Instance().GetAcivity(iActivityId);
                sysActivity.RequestBuyLunaCard();
            }
            else
            {
                Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(7006, 0.0f, 5f);

                // For the four channel types listed, the request carries a fixed item index in
                // place of m_nIndex. All other channels send the entry's own index.
                if(Singleton<SdkInterface>.Instance().Data.ChannelType== SdkSource.SelteNor_English_ThirdParty||
                    Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_English_GooglePlay||
                    Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_Thailand_GooglePlay||
                    Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_Thailand_ThirdParty)
                {
                    // 禁用充值
                    Singleton<SYSShopSystem>.Instance().SendBuyMoneyReq(9999, 1," ");
                }
                else
                {
                    Singleton<SYSShopSystem>.Instance().SendBuyMoneyReq(m_nIndex, 1," ");
                }
            }
        }
    }


    /// <summary>
    /// Reads the price icon path from the ini config. When the key is not found it falls back to
    /// the built-in small real-money icon path.
    /// </summary>
    private string GetRealMoneyTex()
    {
        string strTex;
        if (!Singleton<UT_IniConfigSystem>.Instance().Get("CAHFacebook", "MoneyTex", out strTex))
            strTex = "Common/ResouceIcon/Small/icon_realmoney_tex";
        return strTex;
    }

    /// <summary>
    /// Both badges are hidden first, so missing recharge data leaves them off. The first-recharge
    /// badge wins when its activity exists and is open and the player has not recharged yet.
    /// Otherwise the normal badge shows only if its activity is open and CanRechargeBack accepts
    /// this item's index. At most one badge is ever visible.
    /// </summary>
    public void _refreshRechargeBack()
    {
        m_kTextureRechargeBackFirst.gameObject.SetActive(false);
        m_kTextureRechargeBack.gameObject.SetActive(false);
        SCRechargeBackAsset rechargeBackAsset = PlayerData.Instance().GetDataObject<SCRechargeBackAsset>(DataTypeIndex.DTI_RechargeBackAsset);
        if (rechargeBackAsset == null)
            return;
        SYSAcivityBase sysActivityBase = Singleton<SYSActivitySystem>.Instance().GetAcivity(rechargeBackAsset.iFirstActivityID);
        if (sysActivityBase != null && !rechargeBackAsset.bRecharged && sysActivityBase.IsOpen() == true)
        {
            m_kTextureRechargeBackFirst.gameObject.SetActive(true);
        }
        else
        {
            SYSActivityNormalRechargeBack activityNormalRechargeBack = (SYSActivityNormalRechargeBack)Singleton<SYSActivitySystem>.Instance().GetAcivity(rechargeBackAsset.iAcitivityID);
            if (activityNormalRechargeBack != null && activityNormalRechargeBack.IsOpen())
            {
                m_kTextureRechargeBack.gameObject.SetActive(activityNormalRechargeBack.CanRechargeBack(m_nIndex));
            }
        }
    }

    public void SetVieSpFlag(bool flag)
    {
        m_bVieSpFlag = flag;
    }

    /// <summary>
    /// Entries can be reused for different rows, so all per-item display state is reset before
    /// branching. Texture paths, price text and the title number are collected into locals and
    /// applied at the end. The early returns for a missing card-soul or money row skip that final
    /// step, so the textures and labels it sets stay as they were.
    /// </summary>
    public void SetData(EStoreType eType, int nIndex)
    {
        this.m_eStoreType = eType;
        m_nIndex = nIndex;
        m_kTextureRechargeBackFirst.gameObject.SetActive(false);
        m_kTextureRechargeBack.gameObject.SetActive(false);
        string strTex = String.Empty, strTitle = String.Empty, strPriceTex = String.Empty, strPrice = String.Empty, strBg = "UI/Store/bg_Shop1_Tex";
        int iNumberTitle = 0;
        m_kLabLunaCardNotice.text = String.Empty;
        m_kObjTitle.SetActive(true);
        m_kObjLunaCard.SetActive(false);
        m_kObjPrice.SetActive(true);
        this.gameObject.SetActive(true);
        m_bIsLunaCard = false;
        if (m_eStoreType != EStoreType.EST_Money)
        {
            m_kTexExtra.gameObject.SetActive(false);
            CSVShop.Item oItem = CSVShop.Instance().GetItem(m_nIndex);
            if (m_eStoreType == EStoreType.EST_Cardsoul)
            {
                int iId = oItem.nCount;
                CSVShopFushang.Item oCard = CSVShopFushang.Instance().GetItem(iId);
                if (oCard == null)
                    return;
                strTitle = oCard.strPrice;
                strTex = oCard.strMain;
                iNumberTitle = oCard.nCount;
            }
            else
            {
                // Both the center texture and the title texture come from the reward type mapped
                // from the store type. The numeric arguments pick different variants of that
                // resource.
                strTex = SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)Singleton<SYSShopSystem>.Instance().GetRewardTypeByStoreType(m_eStoreType), 1, -1, 0);
                strTitle = SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)Singleton<SYSShopSystem>.Instance().GetRewardTypeByStoreType(m_eStoreType), 0, -1);
                iNumberTitle = oItem.nCount;
            }

            strPriceTex = SYSInfoSystem.Instance().GetResourceTextureName(ERewardType.RT_Money, 0, -1);
            strPrice = oItem.nPrice.ToString();
            m_kTextureNumberTitle.SetNumber(iNumberTitle, -0.24F);

            // Goods already in the used-goods list are greyed out and made unclickable.
            SetEnable(!Singleton<SYSShopSystem>.Instance().GetUsedGoods().Contains(m_nIndex));
        }
        else
        {
            CSVShopMoney.Item oItem = CSVShopMoney.Instance().GetItem(m_nIndex);
            if (oItem == null)
            {
                Debug.LogError("Error Index : " + m_nIndex);
                return;
            }

            strTex = oItem.sCenterIcon;
            strTitle = SYSInfoSystem.Instance().GetResourceTextureName(ERewardType.RT_Money, 0, -1, 0);
            // The title shows the amount without the bonus. For example, nMoneyValue 660 with
            // nExtraMoney 60 displays 600.
            iNumberTitle = oItem.nMoneyValue - oItem.nExtraMoney;
            m_kTextureNumberTitle.SetNumber(iNumberTitle, -0.24F);

            SetEnable(true);

            strPriceTex = GetRealMoneyTex();
            strPrice = oItem.sPriceIcon;

            // The table uses the literal string "null" to mean that the row has no extra icon.
            if (oItem.sExtraIcon != "null")
            {
                m_kTexExtra.gameObject.SetActive(true);
                m_kTexExtra.MakePixelPerfect();
                RenderUtility.LoadUITexture(m_kTexExtra, ("UI/Store/" + oItem.sExtraIcon), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            }

            // luna卡初始化
            if (oItem.iIsLunaCard == 1)
            {
                m_bIsLunaCard = true;
                // 壹佰元宝
                if (m_kIconLuna == null)
                {
                    m_kIconLuna = SYSInfoSystem.Instance().GetResIcon();
                    m_kIconLuna.transform.parent = m_kObjLunaCard.transform;
                    m_kIconLuna.transform.localPosition = new Vector3(65f, -30f, -5f);
                    m_kIconLuna.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                }

                ResData rd = new ResData();
                rd.nType = (int)ERewardType.RT_Item;
                rd.nParam1 = 1;
                rd.nCount = 100;
                m_kIconLuna.SetResData(rd);

                strBg = "UI/Store/bg_Shop2_Tex";
                int iActivityId = Singleton<SYSActivitySystem>.Instance().GetActivityIDByType(EActivityType.EAT_LunaCard);
                CSVActivity.Item csvActivity = CSVActivity.Instance().GetItem(iActivityId);
                // If the luna card activity has no CSVActivity row, the whole entry is hidden.
                if (csvActivity != null)
                {
                    m_kObjTitle.SetActive(false);
                    m_kObjLunaCard.SetActive(true);
                    strPrice = oItem.fActualPrice.ToString();
                    SCLunaCardData lunaCardData = null;
                    SCLunaCardAsset lunaCardAsset = PlayerData.Instance().GetDataObject<SCLunaCardAsset>(DataTypeIndex.DTI_LunaCardAsset);
                    if (lunaCardAsset != null)
                    {
                        // Takes the first card record whose activity id matches the luna card
                        // activity.
                        foreach (SCLunaCardData item in lunaCardAsset.kLunaCardDatas)
                        {
                            if (iActivityId == item.iActivityID)
                            {
                                lunaCardData = item;
                                break;
                            }
                        }
                        // luna卡购买状态
                        if (lunaCardData != null)
                        {
                            int iCount = 0;
                            if (lunaCardData.bPaid == true)
                            {
                                // Integer division gives whole days left, rounded down. With
                                // DAY_SECOND seconds per day, 3.5 days remaining displays 3.
                                iCount = (int)(lunaCardData.iCDEndTime - Singleton<UT_TimeSystem>.Instance().GetServerTime()) / UT_TimeSystem.DAY_SECOND;
                                m_kLabLunaCardNotice.text = string.Format(ConstString.UI_ActivityNotice03, iCount);
                                // While the card is paid, the notice with the remaining days
                                // replaces the price.
                                m_kObjPrice.SetActive(false);
                            }
                            else
                            {
                                m_kLabLunaCardNotice.text = String.Empty;
                                m_kObjPrice.SetActive(true);
                            }
                        }
                    }
                }
                else
                    gameObject.SetActive(false);
            }
            else
            {
                m_bIsLunaCard = false;
                _refreshRechargeBack();
            }
        }


        // Empty paths and the table's "null" hide the center texture. LoadUITexture is still
        // called with that path.
        if (strTex == String.Empty || strTex == "null")
            m_kTexCenter.gameObject.SetActive(false);
        else
            m_kTexCenter.gameObject.SetActive(true);

        RenderUtility.LoadUITexture(m_kTexCenter, strTex, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

        RenderUtility.LoadUITexture(m_kTexTitle, strTitle, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

        RenderUtility.LoadUITexture(m_kTexBg, strBg, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

        // Card-soul titles keep their native pixel size. All other titles are forced to a 90 by 90
        // scale.
        if (m_eStoreType == EStoreType.EST_Cardsoul)
            m_kTexTitle.MakePixelPerfect();
        else
            m_kTexTitle.transform.localScale = new Vector3(90f, 90f, 1f);
        
        RenderUtility.LoadUITexture(m_kTexPriceIcon, strPriceTex, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        m_kLabPrice.text = strPrice;
        m_kTexPriceIcon.gameObject.SetActive(true);
        // The price icon's x offset depends on the SDK language. Vietnamese can also hide the icon
        // entirely when m_bVieSpFlag is set.
        switch (Singleton<SdkInterface>.Instance().Data.Language)
        {
            case RegionLanguage.Vietnam:
                if (m_bVieSpFlag == true)
                    m_kTexPriceIcon.gameObject.SetActive(false);
                
                m_kTexPriceIcon.transform.localPosition = new Vector3(-55f, -141f, -1f);
                break;

            case RegionLanguage.Japanese:
            case RegionLanguage.Korean:
            case RegionLanguage.Thailand:
            case RegionLanguage.English:
                m_kTexPriceIcon.transform.localPosition = new Vector3(-55f, -141f, -1f);
                break;

            default:
                m_kTexPriceIcon.transform.localPosition = new Vector3(-34f, -141f, -1f);
                break;
        }

        // Setting the number again here means every path that reaches the end shows the title
        // number, including the luna card path, which never calls SetNumber itself.
        m_kTextureNumberTitle.SetNumber(iNumberTitle, -0.24F);
        m_kTextureNumberTitle.gameObject.SetActive(true);
    }
}

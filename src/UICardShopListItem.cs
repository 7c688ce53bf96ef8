/*
 * Drives one entry in the card shop list. SetInitData fixes the lottery type and count type, then
 * sets the title, the background and which buy buttons show. UpdateParam is then called with a
 * two-entry price menu; it refreshes the activity badges and price icons and caches whether each
 * draw is affordable. Start wires press handlers to the activity badges, click handlers to the
 * three buy buttons, and a click on the entry itself to the pool preview. OnBuy reads the flags
 * that RefreshPrice stored, so UpdateParam must run before a purchase click gives a correct
 * result.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UICardShopListItem : MonoBehaviour
{
    /// <summary>
    /// Owning shop panel; its OnConfirm is the callback handed to the five-draw confirmation
    /// dialog.
    /// </summary>
    public UICardShop m_kCardShop;
    public UILabel m_kLabTitle;
    public UITexture m_kTexBg;
    /// <summary>
    /// Container for the activity badges, hidden when no activity is open for this lottery type.
    /// </summary>
    public GameObject m_kObjExtra;
    public GameObject m_kObjActivity1;
    public GameObject m_kObjActivity2;
    /// <summary>
    /// Separator shown only when both activity badges are visible.
    /// </summary>
    public GameObject m_kObjLines;
    public UILabel m_kLabActivity1;
    public UILabel m_kLabActivity2;
    public GameObject m_kBtnBuyOne;
    public GameObject m_kBtnBuyFive;
    public UILabel m_kLabBuyOne;
    public UILabel m_kLabBuyFive;

    /// <summary>
    /// Single button that replaces the one and five buttons for CLT_Weapon entries; its draw count
    /// comes from m_kLotteryCountType.
    /// </summary>
    public GameObject m_kBtnBuyWeapon;
    public UITexture m_kTexBox;
    public UITexture m_kTexWeaponPrice;
    public UILabel m_kLabWeaponPrice;

    /// <summary>
    /// Effect shown only on the Normal entry while free draws remain.
    /// </summary>
    public GameObject m_kFx;
    public UITexture m_kTexPriceOne;
    public UITexture m_kTexPriceFive;
    public UILabel m_kLabPriceOne;
    public UILabel m_kLabPriceFive;

    private ECardLotteryType m_kLotteryType = ECardLotteryType.CLT_None; // 当前抽卡类型
    private ECardLotteryCountType m_kLotteryCountType = ECardLotteryCountType.CLCT_None; // 当前抽卡个数类型
    /// <summary>
    /// Open activities found for the current lottery type, at most one of each kind; SetActivity
    /// clears and refills them on each UpdateParam.
    /// </summary>
    private SYSActivityExtraReward m_kOpenActExtra = null;
    private SYSActivityAccumulation m_kOpenActAccumu = null;
    /// <summary>
    /// Both flags are written by RefreshPrice and only read by IsCostResEnough, so they reflect the
    /// resources held at the last refresh.
    /// </summary>
    private bool m_bResEnoughSingleLottery = false; // 当前抽卡的单抽玩家资源是否足够
    private bool m_bResEnoughMutiLottery = false; // 当前抽卡的五连抽玩家资源是否足够
    bool m_bRemainTimeOver = false;
    private List<SYSAcivityBase> m_lActivityBase = new List<SYSAcivityBase>(); // 开启的活动
    /// <summary>
    /// Filled in fixed order, extra reward first and accumulation second; OnShowLotteryTips picks
    /// the id by badge position from this order.
    /// </summary>
    private List<int> m_lOpenActIds = new List<int>(); // 当前抽卡类型开启的活动ID
   
    /// <summary>
    /// Kept from press to release so the release can close the same tip.
    /// </summary>
    private UITip m_kTip = null; // 限时活动提示

    /// <summary>
    /// Draw counts written into the button labels; Milt_Card is also the second format argument of
    /// the free-draw text.
    /// </summary>
    private const int Single_Lottery = 1;
    private const int Milt_Card = 5;
    private const int Milt_Weapon = 10;
    private const int Total_Free_Count = 5; // 总的免费次数
    /// <summary>
    /// All three buy buttons share OnBuy, which tells them apart by the lottery type and the sender
    /// object.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(m_kObjActivity1).onPress = OnShowLotteryTips;
        UIEventListener.Get(m_kObjActivity2).onPress = OnShowLotteryTips;
        UIEventListener.Get(m_kBtnBuyOne).onClick = OnBuy;
        UIEventListener.Get(m_kBtnBuyFive).onClick = OnBuy;
        UIEventListener.Get(m_kBtnBuyWeapon).onClick = OnBuy;
        UIEventListener.Get(gameObject).onClick = OnShowLotteryPool;
    }
    
    /// <summary>
    /// The types are stored first because GetTitleByType and GetTexNameByCountry read
    /// m_kLotteryCountType for weapon entries. If CSVLotteryType has no row for the type, it
    /// returns before any UI change and the object is not activated, though both fields are already
    /// set. With the default CLCT_None, a weapon entry gets an empty title and an empty background
    /// name.
    /// </summary>
    public void SetInitData(ECardLotteryType eLotType, ECardLotteryCountType eLotCountType = ECardLotteryCountType.CLCT_None)
    {
        m_kLotteryType = eLotType;
        m_kLotteryCountType = eLotCountType;
        var table = CSVLotteryType.Instance().GetItem((int)m_kLotteryType);
        if (table == null)
        {
            return;
        }
        m_kLabTitle.text = GetTitleByType(m_kLotteryType);
        string texName = GetTexNameByCountry(m_kLotteryType);
        RenderUtility.LoadUITexture(m_kTexBg, texName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        InitBtnsState(eLotType, eLotCountType);
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Sets the labels to counts 1 and 5, then shows either the pair of card buttons or only the
    /// weapon button. The Normal type narrows to the single button, centred with its price hidden.
    /// The weapon type picks a box icon by count and disables the entry's BoxCollider, so the entry
    /// body stops taking clicks. Paid and faction types keep both buttons.
    /// </summary>
    private void InitBtnsState(ECardLotteryType eLotType, ECardLotteryCountType eLotCountType)
    {
        m_kLabBuyOne.text = string.Format(ConstString.UI_CardShop_LotteryCount, Single_Lottery);
        m_kLabBuyFive.text = string.Format(ConstString.UI_CardShop_LotteryCount, Milt_Card);
        bool bWeapon = eLotType == ECardLotteryType.CLT_Weapon;
        m_kBtnBuyOne.SetActive(!bWeapon);
        m_kBtnBuyFive.SetActive(!bWeapon);
        m_kBtnBuyWeapon.SetActive(bWeapon);
        switch (eLotType)
        {
            case ECardLotteryType.CLT_Normal:
                ShowOneBtn(true);
                SetCenter(m_kLabBuyOne.gameObject);
                m_kTexPriceOne.gameObject.SetActive(false);
                m_kLabPriceOne.gameObject.SetActive(false);
                break;
            case ECardLotteryType.CLT_Weapon:
                if (eLotCountType == ECardLotteryCountType.CLCT_Once)
                {
                    RenderUtility.LoadUITexture(m_kTexBox, "UI/CardShop/icon_LotWeaponCenter04_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                else if (eLotCountType == ECardLotteryCountType.CLCT_Tenth)
                {
                    RenderUtility.LoadUITexture(m_kTexBox, "UI/CardShop/icon_LotWeaponCenter03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                gameObject.GetComponent<BoxCollider>().enabled = false;
                break;
            case ECardLotteryType.CLT_RMB:
            case ECardLotteryType.CLT_Wei:
            case ECardLotteryType.CLT_Shu:
            case ECardLotteryType.CLT_Wu:
            case ECardLotteryType.CLT_Qun:
                break;
        }
    }
    /// <summary>
    /// Shows exactly one of the one and five buttons and moves it to local x = 0.
    /// </summary>
    private void ShowOneBtn(bool isOnceLotteryBtnShow)
    {
        if (isOnceLotteryBtnShow)
        {
            m_kBtnBuyOne.SetActive(true);
            m_kBtnBuyFive.SetActive(false);
            SetCenter(m_kBtnBuyOne);
        }
        else
        {
            m_kBtnBuyOne.SetActive(false);
            m_kBtnBuyFive.SetActive(true);
            SetCenter(m_kBtnBuyFive);
        }
       
    }
    /// <summary>
    /// Keeps y and z and zeroes local x; e.g. (120, -40, 0) becomes (0, -40, 0).
    /// </summary>
    private void SetCenter(GameObject go)
    {
        Vector3 pos = go.transform.localPosition;
        go.transform.localPosition = new Vector3(0, pos.y, pos.z);
    }

    #region Activity
    // 获取是否在活动列表中开启
    private void SetActivity()
    {
        // Both slots are reset first so an activity that has closed since the last refresh drops
        // out. When two open activities share a kind, the later id in the list overwrites the
        // earlier one.
        m_kOpenActExtra = null;
        m_kOpenActAccumu = null;
        foreach (var iter in Singleton<SYSLotteryCard>.Instance().GetOpenActivityIdsByLotType(m_kLotteryType))
        {
            var act = Singleton<SYSActivitySystem>.Instance().GetAcivity(iter);
            if (act.m_iAcivityType == (int)EActivityType.ExtraReward)
            {
                m_kOpenActExtra = Singleton<SYSActivitySystem>.Instance().GetAcivity(iter) as SYSActivityExtraReward;
            }
            else if (act.m_iAcivityType == (int)EActivityType.Accumulation)
            {
                m_kOpenActAccumu = Singleton<SYSActivitySystem>.Instance().GetAcivity(iter) as SYSActivityAccumulation;
            }
        }
        // The list is rebuilt so its order matches the badges: case 2 of UpdateParam labels badge
        // 1 extra and badge 2 accumulation.
        m_lOpenActIds.Clear();
        if (m_kOpenActExtra != null)
        {
            m_lOpenActIds.Add(m_kOpenActExtra.m_iAcivityID);
        }
        if (m_kOpenActAccumu != null)
        {
            m_lOpenActIds.Add(m_kOpenActAccumu.m_iAcivityID);
        }
    }
    #endregion

    #region UpdateParam
    /// <summary>
    /// lPriceMenu is expected as [single-draw price, multi-draw price], each a resource type and
    /// amount. The badge layout follows the number of open activities. Zero hides the badge area.
    /// One shows only the first badge, labelled with whichever kind is open. Two shows both badges
    /// plus the separator.
    /// </summary>
    public void UpdateParam(List<KeyValuePair<ERewardType, int>> lPriceMenu)
    {
        SetActivity();
        switch (m_lOpenActIds.Count)
        {
            case 0:
                m_kObjExtra.SetActive(false);
                break;
            case 1:
                m_kObjExtra.SetActive(true);
                m_kObjLines.SetActive(false);
                m_kObjActivity1.SetActive(true);
                m_kObjActivity2.SetActive(false);
                if (m_kOpenActExtra != null)
                {
                    m_kLabActivity1.text = ConstString.UI_CardShop_ActivityExtra;
                }
                else if (m_kOpenActAccumu != null)
                {
                    m_kLabActivity1.text = ConstString.UI_CardShop_ActivityAccunmu;
                }
                else
                {
                    Debug.LogError("Please Check m_lOpenActIds");
                }
                break;
            case 2:
                m_kObjExtra.SetActive(true);
                m_kObjLines.SetActive(true);
                m_kObjActivity1.SetActive(true);
                m_kObjActivity2.SetActive(true);
                m_kLabActivity1.text = ConstString.UI_CardShop_ActivityExtra;
                m_kLabActivity2.text = ConstString.UI_CardShop_ActivityAccunmu;
                break;
            default:
                Debug.LogError("Please Check m_lOpenActIds");
                break;
        }
        // Runs after the badge switch in every case, so the affordability flags are refreshed on
        // each call.
        RefreshPrice(lPriceMenu);
    }

    // 刷新价格
    private void RefreshPrice(List<KeyValuePair<ERewardType, int>> lPriceMenu)
    {
        // Ignores lPriceMenu. A single draw is allowed while the free counter is above zero, and
        // the multi-draw flag is forced false. The free text receives the remaining count and 5;
        // e.g. with 3 left the format gets (3, 5).
        if (m_kLotteryType == ECardLotteryType.CLT_Normal) // 普通抽卡类型为免费抽卡
        {
            m_bResEnoughSingleLottery = SYSInfoSystem.Instance().GetFreeLotteryCount() > 0;
            m_bResEnoughMutiLottery = false;
            if (m_bResEnoughSingleLottery)
            {
                m_kFx.SetActive(true);
                m_kLabBuyOne.text = string.Format(ConstString.UI_CardShop_Free, SYSInfoSystem.Instance().GetFreeLotteryCount(), Milt_Card);
            }
            else
            {
                m_kFx.SetActive(false);
                m_kLabBuyOne.text = ConstString.UI_CardShop_FreeOver;
            }
        }
        else
        {
            string priceSingleTex = string.Empty;
            string priceMutiTex = string.Empty;
            int priceSingleValue = 0;
            int priceMutiValue = 0;
            // Paid types need exactly two entries. Any other count logs and returns, leaving both
            // flags and all price labels as the previous call set them.
            if (lPriceMenu.Count == 2)
            {
                priceSingleTex = SYSInfoSystem.Instance().GetResourceTextureName(lPriceMenu[0].Key);
                priceMutiTex = SYSInfoSystem.Instance().GetResourceTextureName(lPriceMenu[1].Key);
                priceSingleValue = lPriceMenu[0].Value;
                priceMutiValue = lPriceMenu[1].Value;
            }
            else
            {
                Debug.LogError("Please Check PriceMenu");
                return;
            }
            // A draw counts as affordable when the amount held is at least the price; e.g. 300
            // held against a price of 300 is enough, 299 is not.
            m_bResEnoughSingleLottery = SYSInfoSystem.Instance().GetResourceNum(lPriceMenu[0].Key) >= lPriceMenu[0].Value;
            m_bResEnoughMutiLottery = SYSInfoSystem.Instance().GetResourceNum(lPriceMenu[1].Key) >= lPriceMenu[1].Value;
            // A weapon entry shows only the price matching its count type: the single-draw pair
            // for Once and the multi-draw pair for Tenth. The icon is hidden before its texture is
            // swapped and shown again afterwards.
            if (m_kLotteryType == ECardLotteryType.CLT_Weapon)
            {
                m_kTexWeaponPrice.gameObject.SetActive(false);
                if (m_kLotteryCountType == ECardLotteryCountType.CLCT_Once)
                {
                    m_kLabWeaponPrice.text = priceSingleValue.ToString();
                    RenderUtility.LoadUITexture(m_kTexWeaponPrice, priceSingleTex, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                else if (m_kLotteryCountType == ECardLotteryCountType.CLCT_Tenth)
                {
                    m_kLabWeaponPrice.text = priceMutiValue.ToString();
                    RenderUtility.LoadUITexture(m_kTexWeaponPrice, priceMutiTex, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                m_kTexWeaponPrice.gameObject.SetActive(true);
            }
            else
            {
                RenderUtility.LoadUITexture(m_kTexPriceOne, priceSingleTex, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                RenderUtility.LoadUITexture(m_kTexPriceFive, priceMutiTex, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                m_kLabPriceOne.text = priceSingleValue.ToString();
                m_kLabPriceFive.text = priceMutiValue.ToString();
                // Silver and gold coin prices use a larger icon placed lower, with the number
                // shifted right; other resource types use the smaller layout. Each button is laid
                // out separately because the two prices may use different resources.
                if (lPriceMenu[0].Key == ERewardType.RT_SilverCoin || lPriceMenu[0].Key == ERewardType.RT_GoldCoin)
                {
                    m_kTexPriceOne.transform.localPosition = new Vector3(-38, 1, -2);
                    m_kTexPriceOne.transform.localScale = new Vector3(48, 48, 1);
                    m_kLabPriceOne.transform.localPosition = new Vector3(-24.4f, -8.9f, -9);
                }
                else
                {
                    m_kTexPriceOne.transform.localPosition = new Vector3(-38, 4, -2);
                    m_kTexPriceOne.transform.localScale = new Vector3(45, 45, 1);
                    m_kLabPriceOne.transform.localPosition = new Vector3(-38, -13f, -9);
                }
                if (lPriceMenu[1].Key == ERewardType.RT_SilverCoin || lPriceMenu[1].Key == ERewardType.RT_GoldCoin)
                {
                    m_kTexPriceFive.transform.localPosition = new Vector3(-38, 1, -2);
                    m_kTexPriceFive.transform.localScale = new Vector3(48, 48, 1);
                    m_kLabPriceFive.transform.localPosition = new Vector3(-24.4f, -8.9f, -9);
                }
                else
                {
                    m_kTexPriceFive.transform.localPosition = new Vector3(-38, 4, -2);
                    m_kTexPriceFive.transform.localScale = new Vector3(45, 45, 1);
                    m_kLabPriceFive.transform.localPosition = new Vector3(-38, -13f, -9);
                }
            }
        }
    }
    #endregion

    #region Opearate
    /// <summary>
    /// A press shows a tip just above the pressed badge, and the release closes it. Badge 1 reads
    /// m_lOpenActIds[0] and badge 2 reads [1]; badge 2 is visible only when UpdateParam found two
    /// ids. Text is set only when CSVActivity has a row for the id.
    /// </summary>
    private void OnShowLotteryTips(GameObject go, bool press)
    {
        if (press)
        {
            var obj = Singleton<UIManager>.Instance().ShowTip();
            if (obj == null)
            {
                return;
            }
            m_kTip = obj.GetComponent<UITip>();
            // Keeps the tip's own z so its depth does not change, and lifts it 0.35 world units
            // above the badge.
            m_kTip.transform.position = new Vector3(go.transform.position.x, go.transform.position.y + 0.35f,
                                                         m_kTip.transform.position.z);
            int ActivityId = 0;
            if (go == m_kObjActivity1)
            {
                ActivityId = m_lOpenActIds[0];
            }
            else if (go == m_kObjActivity2)
            {
                ActivityId = m_lOpenActIds[1];
            }
            else
            {
                return;
            }

            CSVActivity.Item item = CSVActivity.Instance().GetItem(ActivityId);
            if (item != null)
            {
                m_kTip.SetText(item.strDefaultTitle, item.strTip);
            }
        }
        else
        {
            if (m_kTip != null)
            {
                m_kTip.CloseTip(null);
            }
        }
    }
    // 是否达到抽卡类型的价格
    private bool IsCostResEnough(bool isSingleLottery)
    {
        // Uses only the cached flags from RefreshPrice, with no fresh resource lookup. On false it
        // posts the not-enough notice before returning.
        bool res = isSingleLottery ? m_bResEnoughSingleLottery : m_bResEnoughMutiLottery;
        if (!res)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_LotCard_NoCount);
        }
        return res;
    }
    
    // 点击几连抽的响应
    private void OnBuy(GameObject go)
    {
        bool once = true;
        // Broadcast before any check, so listeners receive the type even when the purchase is then
        // refused.
        MessageHelper.Broadcast(MessageName.MN_LotteryTypeChange, (int)m_kLotteryType); // 存储当前抽卡的类型
        if (m_kLotteryType == ECardLotteryType.CLT_Weapon)
        {
            // For weapons the count comes from the entry's count type, since each weapon entry has
            // only one button.
            once = m_kLotteryCountType == ECardLotteryCountType.CLCT_Once;
            if (!IsCostResEnough(once))
            {
                return;
            }
            // Runs only after the cost check has passed; a false result stops before any screen
            // opens.
            if (!Singleton<SYSLotteryCard>.Instance().CheckWeapon(once))
            {
                return;
            }
            
            var go2 = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_LotteryWeapon, false, -1, -1);
            // UI层级需要置上
            go2.transform.localPosition += new Vector3(0, 0, -1);
            UILotteryWeapon uiWeapon = go2.GetComponent<UILotteryWeapon>();
            if (uiWeapon == null)
            {
                return;
            }
            ELotterWeaponType eWeaponType;
            string soundPath = string.Empty;
            // Once maps to ELW_One with the single-draw sound; every other count type maps to
            // ELW_Ten with the multiple-draw sound.
            if (once)
            {
                eWeaponType = ELotterWeaponType.ELW_One;
                soundPath = "UIAudio/MWSingle";
            }
            else
            {
                eWeaponType = ELotterWeaponType.ELW_Ten;
                soundPath = "UIAudio/MWMultiple";
            }
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, soundPath, false, 1.0f);
            // The sound starts before the weapon screen receives its draw type.
            uiWeapon.SetData((int)eWeaponType);
        }
        else
        {
            // Card entries tell a single draw from a five-draw by the button that sent the click.
            once = go == m_kBtnBuyOne;
            if (!IsCostResEnough(once))
            {
                return;
            }
            if (!Singleton<SYSLotteryCard>.Instance().CheckCard(once))
            {
                return;
            }
            // A single draw broadcasts a count of 1 and opens the card lottery screen at once. A
            // five-draw first asks for confirmation and hands off to the shop's OnConfirm, with no
            // count broadcast here.
            if (once)
            {
                MessageHelper.Broadcast(MessageName.MN_LotteryTimesChange, Single_Lottery);
                Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_LOTTERY_CARD, true, -1, -1);
            }
            else
            {
                Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.BUY_FIVE_CARDS, m_kCardShop.OnConfirm, null);
            }
        }
    }
    // 预览
    private void OnShowLotteryPool(GameObject go)
    {
        // No preview for weapon entries, or when the SDK language is Japanese. Otherwise it opens
        // the card photo screen in card mode with this lottery type passed as an int.
        if (m_kLotteryType == ECardLotteryType.CLT_Weapon)
        {
            return;
        }
		RegionLanguage lang = Singleton<SdkInterface>.Instance().Data.Language;
        if (lang == RegionLanguage.Japanese)
        {
            return;
        }
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CardPhoto, (int)UI_CARD_POTO_TYPE.UI_CP_Card, (int)m_kLotteryType);
    }
    #endregion

    #region CommonFunction
    /// <summary>
    /// Maps the lottery type to a background texture path. A weapon entry picks by count type and
    /// gets an empty string for CLCT_None, as does any type not listed.
    /// </summary>
    private string GetTexNameByCountry(ECardLotteryType eType)
    {
        string strTexName = string.Empty;
        switch (eType)
        {
            case ECardLotteryType.CLT_Normal:
                strTexName = "UI/CardShop/Bg_Free_Tex";
                break;
            case ECardLotteryType.CLT_RMB:
                strTexName = "UI/CardShop/Bg_Diamond_Tex";
                break;
            case ECardLotteryType.CLT_Weapon:
                if (m_kLotteryCountType == ECardLotteryCountType.CLCT_Once)
                {
                    strTexName = "UI/CardShop/Bg_Zhanqi01_Tex";
                }
                else if (m_kLotteryCountType == ECardLotteryCountType.CLCT_Tenth)
                {
                    strTexName = "UI/CardShop/Bg_Zhanqi02_Tex";
                }
                break;
            case ECardLotteryType.CLT_Wei:
                strTexName = "UI/CardShop/Bg_Wei_Tex";
                break;
            case ECardLotteryType.CLT_Shu:
                strTexName = "UI/CardShop/Bg_Shu_Tex";
                break;
            case ECardLotteryType.CLT_Wu:
                strTexName = "UI/CardShop/Bg_Wu_Tex";
                break;
            case ECardLotteryType.CLT_Qun:
                strTexName = "UI/CardShop/Bg_Qun_Tex";
                break;
        }
        return strTexName;
    }

    /// <summary>
    /// Same mapping shape as the texture lookup: an empty title for unlisted types and for weapon
    /// entries whose count type is neither Once nor Tenth.
    /// </summary>
    private string GetTitleByType(ECardLotteryType eType)
    {
        string strTitle = string.Empty;
        switch (eType)
        {
            case ECardLotteryType.CLT_Normal:
                strTitle = ConstString.UI_CardShop_LotteryFree;
                break;
            case ECardLotteryType.CLT_Weapon:
                if (m_kLotteryCountType == ECardLotteryCountType.CLCT_Once)
                {
                    strTitle = ConstString.UI_CardShop_Title07;
                }
                else if (m_kLotteryCountType == ECardLotteryCountType.CLCT_Tenth)
                {
                    strTitle = ConstString.UI_CardShop_Title08;
                }
                break;
            case ECardLotteryType.CLT_RMB:
                strTitle = ConstString.UI_CardShop_LotteryDiamond;
                break;
            case ECardLotteryType.CLT_Wei:
                strTitle = ConstString.UI_CardShop_LotteryWei;
                break;
            case ECardLotteryType.CLT_Shu:
                strTitle = ConstString.UI_CardShop_LotteryShu;
                break;
            case ECardLotteryType.CLT_Wu:
                strTitle = ConstString.UI_CardShop_LotteryWu;
                break;
            case ECardLotteryType.CLT_Qun:
                strTitle = ConstString.UI_CardShop_LotteryQun;
                break;
        }
        return strTitle;
    }
    #endregion
}

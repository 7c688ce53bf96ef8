/*
 * Sets up one lottery option tile from a lottery type and a draw multiplier, then handles clicks
 * on it. Setdata reads the row for the type from CSVLotteryType, picks a price icon and a price
 * from the player's coins or keys, and computes an extra-reward count. That count then picks the
 * background, title, center art and gift icon. OnClick checks capacity and funds against the
 * m_fPrice and m_nMilt that Setdata stored, so Setdata must run first. Weapon draws open the
 * weapon screen directly. Card draws switch screens at once, or, after confirmation, send a
 * request and wait for the lottery system's dirty counter to change.
 */
using UnityEngine;

public class UILotteryModeItem : MonoBehaviour
{
    public UITexture m_kTexBg;
    public UILabel m_kLabTitle;
    public UITexture m_kTexCenter;
    public GameObject m_kGiveIcon;
    public UILabel m_kLabCountry;
    public UITexture m_kTexSmallIcon;
    public GameObject m_kObjContent;
    public UIAtlasTypography m_kAtlasResNum;
    public UILabel m_kLabCount;
    public UILabel m_kLabPrice;
    public UITexture m_kPriceIcon;

    /// <summary>
    /// Extra resources granted with this option, equal to item.nExtraResCount times the multiplier.
    /// A value of zero selects the "no bonus" art and title branches and hides the gift icon.
    /// </summary>
    private int m_nExtraCount;
    /// <summary>
    /// Price shown on the tile and compared against GetMoney in the Check methods. It is a float
    /// only because the weapon multi-draw applies a 0.9 factor.
    /// </summary>
    private float m_fPrice;
    private ECardLotteryType m_eType;
    /// <summary>
    /// Draw multiplier. A value of 1 selects the single-draw art, titles, sounds and flow; any
    /// other value selects the multi-draw variants.
    /// </summary>
    private int m_nMilt;
    /// <summary>
    /// Captured again just before each batch request. ShowFiveCardUI compares against it to tell when the draw
    /// result has arrived.
    /// </summary>
    private int m_nDirty = Singleton<SYSLotteryCard>.Instance().GetDirty();

    /// <summary>
    /// Stores the type and multiplier before the CSV lookup. If the lookup returns null, the method
    /// exits early and leaves the labels, textures and price from any earlier call unchanged.
    /// </summary>
    public void Setdata(ECardLotteryType eType, int nMilt)
    {
        m_eType = eType;
        m_nMilt = nMilt;
        CSVLotteryType.Item item = CSVLotteryType.Instance().GetItem((int)m_eType);
        if (null == item)
        {
            return;
        }
        int nResCount = item.nResCount;
        // A type not listed in this switch leaves m_fPrice at its previous value, which is 0 on a
        // fresh tile.
        switch (m_eType)
        {
            case ECardLotteryType.CLT_RMB:
                // If the player holds at least m_nMilt silver coins, those are the cost: the unit
                // cost becomes 1, so the price equals the multiplier. Otherwise the row's
                // nResCount is used per draw. Example: nMilt 5 and nResCount 30 gives 5 with
                // enough coins and 150 without.
                if (SYSInfoSystem.Instance().GetSilverCoin() >= m_nMilt)
                {
                    RenderUtility.LoadUITexture(m_kPriceIcon, "Common/ResouceIcon/Small/icon_small_coin_silver_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

                    nResCount = 1;
                }
                else
                {
                    RenderUtility.LoadUITexture(m_kPriceIcon, "Common/ResouceIcon/Small/icon_small_diamond_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                m_fPrice = nResCount * nMilt;
                break;
            case ECardLotteryType.CLT_Wei:
            case ECardLotteryType.CLT_Shu:
            case ECardLotteryType.CLT_Wu:
            case ECardLotteryType.CLT_Qun:
                // The same rule as the silver-coin case, but using gold coins for the four faction
                // types.
                if (SYSInfoSystem.Instance().GetGoldCoin() >= m_nMilt)
                {
                    RenderUtility.LoadUITexture(m_kPriceIcon, "Common/ResouceIcon/Small/icon_small_coin_gold_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    nResCount = 1;
                }
                else
                {
                    RenderUtility.LoadUITexture(m_kPriceIcon, "Common/ResouceIcon/Small/icon_small_diamond_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                m_fPrice = nResCount * nMilt;
                break;
            case ECardLotteryType.CLT_Weapon:
                // A single weapon draw uses silver keys and the same one-per-draw rule as the coin
                // cases.
                if (m_nMilt == 1)
                {
                    if (SYSInfoSystem.Instance().GetSilverKey() >= m_nMilt)
                    {
                        RenderUtility.LoadUITexture(m_kPriceIcon, "Common/ResouceIcon/Small/icon_small_key_silver_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                        nResCount = 1;
                        m_fPrice = nResCount * nMilt;
                    }
                    else
                    {
                        RenderUtility.LoadUITexture(m_kPriceIcon, "Common/ResouceIcon/Small/icon_small_diamond_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                        m_fPrice = nResCount * nMilt;
                    }
                }
                else
                {
                    // A weapon multi-draw needs only one gold key and is priced at a flat 1.
                    // Without one, the draw is paid per draw with a 0.9 factor. Example: nResCount
                    // 30 and nMilt 10 gives 270.
                    if (SYSInfoSystem.Instance().GetGoldKey() >= 1)
                    {
                        RenderUtility.LoadUITexture(m_kPriceIcon, "Common/ResouceIcon/Small/icon_small_key_gold_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                        nResCount = 1;
                        m_fPrice = nResCount;
                    }
                    else
                    {
                        RenderUtility.LoadUITexture(m_kPriceIcon, "Common/ResouceIcon/Small/icon_small_diamond_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                        m_fPrice = nResCount * nMilt * 0.9f;
                    }
                }
                break;
        }
        // The cast truncates rather than rounds. For example, 33 × 5 × 0.9 = 148.5 is displayed as
        // "148".
        m_kLabPrice.text = ((int)m_fPrice).ToString();
        m_kLabCount.text = "x " + nMilt;
        // Computed before the Set* helpers run, because each of them branches on m_nExtraCount.
        m_nExtraCount = item.nExtraResCount * nMilt;
        SetBgTex();
        SetTitle();
        SetCenter();
        SetCountry();
        SetSmallCountry();
        // Splits m_nExtraCount into decimal digit strings. Digits come out least-significant
        // first, so the list is reversed afterwards. Example: 15 gives "5", "1", which is reversed
        // to "1", "5". A count of 0 gives an empty list.
        System.Collections.Generic.List<string> listnum = new System.Collections.Generic.List<string>();
        for (int i = m_nExtraCount; i != 0; i /= 10)
        {
            listnum.Add((i % 10).ToString());
        }
        listnum.Reverse();

        m_kAtlasResNum.Show(listnum, 6, true);
    }

    /// <summary>
    /// The background depends on both the extra count and the type. With a bonus, non-weapon types
    /// use box 01/02 and weapons use box 03/04. Without a bonus, every type uses box 03/04. In each
    /// case the first texture is for a single draw and the second for a multi-draw.
    /// </summary>
    void SetBgTex()
    {
        if (m_nExtraCount != 0)
        {
            if (m_eType != ECardLotteryType.CLT_Weapon)
            {
                if (m_nMilt == 1)
                {
                    RenderUtility.LoadUITexture(m_kTexBg, "UI/CardShop/Bg_box_01_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                else
                {
                    RenderUtility.LoadUITexture(m_kTexBg, "UI/CardShop/Bg_box_02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
            }
            else
            {
                if (m_nMilt == 1)
                {
                    RenderUtility.LoadUITexture(m_kTexBg, "UI/CardShop/Bg_box_03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                else
                {
                    RenderUtility.LoadUITexture(m_kTexBg, "UI/CardShop/Bg_box_04_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
            }
        }
        else
        {
            if (m_eType != ECardLotteryType.CLT_Weapon)
            {
                if (m_nMilt == 1)
                {
                    RenderUtility.LoadUITexture(m_kTexBg, "UI/CardShop/Bg_box_03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                else
                {
                    RenderUtility.LoadUITexture(m_kTexBg, "UI/CardShop/Bg_box_04_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
            }
            else
            {
                if (m_nMilt == 1)
                {
                    RenderUtility.LoadUITexture(m_kTexBg, "UI/CardShop/Bg_box_03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                else
                {
                    RenderUtility.LoadUITexture(m_kTexBg, "UI/CardShop/Bg_box_04_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
            }
        }
    }

    /// <summary>
    /// Picks one of ten title strings. It branches first on whether a bonus exists, then on weapon,
    /// RMB or faction type (faction and RMB share titles when there is no bonus), and finally on
    /// single versus multi-draw.
    /// </summary>
    void SetTitle()
    {
        if (m_nExtraCount != 0)
        {
            if (m_eType == ECardLotteryType.CLT_Weapon)
            {
                if (m_nMilt == 1)
                {
                    m_kLabTitle.text = ConstString.UI_CardShop_Title01;
                }
                else
                {
                    m_kLabTitle.text = ConstString.UI_CardShop_Title02;
                }
            }
            else
            {
                if (m_eType == ECardLotteryType.CLT_RMB)
                {
                    if (m_nMilt == 1)
                    {
                        m_kLabTitle.text = ConstString.UI_CardShop_Title03;
                    }
                    else
                    {
                        m_kLabTitle.text = ConstString.UI_CardShop_Title04;
                    }
                }
                else
                {
                    if (m_nMilt == 1)
                    {
                        m_kLabTitle.text = ConstString.UI_CardShop_Title05;
                    }
                    else
                    {
                        m_kLabTitle.text = ConstString.UI_CardShop_Title06;
                    }
                }
            }
        }
        else
        {
            if (m_eType != ECardLotteryType.CLT_Weapon)
            {
                if (m_nMilt == 1)
                {
                    m_kLabTitle.text = ConstString.UI_CardShop_Title09;
                }
                else
                {
                    m_kLabTitle.text = ConstString.UI_CardShop_Title10;
                }
            }
            else
            {
                if (m_nMilt == 1)
                {
                    m_kLabTitle.text = ConstString.UI_CardShop_Title07;
                }
                else
                {
                    m_kLabTitle.text = ConstString.UI_CardShop_Title08;
                }
            }
        }
    }

    /// <summary>
    /// Shows the gift icon only when there is a bonus. With a bonus, every type shares center art
    /// 01/02. Without one, cards use 03/04 and weapons use their own weapon art.
    /// </summary>
    void SetCenter()
    {
        if (m_nExtraCount != 0)
        {
            m_kGiveIcon.gameObject.SetActive(true);
            if (m_eType != ECardLotteryType.CLT_Weapon)
            {
                if (m_nMilt == 1)
                {
                    RenderUtility.LoadUITexture(m_kTexCenter, "UI/CardShop/icon_LotCardCenter01_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                else
                {
                    RenderUtility.LoadUITexture(m_kTexCenter, "UI/CardShop/icon_LotCardCenter02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
            }
            else
            {
                if (m_nMilt == 1)
                {
                    RenderUtility.LoadUITexture(m_kTexCenter, "UI/CardShop/icon_LotCardCenter01_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                else
                {
                    RenderUtility.LoadUITexture(m_kTexCenter, "UI/CardShop/icon_LotCardCenter02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
            }
        }
        else
        {
            m_kGiveIcon.gameObject.SetActive(false);
            if (m_eType != ECardLotteryType.CLT_Weapon)
            {
                if (m_nMilt == 1)
                {
                    RenderUtility.LoadUITexture(m_kTexCenter, "UI/CardShop/icon_LotCardCenter03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                else
                {
                    RenderUtility.LoadUITexture(m_kTexCenter, "UI/CardShop/icon_LotCardCenter04_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
            }
            else
            {
                if (m_nMilt == 1)
                {
                    RenderUtility.LoadUITexture(m_kTexCenter, "UI/CardShop/icon_LotWeaponCenter01_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                else
                {
                    RenderUtility.LoadUITexture(m_kTexCenter, "UI/CardShop/icon_LotWeaponCenter02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
            }
        }
        // Resizes the widget to the loaded texture's native size, because the center textures
        // differ between branches.
        m_kTexCenter.MakePixelPerfect();
    }

    /// <summary>
    /// Faction types show their faction name and keep the content at the origin. RMB and weapon
    /// types have no name, so the label is hidden and the content is shifted 22 units left to fill
    /// the gap.
    /// </summary>
    void SetCountry()
    {
        string strCountry = string.Empty;
        switch (m_eType)
        {
            case ECardLotteryType.CLT_RMB:
                strCountry = string.Empty;
                m_kObjContent.transform.localPosition = new Vector3(-22, 0, 0);
                break;
            case ECardLotteryType.CLT_Wei:
                strCountry = ConstString.UI_CardShop_CountryWei;
                m_kObjContent.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case ECardLotteryType.CLT_Shu:
                strCountry = ConstString.UI_CardShop_CountryShu;
                m_kObjContent.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case ECardLotteryType.CLT_Wu:
                strCountry = ConstString.UI_CardShop_CountryWu;
                m_kObjContent.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case ECardLotteryType.CLT_Qun:
                strCountry = ConstString.UI_CardShop_CountryQun;
                m_kObjContent.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case ECardLotteryType.CLT_Weapon:
                m_kObjContent.transform.localPosition = new Vector3(-22, 0, 0);
                strCountry = string.Empty;
                break;
        }

        if (strCountry != string.Empty)
        {
            m_kLabCountry.text = strCountry;
        }
        else
        {
            m_kLabCountry.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The small icon shows what the draw yields: a weapon icon for the weapon type and a card icon
    /// for every other type.
    /// </summary>
    void SetSmallCountry()
    {
        if (m_eType != ECardLotteryType.CLT_Weapon)
        {
            RenderUtility.LoadUITexture(m_kTexSmallIcon, "Common/ResouceIcon/Small/icon_small_card_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
        else
        {
            RenderUtility.LoadUITexture(m_kTexSmallIcon, "Common/ResouceIcon/Small/icon_small_weapon_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
    }

    void OnClick()
    {
        if (m_eType == ECardLotteryType.CLT_Weapon)
        {
            //檢查武器是否已滿
            if (!CheckWeapon())
            {
                return;
            }

            // The weapon screen is opened before the component check. If UILotteryWeapon is
            // missing, the screen stays open but receives no data.
            var lotteryWeaponItem = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_LotteryWeapon, false, -1, -1);
            //往前靠近1點
            lotteryWeaponItem.transform.localPosition += new Vector3(0, 0, -1);
            var lotteryWeapon = lotteryWeaponItem.GetComponent<UILotteryWeapon>();
            if (null == lotteryWeapon)
            {
                return;
            }
            var type = ELotterWeaponType.ELW_One;
            string effect = string.Empty;
            // The multiplier maps to the one-draw or ten-draw weapon mode and the matching sound.
            // Any value other than 1 is treated as ten.
            if (m_nMilt == 1)
            {
                type = ELotterWeaponType.ELW_One;
                effect = "UIAudio/MWSingle";
            }
            else
            {
                type = ELotterWeaponType.ELW_Ten;
                effect = "UIAudio/MWMultiple";
            }
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, effect);
            lotteryWeapon.SetData((int)type);
        }
        else
        {
            //檢查卡牌是否已滿
            if (!CheckCard())
            {
                return;
            }

            if (m_nMilt == 1)
            {
                // A single card draw broadcasts a count of 1 and replaces this mode screen with
                // the card lottery screen immediately, without sending a request from here.
                MessageHelper.Broadcast(MessageName.MN_LotteryTimesChange, 1);
                Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_LOTTERY_CARD);
                Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Lottery_Mode);
            }
            else
            {
                // Multi card draws go through a confirmation dialog. OnConfirm is passed as the
                // accept callback and nothing is passed for cancel.
                Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.BUY_FIVE_CARDS, OnConfirm, null);
            }
        }
    }

    /// <summary>
    /// Weapon capacity is 100. A draw is refused when the current count plus m_nMilt would exceed
    /// it. Example: with m_nMilt 10, owning 91 weapons fails and the notice reports 90.
    /// </summary>
    bool CheckWeapon()
    {

        int nWeaponCount = Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Count;
        if (nWeaponCount > 100 - m_nMilt)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.WeaponFull, 100 - m_nMilt));
            return false;
        }
        if (m_nMilt == 1)
        {
            // Funds fail only when both money is below m_fPrice and no key is held. Having either
            // one passes.
            if (SYSInfoSystem.Instance().GetMoney() < m_fPrice && SYSInfoSystem.Instance().GetSilverKey() < 1)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MoneyNotEnough);
                return false;
            }
        }
        else
        {
            if (SYSInfoSystem.Instance().GetMoney() < m_fPrice && SYSInfoSystem.Instance().GetGoldKey() < 1)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MoneyNotEnough);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Card capacity is 500, using the same rule as weapons. Example: with m_nMilt 5, more than 495
    /// cards fails. The currency check then pairs money with silver coins for RMB and gold coins
    /// for the faction types.
    /// </summary>
    bool CheckCard()
    {
        if (Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count > 500 - m_nMilt)
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.CardCopiesFull);
            return false;
        }

        if (m_eType == ECardLotteryType.CLT_RMB)
        {
            if (SYSInfoSystem.Instance().GetMoney() < m_fPrice && SYSInfoSystem.Instance().GetSilverCoin() < 1)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MoneyNotEnough);
                return false;
            }
        }
        else
        {
            if (SYSInfoSystem.Instance().GetMoney() < m_fPrice && SYSInfoSystem.Instance().GetGoldCoin() < 1)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MoneyNotEnough);
                return false;
            }
        }

        return true;
    }

    void OnConfirm()
    {
        StartCoroutine(ShowFiveCardUI());
    }

    /// <summary>
    /// Sends the lottery request. A non-null result is shown to the player as a notice and reported
    /// as failure, so the caller stops.
    /// </summary>
    bool BuyOne()
    {
        var resullt = MessageDispatcher.Instance().FireSendLotteryRequest();
        if (null != resullt)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(resullt);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Broadcasts the count, then sends the request and polls every frame until the lottery
    /// system's dirty counter moves past the value captured before the request. Only then does it switch
    /// screens, so the five-card view has data to show.
    /// </summary>
    System.Collections.IEnumerator ShowFiveCardUI()
    {
        MessageHelper.Broadcast(MessageName.MN_LotteryTimesChange, 5);
        // Captured before the request is sent. A counter change that happened before the capture
        // would not register, and the loop below would keep waiting.
        m_nDirty = Singleton<SYSLotteryCard>.Instance().GetDirty();
        if (!BuyOne())
        {
            // On failure neither screen changes, although the count of 5 has already been
            // broadcast.
            yield break;
        }
        while (m_nDirty == Singleton<SYSLotteryCard>.Instance().GetDirty())
        {
            yield return null;
        }
        // Reached only after the counter has changed. The five-card screen is opened before this
        // mode screen is closed.
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_FiveCards);
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Lottery_Mode);
    }
}

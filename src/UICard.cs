using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The big card view shared by the player's and remote players' cards: art, name, level, quality,
/// country and troop type, advance stars and the card's abilities with the bonuses it has (less the
/// bonus types the caller leaves out). A card in a multi-pick list also shows its tick box.
/// </summary>
public class UICard : MonoBehaviour
{
    public static string strChecked = "Checkbox_Checked";
    public static string strUncheck = "Checkbox_Normal";

    public UITexture m_kCardTexture;
    public UILabel m_kPrefixName;
    public UILabel m_kName;
    public UILabel m_kLabLevel;
    public UILabel m_kLabWuli;
    public UILabel m_kLabZhili;
    public UILabel m_kLabBingli;
    public UILabel m_kLabZhanli;
    public UILabel m_kLabSkill;
    public UILabel m_kLabWeapon;
    public UISprite m_kSprQuality;
    public UISprite m_kSprCountry;
    public UISprite m_kSprWeapons;
    public GameObject[] m_kStars;
    public GameObject m_kInfoRoot;
    public GameObject m_kAbilityRoot;

    public GameObject m_kCheckBox;
    public UISprite m_kCheckSpr;

    private int m_nGuid = SYSCardSystem.INVALID_GUID;
    private Card m_kCard;
    private EBigCardDisplayType m_eDisplayType = EBigCardDisplayType.DT_Big;

    public int GetGuid()
    {
        return m_nGuid;
    }

    public Card GetCard()
    {
        return m_kCard;
    }

    /// <summary>
    /// Shows the player's card nGuid, or kCard when the guid is invalid (a remote player's card).
    /// kFakeWeapon is the weapon shown with a remote card.
    /// </summary>
    public void SetData(int nGuid, Card kCard, MagicWeapon kFakeWeapon, List<ECardBonusType> kRemoveList, EBigCardDisplayType eType)
    {
        m_nGuid = nGuid;
        m_eDisplayType = eType;
        if (nGuid != SYSCardSystem.INVALID_GUID)
        {
            kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        }
        m_kCard = kCard;
        if (kCard == null)
        {
            return;
        }

        UT_UIHelper.SetText(m_kPrefixName, kCard.PrefixName());
        UT_UIHelper.SetText(m_kName, kCard.Name());
        UT_UIHelper.SetText(m_kLabLevel, kCard.GetLevel().ToString());

        if (m_kSprQuality != null)
        {
            m_kSprQuality.spriteName = UISmallCard.GetQualityColorImageString(kCard.Quality());
        }
        if (m_kSprCountry != null)
        {
            m_kSprCountry.spriteName = UISmallCard.GetCountryColorImageString(kCard.Country());
        }
        if (m_kSprWeapons != null)
        {
            m_kSprWeapons.spriteName = UISmallCard.GetWeaponImageString((int)kCard.Militype());
        }

        if (m_kStars != null)
        {
            int nAdv = kCard.GetAdvancedLevel();
            for (int i = 0; i < m_kStars.Length; ++i)
            {
                if (m_kStars[i] != null)
                {
                    m_kStars[i].SetActive(i < nAdv);
                }
            }
        }

        CSVCard.Item kItem = CSVCard.Instance().GetItem(kCard.GetCsvId());
        if (kItem != null && m_kCardTexture != null)
        {
            RenderUtility.LoadUITexture(m_kCardTexture, kItem.strCard, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, RenderUtility.CARD_BIG_DEFAULT);
        }

        List<ECardBonusType> kBonusList = new List<ECardBonusType>(SYSCardSystem.FullAbilityBonusType);
        if (kRemoveList != null)
        {
            foreach (ECardBonusType eRemove in kRemoveList)
            {
                kBonusList.Remove(eRemove);
            }
        }
        UT_UIHelper.SetText(m_kLabWuli, GetAbility(kCard, ECardAbility.CA_Wuli, kBonusList));
        UT_UIHelper.SetText(m_kLabZhili, GetAbility(kCard, ECardAbility.CA_Zhili, kBonusList));
        UT_UIHelper.SetText(m_kLabBingli, GetAbility(kCard, ECardAbility.CA_Bingli, kBonusList));
        UT_UIHelper.SetText(m_kLabZhanli, GetAbility(kCard, ECardAbility.CA_Zhanli, kBonusList));

        SYSBattleSystem.CSVSkillItem kSkill = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(kCard.SkillId());
        UT_UIHelper.SetText(m_kLabSkill, (kSkill != null) ? kSkill.strName : string.Empty);
        UT_UIHelper.SetText(m_kLabWeapon, (kFakeWeapon != null) ? kFakeWeapon.GetName() : string.Empty);

        // A small card shows no abilities; a simple card shows no information panel at all.
        if (m_kAbilityRoot != null)
        {
            m_kAbilityRoot.SetActive(eType == EBigCardDisplayType.DT_Big);
        }
        if (m_kInfoRoot != null)
        {
            m_kInfoRoot.SetActive(eType != EBigCardDisplayType.DT_Simple);
        }
    }

    /// <summary>
    /// Hides (or shows again) the card's information so only the art is seen.
    /// </summary>
    public void SetInfoHide(bool bHide)
    {
        if (m_kInfoRoot != null)
        {
            m_kInfoRoot.SetActive(!bHide && m_eDisplayType != EBigCardDisplayType.DT_Simple);
        }
    }

    private string GetAbility(Card kCard, ECardAbility eAbility, List<ECardBonusType> kBonusList)
    {
        int nValue = 0;
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, kCard, eAbility, out nValue, kBonusList);
        return nValue.ToString();
    }
}

/*
 * Small card widget with a face panel and a back panel, plus static lookups that turn country,
 * quality, state and weapon values into sprite names. TurnAround flips by checking whether the
 * face is active, and SetSurface shows one panel and hides the other. Any value the lookups do not
 * list returns an empty string.
 */
using UnityEngine;
public class UISmallCard : MonoBehaviour
{
    public enum CARD_UI_SURFACE
    {
        CUF_FACE = 0,
        CUF_BACK = 1,
    };

    public UISprite m_kStateOutline;
    public UILabel m_kStateDesc;
    public UILabel m_kPrefixName;
    public UILabel m_kName;
    public UILabel m_kLabLevel;
    public UILabel m_kLabZhanliNum;
    public UISprite m_kSprCountryColor;
    public UISprite m_kSprQualityColor;
    public UISprite m_kSprWeapons;
    public UITexture m_kWarriorIconTexture;
    public GameObject m_kPanelFace;
    public GameObject m_kPanelBack;
    
    public void TurnAround()
    {
        // Only the face panel is checked: when it is inactive, even with the back also hidden, the
        // card turns to its face.
        if (m_kPanelFace.activeSelf)
            SetSurface(CARD_UI_SURFACE.CUF_BACK);
        else
            SetSurface(CARD_UI_SURFACE.CUF_FACE);
    }

    public void SetSurface(CARD_UI_SURFACE eSurface)
    {
        // Values other than the two listed members change neither panel.
        if(eSurface == CARD_UI_SURFACE.CUF_FACE)
        {
            m_kPanelFace.SetActive(true);
            m_kPanelBack.SetActive(false);            
        }
        else if(eSurface == CARD_UI_SURFACE.CUF_BACK)
        {
            m_kPanelFace.SetActive(false);
            m_kPanelBack.SetActive(true);
        }
    }

    public static string GetCountryColorImageString(int iCountryType)
    {
        switch(iCountryType)
        {
            case (int)ECountry.E_Country_Wei: return "red_cardbak_s";
            case (int)ECountry.E_Country_Shu: return "green_cardbak_s";
            case (int)ECountry.E_Country_Wu: return "blue_cardbak_s";
            case (int)ECountry.E_Country_Qun: return "black_cardbak_s";
        }
        // Countries outside the four listed give an empty sprite name.
        return string.Empty;
    }

    public static string GetCountryNameImageString(int iCountryType)
    {
        switch (iCountryType)
        {
            case (int)ECountry.E_Country_Wei: return "wei_country_icon_s";
            case (int)ECountry.E_Country_Shu: return "shu_country_icon_s";
            case (int)ECountry.E_Country_Wu: return "wu_country_icon_s";
            case (int)ECountry.E_Country_Qun: return "qun_country_icon_s";
        }
        return string.Empty;
    }

    public static string GetQualityColorImageString(int iQualityType)
    {
        switch (iQualityType)
        {
            case (int)EWarriorQuality.E_Quality_White: return "white_cardoutline_s";
            case (int)EWarriorQuality.E_Quality_Black: return "black_cardoutline_s";
            case (int)EWarriorQuality.E_Quality_Silvery: return "silvery_cardoutline_s";
            case (int)EWarriorQuality.E_Quality_Golden: return "golden_cardoutline_s";
            // Orange quality shares the golden outline.
            case (int)EWarriorQuality.E_Quality_Orange: return "golden_cardoutline_s";
        }    
        return string.Empty;
    }

    public static string GetStateImageString(int iStateType)
    {
        switch (iStateType)
        {
            case (int)EWarriorState.E_WarriorState_Normal: return "zhengTXT_s";
            case (int)EWarriorState.E_WarriorState_Disgrace: return "guiTXT_s";
            case (int)EWarriorState.E_WarriorState_Noble: return "shengTXT_s";
        }
        // States other than the three listed give an empty sprite name.
        return string.Empty;
    }

    public static string GetWeaponImageString(int iWeaponType)
    {
        switch (iWeaponType)
        {
            case (int)EMilitaryType.E_MP_Bxz: return "spear_cardicon_s";
            case (int)EMilitaryType.E_MP_Gjsm: return "bow_cardicon_s";
            case (int)EMilitaryType.E_MP_Mq: return "horse_cardicon_s";
        }
        // Only three military types have a weapon icon; any other returns empty.
        return string.Empty;
    }
}

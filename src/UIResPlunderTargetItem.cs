/*
 * Holds the label and sprite references for one entry and maps integer codes to sprite names
 * through five private lookups. Each lookup returns an empty string for any code it does not list.
 */
using UnityEngine;

public class UIResPlunderTargetItem : MonoBehaviour
{
    public UILabel m_kLabLevel;
    public UILabel m_kLabSkillName;
    public UILabel m_kLabZhanliNum;
    public UISprite m_kSprCountryColor;
    public UISprite m_kSprCountryName;
    public UISprite m_kSprQualityColor;
    public UISprite m_kSprSkillBG;
    public UISprite m_kSprState;
    public UISprite m_kSprWeapons;
    public UITexture m_kWarriorIconTexture;

    private void Start()
    {

    }

    /// <summary>
    /// Codes 1 to 4 each select one sprite; 0 and anything above 4 give an empty string, so the
    /// caller gets no sprite name rather than an error.
    /// </summary>
    string GetCountryColorImageString(int iCountryType)
    {
        switch (iCountryType)
        {
            case 1:
                {
                    return "red_cardbak_s";
                }
            case 2:
                {
                    return "green_cardbak_s";
                }
            case 3:
                {
                    return "blue_cardbak_s";
                }
            case 4:
                {
                    return "black_cardbak_s";
                }
            default:
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Uses the same 1 to 4 code range as GetCountryColorImageString, so one code can drive both
    /// sprites.
    /// </summary>
    string GetCountryNameImageString(int iCountryType)
    {
        switch (iCountryType)
        {
            case 1:
                {
                    return "wei_country_icon_s";
                }
            case 2:
                {
                    return "shu_country_icon_s";
                }
            case 3:
                {
                    return "wu_country_icon_s";
                }
            case 4:
                {
                    return "qun_country_icon_s";
                }
            default:
                break;
        }
        return string.Empty;
    }
    /// <summary>
    /// Codes 1 to 4 select one outline sprite each, and any other code gives an empty string.
    /// </summary>
    string GetQualityColorImageString(int iQualityType)
    {
        switch (iQualityType)
        {
            case 1:
                {
                    return "white_cardoutline_s";
                }
            case 2:
                {
                    return "black_cardoutline_s";
                }
            case 3:
                {
                    return "silvery_cardoutline_s";
                }
            case 4:
                {
                    return "golden_cardoutline_s";
                }
            default:
                break;
        }
        return string.Empty;
    }
    /// <summary>
    /// Only codes 1 to 3 are mapped here; 4 and above fall through to the empty string.
    /// </summary>
    string GetStateImageString(int iStateType)
    {
        switch (iStateType)
        {
            case 1:
                {
                    return "zhengTXT_s";
                }
            case 2:
                {
                    return "guiTXT_s";
                }
            case 3:
                {
                    return "shengTXT_s";
                }
            default:
                break;
        }
        return string.Empty;
    }
    /// <summary>
    /// Unlike the other lookups, this one starts at 0: codes 0, 1 and 2 map to sprites, and 3
    /// already falls through to the empty string.
    /// </summary>
    string GetWeaponImageString(int iWeaponType)
    {
        switch (iWeaponType)
        {
            case 0:
                {
                    return "bow_cardicon_s";
                }
            case 1:
                {
                    return "spear_cardicon_s";
                }
            case 2:
                {
                    return "horse_cardicon_s";
                }
            default:
                break;
        }
        return string.Empty;
    }
}

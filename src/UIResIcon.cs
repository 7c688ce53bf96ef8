/*
 * Shows one reward or resource as a border texture, an icon texture, an optional count label and
 * optional overlay textures, and opens a tip when clicked. SetRes (or SetResData) fills it from
 * SYSInfoSystem lookups, while SetFakeIcon fills it from strings the caller supplies. Both finish
 * by laying out the border, icon and label through ShowCard, which also toggles the overlays in
 * ShowSpecialRoot. OnClick later hands the stored name, description and texture names to UITip.
 * SetRes resets the tip type to 0, so SetTip must be called after it for the click collider to be
 * enabled.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using ProtoBuf;
using sanguoprotocol;

public class UIResIcon : MonoBehaviour
{
    /// <summary>
    /// Texture kinds asked of GetResourceTextureName; ERIT_1 is the border.
    /// </summary>
    public enum E_RES_ICON_TYPE
    {
        ERIT_1 = (int)EResIconType.ERI_Border,
    }

    /// <summary>
    /// Click callback; it receives the index stored by SetClickFunc, or -1 if none was set.
    /// </summary>
    public delegate void OnConfirm(int nIndex);

    /// <summary>
    /// Adds and removes handlers on ps under a lock on the instance; SetClickFunc assigns ps
    /// directly, which replaces anything added here.
    /// </summary>
    public event OnConfirm m_eventOnConfirm
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add { ps += value; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove { ps -= value; }
    }
    OnConfirm ps;

    public UITexture m_kResBorder;
    public UITexture m_kResIcon;
    public UITexture m_kTexSp;
    public GameObject m_kSpecialRoot;
    public UITexture m_kTexSp2;
    public UILabel m_kLabResCount;
    public Collider m_kCollider;
    public GameObject m_kObjSelect;
    int m_nTipType;
    int m_nResClass;
    int m_nResType;
    int m_nParam1;
    int m_nCount;
    string m_strName = string.Empty;
    string m_strDes = string.Empty;
    string m_strBroder = string.Empty;
    string m_strIcon = string.Empty;

    /// <summary>
    /// Argument passed to ps on click; it stays -1 until SetClickFunc supplies one.
    /// </summary>
    int nFunParam1 = -1;

    /// <summary>
    /// Stores the ids first, because ShowSpecialRoot reads m_nResType and OnClick reads the class
    /// and type. A class of 0 hides the icon and returns early, which leaves the name, description,
    /// textures and label from the previous call untouched.
    /// </summary>
    public void SetRes(int iResClass, int iResType, int nParam1 = 0, int nCount = 0)
    {
        m_nResClass = iResClass;
        m_nResType = iResType;
        m_nParam1 = nParam1;
        m_nCount = nCount;
        if (iResClass == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        m_strName = SYSInfoSystem.Instance().GetResourceName((ERewardType)iResClass, iResType);
        m_strDes = SYSInfoSystem.Instance().GetRresourceDesc(iResClass);
        // The second argument picks the texture kind, 10 for the border and 0 for the icon; both
        // calls pass nParam1 as extra input.
        m_strBroder = SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)iResClass, 10, iResType, nParam1);
        m_strIcon = SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)iResClass, 0, iResType, nParam1);
        RenderUtility.LoadUITexture(m_kResBorder, m_strBroder);
        RenderUtility.LoadUITexture(m_kResIcon, m_strIcon);
        // GetResFlag sets the overlay's visibility first; ShowCard may then turn it on again for
        // cards whose nUncommon is 2 or 3.
        if (m_kTexSp != null)
        {
            m_kTexSp.gameObject.SetActive(SYSInfoSystem.Instance().GetResFlag(iResClass, iResType));
        }
        if (m_kLabResCount != null)
        {
            // A count of 0 or below leaves the label blank; a positive count shows as "x" plus its
            // shorthand form.
            if (m_nCount > 0)
            {
                m_kLabResCount.text = "x" + StringHelper.NumberShorthand(m_nCount);
            }
            else
            {
                m_kLabResCount.text = string.Empty;
            }
        }
        // Resets the tip type so the collider stays off until a caller opts in with SetTip.
        SetTip(0);
        ShowCard((ERewardType)iResClass);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Each empty-string argument keeps whatever value an earlier SetRes or SetFakeIcon left, so
    /// only the supplied parts change. No SYSInfoSystem lookup happens here. m_nResClass and
    /// m_nResType also keep their old values, which OnClick and ShowSpecialRoot still read.
    /// </summary>
    public void SetFakeIcon(string strBorder = "", string strIcon = "", string strName = "", string strDesc = "", int nCount = 0, ERewardType rType = ERewardType.RT_None)
    {
        if (strBorder != string.Empty)
        {
            m_strBroder = strBorder;
            RenderUtility.LoadUITexture(m_kResBorder, m_strBroder);
        }
        if (strIcon != string.Empty)
        {
            m_strIcon = strIcon;
            RenderUtility.LoadUITexture(m_kResIcon, m_strIcon);
        }
        if (strName != string.Empty)
        {
            m_strName = strName;
        }
        if (strDesc != string.Empty)
        {
            m_strDes = strDesc;
        }
        // A count of 0 blanks the label without storing it, so m_nCount keeps its old value; a
        // negative count is stored but also shows a blank label.
        if (nCount != 0)
        {
            m_nCount = nCount;
            if (m_kLabResCount != null)
            {
                if (nCount > 0)
                {
                    m_kLabResCount.text = "x" + StringHelper.NumberShorthand(m_nCount);
                }
                else
                {
                    m_kLabResCount.text = string.Empty;
                }
            }
        }
        else if (m_kLabResCount != null)
            m_kLabResCount.text = string.Empty;
        
        gameObject.SetActive(true);
        // When rType is RT_Card, the overlay lookup uses the m_nResType left by the last SetRes.
        ShowCard (rType);

        // Runs after ShowCard, so any overlay that ShowSpecialRoot just showed is hidden again;
        // fake icons never display it.
        if (m_kTexSp != null)
        {
            m_kTexSp.gameObject.SetActive(false); 
        }
    }

    /// <summary>
    /// Maps the record onto SetRes: nType becomes the class, nParam1 the type and nParam2 the extra
    /// parameter.
    /// </summary>
    public void SetResData(ResData data)
    {
        SetRes(data.nType, data.nParam1, data.nParam2, data.nCount);
    }
    /// <summary>
    /// Sets the local position and scale of the border, icon and count label by reward type.
    /// Weapons and weapon items share one layout with a 78 icon inside a 100 border, and cards use
    /// an 82 icon inside a 100 border. Every other type sizes both to 108, and the count label
    /// lands at the same spot in every case.
    /// </summary>
    void ShowCard(ERewardType rType)
    {
        ShowSpecialRoot(rType);

        switch (rType)
        {
            case ERewardType.RT_Weapon:
                {
                    m_kResBorder.transform.localPosition = new Vector3(0f, 0f, -1f);
                    m_kResIcon.transform.localPosition = new Vector3(1f, -2f, -2f);
                    m_kResIcon.transform.localScale = new Vector3(78f, 78f, 1f);
                    m_kResBorder.transform.localScale = new Vector3(100f, 100f, 1f);
                    if (m_kLabResCount != null)
                        m_kLabResCount.transform.localPosition = new Vector3(43f, -39f, -9f);
                }
                break;
            case ERewardType.RT_WeaponItem:
                {
                    m_kResBorder.transform.localPosition = new Vector3(0f, 0f, -1f);
                    m_kResIcon.transform.localPosition = new Vector3(1f, -2f, -2f);
                    m_kResIcon.transform.localScale = new Vector3(78f, 78f, 1f);
                    m_kResBorder.transform.localScale = new Vector3(100f, 100f, 1f);
                    if (m_kLabResCount != null)
                        m_kLabResCount.transform.localPosition = new Vector3(43f, -39f, -9f);
                }
                break;
            case ERewardType.RT_Card:
                //武将的情况，底框不能缩放，图片在底框之上
                {
                    // Swaps the z order used in the other cases, putting the border at -2 and the
                    // icon at -1.
                    m_kResBorder.transform.localPosition = new Vector3(0f, 0f, -2f);
                    m_kResIcon.transform.localPosition = new Vector3(0f, 0f, -1f);
                    m_kResIcon.transform.localScale = new Vector3(82f, 82f, 1f);
                    m_kResBorder.transform.localScale = new Vector3(100f, 100f, 1f);
                    if (m_kLabResCount != null)
                        m_kLabResCount.transform.localPosition = new Vector3(43f, -39f, -9f);
                }
                break;
            default:
                {
                    m_kResBorder.transform.localPosition = new Vector3(0f, 0f, -1f);
                    m_kResIcon.transform.localPosition = new Vector3(0f, 0f, -2f);
                    m_kResIcon.transform.localScale = new Vector3(108f, 108f, 1f);
                    m_kResBorder.transform.localScale = new Vector3(108f, 108f, 1f);
                    if (m_kLabResCount != null)
                        m_kLabResCount.transform.localPosition = new Vector3(43f, -39f, -9f);
                }
                break;

        }


    }

    /// <summary>
    /// Hides the special root, then shows it only for weapon items. For cards it looks up the card
    /// by m_nResType and shows a grade overlay on m_kTexSp when nUncommon is 2 or 3. Other grades,
    /// or a missing card, leave the overlay as it was.
    /// </summary>
    void ShowSpecialRoot(ERewardType rType)
    {
        m_kSpecialRoot.SetActive(false);

        if (rType == ERewardType.RT_WeaponItem)
        {
            m_kSpecialRoot.SetActive(true);
        }

        if (rType == ERewardType.RT_Card)
        {
            CSVCard.Item cardItem = CSVCard.Instance().GetItem(m_nResType);
            if (cardItem == null)
                return;

            if (cardItem.nUncommon == 2)
            {
                m_kTexSp.gameObject.SetActive(true);

                RenderUtility.LoadUITexture(m_kTexSp, "Common/ResouceIcon/Small/icon_small_juexing_Tex");
            }
            if (cardItem.nUncommon == 3)
            {
                m_kTexSp.gameObject.SetActive(true);

                RenderUtility.LoadUITexture(m_kTexSp, "Common/ResouceIcon/Small/icon_small_duotian_Tex");
            }
        }
    }

    /// <summary>
    /// Type 0 disables the collider so the icon ignores clicks, and any other value enables it;
    /// OnClick also handles type 2 specially.
    /// </summary>
    public void SetTip(int nType)
    {
        m_nTipType = nType;
        if (m_nTipType == 0)
        {
            if (m_kCollider != null)
                m_kCollider.enabled = false;
        }
        else
        {
            if (m_kCollider != null)
                m_kCollider.enabled = true;
        }
    }

    /// <summary>
    /// true restores the full white tint on the border, icon, count label and overlay, and false
    /// tints them to half grey. The overlay is skipped when it is not assigned.
    /// </summary>
    public void SetEnable(bool bActive)
    {
        if (bActive)
        {
            m_kResBorder.color = Color.white;
            m_kResIcon.color = Color.white;
            m_kLabResCount.color = Color.white;
            if (m_kTexSp != null)
                m_kTexSp.color = Color.white;
        }
        else
        {
            // 变灰.
            m_kResBorder.color = new Color(0.5f, 0.5f, 0.5f);
            m_kResIcon.color = new Color(0.5f, 0.5f, 0.5f);
            m_kLabResCount.color = new Color(0.5f, 0.5f, 0.5f);
            if (m_kTexSp != null)
                m_kTexSp.color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    /// <summary>
    /// Applies the same greying as SetEnable to the icon only, leaving the border and label as they
    /// are.
    /// </summary>
    public void SetEnableNoBroder(bool bActive)
    {
        if (bActive)
        {
            m_kResIcon.color = Color.white;
        }
        else
        {
            // 变灰.
            m_kResIcon.color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    /// <summary>
    /// Opens the shared tip. With tip type 2 and anything other than a weapon, UITip looks the item
    /// up by class and type. Otherwise the tip is built from the strings cached by SetRes or
    /// SetFakeIcon and placed above the icon. The click callback then fires with the stored index.
    /// </summary>
    public void OnClick()
    {
        GameObject kTip = Singleton<UIManager>.Instance().ShowTip();
        UITip kUITip = kTip.GetComponent<UITip>();

        // A point 0.55 world units above the icon's position, used only for the common tip.
        Vector2 kPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 0.55f);
        if (m_nTipType == 2 && m_nResClass != (int)ERewardType.RT_Weapon)
        {
            kUITip.SetItem(m_nResClass, m_nResType);
        }
        else
        {
            kUITip.SetCommonTip(m_strBroder, m_strIcon, m_strName, m_strDes);
            kUITip.SetCommonTipPos(kPos);
        }

        if (ps != null)
        {
            ps(nFunParam1);
        }
    }

    public void SetGameObjectScale(float scale)
    {
        gameObject.transform.localScale = new Vector3(scale, scale, scale);
    }

    public void SetIconScale(float x, float y, float z)
    {
        m_kResIcon.transform.localScale = new Vector3(x, y, z);
    }

    public void SetBorderScale(float x, float y, float z)
    {
        m_kResBorder.transform.localScale = new Vector3(x, y, z);
    }

    public void SetSelect(bool bActive)
    {
        m_kObjSelect.SetActive(bActive);
    }

    /// <summary>
    /// Replaces every existing handler with fun and stores the index that is later passed to it.
    /// </summary>
    public void SetClickFunc(OnConfirm fun,int nIndex)
    {
        ps = fun;
        nFunParam1 = nIndex;
    }
}

/*
 * One reward cell in a repeat-battle result. The cell shows a resource, a card or a weapon. Each
 * SetData overload clears the stored data, keeps its own data, places a freshly obtained icon
 * under this object at z -1, sets the name and count labels, records the kind in m_eType and
 * activates the cell. Pressing the cell shows a tip only for weapons. Releasing it destroys the
 * tip.
 */
using UnityEngine;

public class UIRepeatResultGetItem : MonoBehaviour
{
    //资源
    private RepeatResultResource m_kResourceData;

    //卡牌
    private Card m_kCardData;

    //武器
    private MagicWeapon m_kWeaponData;

    public GameObject m_kObjParant;

    public UILabel m_kLabCount;

    public UILabel m_kLabName;

    private EDataType m_eType;

    private GameObject m_kTip = null;

    // Use this for initialization
    void Start()
    {
        // Start registers the press handler, so OnShowTip also fires on the release.
        UIEventListener.Get( gameObject ).onPress += OnShowTip;
    }


    public void SetData( RepeatResultResource data )
    {
        Clear();
        m_kResourceData = data;
        UIResIcon kResIcon = SYSInfoSystem.Instance().GetResIcon();
        kResIcon.transform.parent = this.gameObject.transform;
        kResIcon.transform.localScale = new Vector3( 0.85f, 0.85f, 1 );
        kResIcon.transform.localPosition = new Vector3( 0, 0, -1 );
        // Only the type and first two subtypes reach the icon. The third subtype is not shown.
        kResIcon.SetRes( m_kResourceData.m_nResourceType, m_kResourceData.m_nResourceSubType1, m_kResourceData.m_nResourceSubType2, 0 );

        // A count of 0 or less hides the count label. For example, 30 shows "x 30".
        if( data.m_nResourceNum > 0 )
        {
            m_kLabCount.text = "x " + data.m_nResourceNum;
            m_kLabCount.gameObject.SetActive( true );
        }
        else
        {
            m_kLabCount.gameObject.SetActive( false );
        }

        m_kLabName.text = SYSInfoSystem.Instance().GetResourceName( (ERewardType)m_kResourceData.m_nResourceType, m_kResourceData.m_nResourceSubType1, 0);
        m_kLabName.gameObject.SetActive( true );

        m_eType = EDataType.EDT_Res;

        gameObject.SetActive( true );
    }

    public void SetData( Card data )
    {
        Clear();

        m_kCardData = data;

        UIPortraitById kPortraitById = UICardFactory.GetUIPortraitById();

        kPortraitById.transform.parent = gameObject.transform;
        kPortraitById.transform.localPosition = new Vector3( 0, 0, -1 );
        kPortraitById.transform.localScale = new Vector3( 0.85f, 0.85f, 1 );

        kPortraitById.SetCard( m_kCardData );
        kPortraitById.gameObject.SetActive( true );

        m_kLabCount.gameObject.SetActive( false );
        m_kLabName.text = m_kCardData.Name();
        m_kLabName.gameObject.SetActive( true );

        m_eType = EDataType.EDT_Card;
        gameObject.SetActive( true );
    }

    public void SetData( MagicWeapon data )
    {
        Clear();

        m_kWeaponData = data;

        UIMagicWeapon kUIWeaponIcon = SYSMagicWeapon.GetUIWeaponIcon();

        kUIWeaponIcon.transform.parent = gameObject.transform;
        kUIWeaponIcon.transform.localScale = new Vector3( 0.95f, 0.95f, 1 );
        kUIWeaponIcon.transform.localPosition = new Vector3( 0, 0, -1 );

        kUIWeaponIcon.SetWeapon( data, false );
        kUIWeaponIcon.gameObject.SetActive( true );

        m_kLabCount.gameObject.SetActive( false );
        m_kLabName.text = m_kWeaponData.GetPassiveSkillName();
        m_kLabName.gameObject.SetActive( true );

        m_eType = EDataType.EDT_Weapon;
        gameObject.SetActive( true );
    }

    /// <summary>
    /// Clears all three data references so that only the one set by the current SetData stays
    /// non-null.
    /// </summary>
    private void Clear()
    {
        m_kResourceData = null;
        m_kCardData = null;
        m_kWeaponData = null;
    }

    private void OnShowTip( GameObject kGo, bool bPress )
    {
        if( bPress == false )
        {
            if( m_kTip != null )
            {
                // Unity's == treats a destroyed object as null, so the next press creates a fresh
                // tip.
                Destroy( m_kTip );
            }
            return;
        }

        if( m_kTip == null )
        {
            switch( m_eType )
            {
                case EDataType.EDT_Weapon:
                    m_kTip = Singleton<UIManager>.Instance().ShowTip();
                    m_kTip.transform.parent = m_kObjParant.transform;

                    // Cells to the right of x 105 open the tip 240 to the left. All other cells
                    // open it 230 to the right. Both positions sit in front at z -20, under
                    // m_kObjParant.
                    if( gameObject.transform.localPosition.x > 105f )
                    {
                        m_kTip.transform.localPosition = new Vector3( -240.0f, -25, -20.0f );
                    }
                    else
                    {
                        m_kTip.transform.localPosition = new Vector3( 230.0f, -25, -20.0f );
                    }

                    

                    break;
                default:
                    break;
            }
        }
        // This runs on every press, including when the tip already exists, so the tip is refilled
        // with the current weapon each time.
        switch( m_eType )
        {
            case EDataType.EDT_Weapon:
                UITip kWeaponTip = m_kTip.GetComponent<UITip>();
                if( kWeaponTip == null )
                {
                    return;
                }
                kWeaponTip.SetWeapon( m_kWeaponData );
                m_kTip.SetActive( true );
                break;
            default:
                break;
        }
    }
}

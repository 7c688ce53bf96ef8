/*
 * Shows one row of a resource's source list with the source's name, description and icon. Clicking
 * it closes the tip and opens the screen the row's TipData points to. SetData stores the row and
 * enables the click collider only when the source's system is open, and the click handler reads
 * that stored row.
 */
using UnityEngine;

public class UITipItemChild : MonoBehaviour
{
	public UITip 				m_kTip;
	public UILabel				m_kLabTitle;
	public UILabel				m_kLabDesc;
	public UITexture			m_kTexIcon;
	public UILabel				m_kLabTip;
	public UITexture            m_kTextBg;
	public BoxCollider 			m_kBoxCollider;

	private TipData				m_kData;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(this.gameObject).onClick  = OnJumpToNextUI;
	}

	void OnJumpToNextUI(GameObject go)
	{
        // Guild sources close the tip and count a guild button click. A nonzero guild id leads to
        // the guild scene, or to the configured screen when uiType is set, while id 0 opens the
        // guild list with SetType(true).
        if (m_kData.nLimitSys == (int)LIMITSYS.GUILD)            // 跳转到公会界面
        {
            m_kTip.CloseUI();

            SYSInfoSystem.Instance().AddBtnCount(EBtnClickCount.EBCC_GuildBtnCount);

            sanguoprotocol.SCGuildBaseInfo info = Singleton<SYSGuild>.Instance().OnGetGuildBaseInfo();
            if (info.guild_info.id != 0)
            {
                if (m_kData.uiType == FULLSCREENUI.UI_NONE)
                {
                    Singleton<SYSGuild>.Instance().EnterGuildScene(false);
                }
                else
                {
                    Singleton<UIManager>.Instance().ShowUI(m_kData.uiType, m_kData.nParam1, m_kData.nParam2);
                }

            }
            else
            {
                GameObject obj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Guild_List, -1, -1);
                obj.GetComponent<UIGuildList>().SetType(true);
            }
        }
        else
        {
            // Other sources need a uiType from UI_NONE up to but not including UI_NUMBER; any
            // other value ignores the click without closing the tip.
            if (m_kData.uiType < FULLSCREENUI.UI_NONE ||
                m_kData.uiType >= FULLSCREENUI.UI_NUMBER)
            {
                return;
            }
		
			m_kTip.CloseUI();

            // For the shop, nParam1 is cast to EStoreType and passed to SYSShopSystem before
            // ShowUI is called.
            if (m_kData.uiType == FULLSCREENUI.UI_SHOP)
            {
                Singleton<SYSShopSystem>.Instance().SetStoreType((EStoreType)m_kData.nParam1);
            }
		
			GameObject kGo = Singleton<UIManager>.Instance().ShowUI(m_kData.uiType, m_kData.nParam1, m_kData.nParam2);
					
			if(m_kData.uiType == FULLSCREENUI.UI_TUITU)
			{
                // Only nParam1 values 0 and 1 are passed to UITuitu.SetType; with any other value
                // this call does not set the type.
                if (m_kData.nParam1 == 0)
                {
                    kGo.GetComponent<UITuitu>().SetType(0);
                }
                else if (m_kData.nParam1 == 1)
                {
                    kGo.GetComponent<UITuitu>().SetType(1);
                }
			}
        }

	}

	public void SetData(TipData data)
	{
		m_kData	=	data;
		
		m_kLabTitle.text	=	m_kData.strName;
		m_kLabDesc.text		=	m_kData.strDesc;
		
		RenderUtility.LoadUITexture(m_kTexIcon, m_kData.strIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
		
		// Closed sources get a disabled collider, so clicks never reach OnJumpToNextUI, and their
		// background is tinted to half brightness.
		if(m_kData.bLimitSysOpened)
		{
			m_kBoxCollider.enabled 	= 	true;
            m_kLabTip.text 			= 	ConstString.UI_Tip_GoCollect; //"[ff8400]前往获得[-]";
            m_kTextBg.color 		= 	new Color(1, 1, 1, 1);
		}
		else
		{
			m_kBoxCollider.enabled 	= 	false;
            m_kLabTip.text 			= 	ConstString.UI_WarEquipment_Type03; //"未开启";
            m_kTextBg.color 		= 	new Color(0.5f, 0.5f, 0.5f, 1);
		}
		
		this.gameObject.SetActive(true);
		
	}
}

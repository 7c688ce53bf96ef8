/*
 * Facebook invite and share panel. Each frame it polls SYSInfoSystem for the invited and shared
 * flags and the reward mail indices. Only when a value differs from its cached copy does it reload
 * that reward's icon and text and switch the matching button between its open and done states. The
 * buttons call SDK methods and send a game event, and closing goes through UIManager.
 */
using ProtoBuf;
using UnityEngine;

public class UIInvite : MonoBehaviour
{
	public GameObject m_kBtnExit;
	public GameObject m_kBtnInvite;
	public GameObject m_kBtnShare;
	
	public UILabel m_kLabelBtnInvite;
	public UILabel m_kLabelBtnShare;
	public UILabel m_kLabelInvite;
	public UILabel m_kLabelShare;
	
	public UITexture m_kTexRewardInvite;
	public UITexture m_kTexRewardShare;
	
	public UISprite m_kSpriteBtnInvite;
	public UISprite m_kSpriteBtnShare;
	
	public GameObject m_kShareNode;
	public GameObject m_kInviteNode;	
	
	bool m_bHasInvited = false;
	bool m_bHasShared = false;
	
	/// <summary>
	/// Starting at -1 means the first Update rebuilds both halves unless the system also reports -1
	/// and false.
	/// </summary>
	int m_nInviteIndex = -1;
	int m_nShareIndex = -1;
	
	private void Awake()
	{
		string kTest = ConstString.UI_INVITE_Content1 + ConstString.UI_INVITE_Content2 + ConstString.UI_INVITE_Content3 + ConstString.UI_INVITE_Content4;
	}
	
	private void Start()
	{
		UIEventListener.Get(m_kBtnInvite).onClick += OnClickInvite;
		UIEventListener.Get(m_kBtnShare).onClick += OnClickShare;
		UIEventListener.Get(m_kBtnExit).onClick += OnExit;
	}
	
    private void Update()
	{
		UpdateInvite();
		UpdateShare();
	}    
	
	private void OnReturn()
	{
		Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Invite);
	}

	private void OnExit(GameObject kGo)
	{
		Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Invite);
	}	
	
	private void OnClickInvite(GameObject go)
	{
		Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.FacebookSendRequest);
		Singleton<SYSEventSystem>.Instance().SendGameEvent(GameEventID.EVENT_FACE_INVITE);
	}
	
	private void OnClickShare(GameObject go)
	{
		Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.FacebookPublishFeed);
		Singleton<SYSEventSystem>.Instance().SendGameEvent(GameEventID.EVENT_FACE_SHARE);
	}
	
	private void UpdateInvite()
	{
		// Nothing is redone while both the flag and the index match the cached pair.
		if (m_bHasInvited == SYSInfoSystem.Instance().GetInvited() && m_nInviteIndex == SYSInfoSystem.Instance().GetInviteIndex())
		{
			return;
		}
		// The cache is updated before the lookups. If the mail is missing, the early return leaves
		// the button untouched, and nothing is retried until the values change again.
		m_bHasInvited = SYSInfoSystem.Instance().GetInvited();
		m_nInviteIndex = SYSInfoSystem.Instance().GetInviteIndex();
		
		CSVMail.Item mail = CSVMail.Instance().GetItem(m_nInviteIndex);
		if (mail == null || CSVMailAttachment.Instance().m_kItems == null)
		{
			return;
		}
		// Takes the first attachment whose type equals the mail's attachment type. Its goods type
		// picks the icon texture and its sParam fills the label.
		foreach (CSVMailAttachment.Item kTmp in CSVMailAttachment.Instance().m_kItems.Values)
		{
			if (kTmp.nType == mail.nAttachmentType)
			{
				RenderUtility.LoadUITexture(m_kTexRewardInvite, SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)kTmp.nGoodsType, 0), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
				m_kLabelInvite.text = kTmp.sParam;
				break;
			}
		}
		if (m_bHasInvited)
		{
			DisableInvite();
		}
		else
		{
			EnableInvite();
		}
	}
	private void UpdateShare()
	{
		if (m_bHasShared == SYSInfoSystem.Instance().GetShared() && m_nShareIndex == SYSInfoSystem.Instance().GetShareIndex())
		{
			return;
		}
		m_bHasShared = SYSInfoSystem.Instance().GetShared();
		m_nShareIndex = SYSInfoSystem.Instance().GetShareIndex();
		
		CSVMail.Item mail = CSVMail.Instance().GetItem(m_nShareIndex);
		if (mail == null || CSVMailAttachment.Instance().m_kItems == null)
		{
			return;
		}
		foreach (CSVMailAttachment.Item kTmp in CSVMailAttachment.Instance().m_kItems.Values)
		{
			if (kTmp.nType == mail.nAttachmentType)
			{
				RenderUtility.LoadUITexture(m_kTexRewardShare, SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)kTmp.nGoodsType, 0), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
				m_kLabelShare.text = kTmp.sParam;
				break;
			}
		}
		if (m_bHasShared)
		{
			DisableShare();
		}
		else
		{
			EnableShare();
		}
	}
	
	private void EnableShare()
	{
		m_kLabelBtnShare.text = ConstString.SocialShare;
		m_kSpriteBtnShare.spriteName = "ButtoneConfig03";
		// Enabling the collider lets the button take clicks again; DisableShare turns it off.
		m_kBtnShare.GetComponent<Collider>().enabled = true;
	}
	private void DisableShare()
	{
		m_kLabelBtnShare.text = ConstString.SocialShared;
		m_kSpriteBtnShare.spriteName = "ButtoneConfig00";
		m_kBtnShare.GetComponent<Collider>().enabled = false;
	}
	
	private void EnableInvite()
	{
		m_kLabelBtnInvite.text = ConstString.SocialInvite;
		m_kSpriteBtnInvite.spriteName = "ButtoneConfig03";
		m_kBtnInvite.GetComponent<Collider>().enabled = true;
	}
	private void DisableInvite()
	{
		m_kLabelBtnInvite.text = ConstString.SocialInvited;
		m_kSpriteBtnInvite.spriteName = "ButtoneConfig00";
		m_kBtnInvite.GetComponent<Collider>().enabled = false;
	}
}

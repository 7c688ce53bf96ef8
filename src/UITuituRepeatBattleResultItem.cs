/*
 * Shows one repeat-sortie result: the card won, up to four weapons with their passive skill names,
 * and a placeholder when no weapon can be shown. SetData resets every slot and then fills them
 * from the protocol result. It stores each parsed weapon in m_kWeaponData so that pressing or
 * clicking the matching button can open a tip for that slot through ShowTip.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITuituRepeatBattleResultItem : MonoBehaviour
{
	public UILabel			m_kTitle;

	private int				m_iIndex = 0;

	public GameObject		m_kNoWeapon;

	private UIRemoteCard	m_kCard = new UIRemoteCard();

	// 武器
	public static int ms_iMaxWeaponCount = 4;
	private UIMagicWeapon[]	m_kWeaponIcon = new UIMagicWeapon[ms_iMaxWeaponCount];
	/// <summary>
	/// Parsed weapon per slot. SetData does not clear entries for slots that are now empty, so
	/// ShowTip also checks that the icon is active.
	/// </summary>
	private MagicWeapon[]	m_kWeaponData = new MagicWeapon[ms_iMaxWeaponCount];

	private Vector3 m_kCardPositon = new Vector3(-134f, 34f, -2f);
	private Vector3 m_kCardScale = new Vector3(0.64f,0.64f,1f);
	private Vector3[] m_kWeaponLocation = new Vector3[] {	new Vector3(60,122,-1),
														new Vector3(196,122,-1),
														new Vector3(60,-24,-1),
														new Vector3(196,-24,-1)};

	// 武器武器特效的名称和背景
	public UILabel[]		m_kWeaponSkillName = new UILabel[ms_iMaxWeaponCount];
	public UITexture[]		m_kWeaponLabBG = new UITexture[ms_iMaxWeaponCount];

	public GameObject[]		m_kBtnClick = new GameObject[ms_iMaxWeaponCount];

	public GameObject		m_kTip;


	// Use this for initialization
	void Start () 
	{
		// Expects exactly four buttons, one per weapon slot. Press and click both go to shared
		// handlers, which find the slot by comparing the sender.
		UIEventListener.Get(m_kBtnClick[0]).onPress += OnPress;
		UIEventListener.Get(m_kBtnClick[1]).onPress += OnPress;
		UIEventListener.Get(m_kBtnClick[2]).onPress += OnPress;
		UIEventListener.Get(m_kBtnClick[3]).onPress += OnPress;

		UIEventListener.Get(m_kBtnClick[0]).onClick += OnClick;
		UIEventListener.Get(m_kBtnClick[1]).onClick += OnClick;
		UIEventListener.Get(m_kBtnClick[2]).onClick += OnClick;
		UIEventListener.Get(m_kBtnClick[3]).onClick += OnClick;

		for (int i = 0; i < ms_iMaxWeaponCount; ++i)
		{
			if (m_kWeaponIcon[i] == null)
			{
				m_kWeaponIcon[i] = SYSMagicWeapon.GetUIWeaponIcon();
				UIManager.AddChild(gameObject,m_kWeaponIcon[i].gameObject);
				m_kWeaponIcon[i].gameObject.transform.localPosition = m_kWeaponLocation[i];
				m_kWeaponIcon[i].gameObject.SetActive(false);
			}
		}

		m_kNoWeapon.gameObject.SetActive(false);
	}

	/// <param name="rResult">战斗数据</param>
	public void SetData(sanguoprotocol.RepeatBattleResult rResult)
	{
		// Resetting everything first means a reused row shows nothing from a previous result.
		m_kNoWeapon.gameObject.SetActive(false);

		// 武器
		for (int i = 0; i < ms_iMaxWeaponCount; ++i)
		{
			if (m_kWeaponSkillName[i])
			{
				m_kWeaponSkillName[i].gameObject.SetActive(false);
			}
			if (m_kWeaponLabBG[i])
			{
				m_kWeaponLabBG[i].gameObject.SetActive(false);
			}
			if (m_kWeaponIcon[i])
			{
				m_kWeaponIcon[i].gameObject.SetActive(false);
			}
		}

		m_iIndex = rResult.index;

		Card localcard = new Card(rResult.iCardID, 1,0);

		if (m_kCard == null)
		{
			m_kCard = UICardFactory.GetUIRemoteCard();
			UIManager.AddChild(gameObject, m_kCard.gameObject);
			m_kCard.gameObject.transform.localPosition = m_kCardPositon;
			m_kCard.gameObject.transform.localScale = m_kCardScale;			
			m_kCard.gameObject.SetActive(true);
		}

		m_kCard.SetReomoteCard(localcard,null,null,EBigCardDisplayType.DT_Big);

		// The displayed number is one-based: an index of 0 shows as 1.
		m_kTitle.text = string.Format(ConstString.UI_TuituRepeatBattleResultItem_Index,(m_iIndex + 1));

		int iShowCount = 0;
		for (int i = 0; i < ms_iMaxWeaponCount; ++i)
		{
			if (m_kWeaponIcon[i] == null)
			{
				continue;
			}

			if ((rResult.Weapon!=null) && (i < rResult.Weapon.Count)
				&& rResult.Weapon[i] != null)
			{

				MagicWeapon kWeaponData = Singleton<SYSMagicWeapon>.Instance().ParseWeapon(rResult.Weapon[i]);
				if (kWeaponData == null)
					{
					continue;
					}
				
				m_kWeaponData[i] = kWeaponData;

				m_kWeaponIcon[i].SetWeapon(kWeaponData,false);
				// A weapon whose guid is 0 is drawn in the selected state.
				m_kWeaponIcon[i].SetSelected(rResult.Weapon[i].guid == 0);
				m_kWeaponIcon[i].gameObject.SetActive(true);

				iShowCount++;
                
				if (m_kWeaponSkillName[i])
				{
					m_kWeaponSkillName[i].text = kWeaponData.GetPassiveSkillName();
					m_kWeaponSkillName[i].gameObject.SetActive(true);
				}
                
				// The label background appears only when the passive skill name is non-empty,
				// while the name label itself is shown for every parsed weapon.
				if (m_kWeaponLabBG[i] && kWeaponData.GetPassiveSkillName() != string.Empty)
				{
					m_kWeaponLabBG[i].gameObject.SetActive(true);
				}
			}
		}

		// The placeholder shows when no slot produced a visible icon, including when the weapon
		// list is null or every parse failed.
		if (iShowCount <= 0)
		{
			m_kNoWeapon.gameObject.SetActive(true);
		}
	}

	void OnPress(GameObject go, bool flag)
	{
		// A release while a tip exists destroys it. Any press, or a release with no tip, goes to
		// ShowTip.
		if (!flag && m_kTip != null)
		{
			Destroy(m_kTip);
		}
		else
		{
			ShowTip(go);
		}
	}

	void ShowTip(GameObject go)
	{
		if (m_kTip == null)
		{
			m_kTip = Singleton<UIManager>.Instance().ShowTip();
			// Buttons with local x below 100 place the tip at x -0.6; all others place it at -0.2.
			if (go.transform.localPosition.x < 100.0f)
			{
				m_kTip.transform.localPosition = new Vector3(-0.6f,-0.2f,-1f);
			}
			else
			{
				m_kTip.transform.localPosition = new Vector3(-0.2f, -0.2f, -1f);
			}
		}
		
		int iIndex = -1;
		for (int i = 0; i < ms_iMaxWeaponCount; ++i)
		{
			if (go == m_kBtnClick[i])
			{
				iIndex= i ;
			}
		}
		
		if (iIndex < 0)
		{
			return;
		}

		MagicWeapon kWeaponData = m_kWeaponData[iIndex];
		if (kWeaponData == null)
		{
			return;
		}

		// A hidden icon means this result has no weapon in that slot, so older data left in
		// m_kWeaponData is not shown.
		if (!m_kWeaponIcon[iIndex].gameObject.activeSelf)
		{
			return;
		}

		List<string> rTip = Singleton<SYSMagicWeapon>.Instance().GetWeaponTipDesc(kWeaponData);

		UITip comp = m_kTip.GetComponent<UITip>();
		if (comp == null)
		{
			return;
		}

		comp.SetWeapon(kWeaponData);
	}

	void OnClick(GameObject go)
	{
		ShowTip(go);
	}
}

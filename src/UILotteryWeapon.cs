/*
 * Shows the outcome of a magic-weapon draw. SetData plays a sound, shows the OK button and effect,
 * and sends the draw request; Update then polls the shop system every frame until its weapon list
 * is non-empty. The received IDs are copied, shown in the single slot or in up to ten slots, and
 * cleared from the shop system. Pressing an icon shows a tip for that weapon, and OK raises the
 * card shop refresh flag and closes the screen. Start must have built the icon instances before a
 * result is shown.
 */
using System.Collections.Generic;
using UnityEngine;


public class UILotteryWeapon : MonoBehaviour{

    public GameObject m_kBtnOK;
    public ShowSelfAfterTime m_kBtnOkController;
    public GameObject m_kFx;
    public float m_kTipVOffset = 50;
    public float m_kTipHOffset = 150;

    public GameObject m_kTip;
    public GameObject m_kBtnOneWeaponIcon;
    /// <summary>
    /// Needs at least 10 entries, since InitWeapons and SetTipPos index them directly.
    /// </summary>
    public GameObject[] m_kBtnTenWeaponsIcon;        //十连抽有10个

    private UIMagicWeapon[] m_kTenMagicWeaponsIcon = new UIMagicWeapon[10];
    private UIMagicWeapon m_kOneMagicWeaponIcon;
    /// <summary>
    /// IDs of the last draw; OnPress reads the pressed slot's weapon from here.
    /// </summary>
    private List<int> m_lWeapons = new List<int>();
    private int m_assetsDirtyFlag = 0;
    
    private int m_nLotType = 0;
    /// <summary>
    /// True from sending a request until its result is shown. It blocks new requests and drives the
    /// polling in Update.
    /// </summary>
    private bool m_bLotterying = false;

    private const int max_weapons=10;

    const string m_audioLotteryOne = "UIAudio/MWSingle";
    const string m_audioLotteryTen = "UIAudio/MWMultiple";

	void Awake () 
    {
       
    }

    void Start()
    {
        UIEventListener.Get(m_kBtnOK).onClick += OnShowOKClick;
        InitWeapons();
        AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_SCENE_BGM);
    }

    /// <summary>
    /// Each slot gets a press handler, starts hidden and receives its own icon instance. If a
    /// prefab fails to load, setup stops there and the remaining slots keep no icon.
    /// </summary>
    private void InitWeapons()
    {
        //单连抽
        UIEventListener.Get(m_kBtnOneWeaponIcon).onPress += OnPress;
        m_kBtnOneWeaponIcon.SetActive(false);

        GameObject kObjTmp = ResourceMgr.LoadResources("UI/UIWeaponIconPrefab");
        if (kObjTmp == null)
        {
            return;
        }
        UIManager.AddChild(m_kBtnOneWeaponIcon, kObjTmp);
        m_kOneMagicWeaponIcon = kObjTmp.GetComponent<UIMagicWeapon>(); 
        kObjTmp.SetActive(true);

        //十连抽
        for (int i = 0; i < max_weapons; i++)
        {
            UIEventListener.Get(m_kBtnTenWeaponsIcon[i]).onPress += OnPress;
            m_kBtnTenWeaponsIcon[i].SetActive(false);

            kObjTmp = ResourceMgr.LoadResources("UI/UIWeaponIconPrefab");
            if (kObjTmp == null)
            {
                return;
            }
            kObjTmp.SetActive(true);
            UIManager.AddChild(m_kBtnTenWeaponsIcon[i], kObjTmp);
            m_kTenMagicWeaponsIcon[i] = kObjTmp.GetComponent<UIMagicWeapon>();
        }
    }

    void OnDestroy()
    {
        AudioPlayer.Instance().Resume(AUDIO_TYPE.AT_SCENE_BGM);
    }

	void Update(){
        if (m_bLotterying)
        {
            RefreshResult();
        }
    }

    private void ActiveTop(){
        m_kFx.SetActive(true);
        m_kBtnOK.SetActive(true);
    }

    private void DeactiveTop(){
        m_kFx.SetActive(false);
        m_kBtnOK.SetActive(false);
    }

    /// <summary>
    /// Raises the card shop refresh flag before closing.
    /// </summary>
    private void OnShowOKClick(GameObject go)
    {
        //增加卡牌商店刷新的Flag
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_CardShopRefreshFlag);

        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_LotteryWeapon);
    }

    private void RefreshResult()
    {
        List<int> lWeapon = Singleton<SYSShopSystem>.Instance().GetWeaponList();

        if (lWeapon.Count > 0)
        {
            // The IDs are copied before ClearWeaponList, so the shown icons and tips keep them
            // after the shop system's list is cleared.
            m_lWeapons.Clear();
            m_lWeapons.AddRange(lWeapon);
            SetWeapons(m_lWeapons);
            Singleton<SYSShopSystem>.Instance().ClearWeaponList();

            m_bLotterying = false;
        }
    }

    /// <summary>
    /// One ID fills the single slot and hides all ten. Any other count fills slots from 0 upward
    /// and must not exceed 10.
    /// </summary>
    private void SetWeapons(List<int> weaponsID)
    {
        if (weaponsID.Count == 1)//单连抽
        {
            m_kOneMagicWeaponIcon.SetWeapon(weaponsID[0]);
            m_kBtnOneWeaponIcon.SetActive(true);
            for (int j = 0; j < max_weapons; j++)
            {
                m_kBtnTenWeaponsIcon[j].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < weaponsID.Count; i++)
            {
                m_kTenMagicWeaponsIcon[i].SetWeapon(weaponsID[i]);
                m_kBtnTenWeaponsIcon[i].SetActive(true);
            }
            m_kBtnOneWeaponIcon.SetActive(false);
        }
    }

    /// <summary>
    /// Type 1 is a single draw and 2 a ten draw, which only chooses the sound; other values send
    /// with an empty sound path. Calls while a draw is pending are ignored.
    /// </summary>
    public void SetData(int nType)
    {
        if (m_bLotterying)
        {
            return;
        }

        string strAudioType = string.Empty;

        switch (nType)
        {
            case 1:
                strAudioType = m_audioLotteryOne;
                break;
            case 2:
                strAudioType = m_audioLotteryTen;
                break;
            default:
                break;
        }
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, strAudioType, false, 1f, null);

        ActiveTop();
        //发送协议
        m_bLotterying = true;

        sanguoprotocol.GameEvent kReq = new sanguoprotocol.GameEvent();

        kReq.intparam = new List<int>();
        kReq.intparam.Add(nType);

        Game.Instance().GetNetMsgSender().Send(kReq, ProtocolType.CS_MWEAPON_LOTTERY);

        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(762, 0.5f, 10f);
    }

    /// <summary>
    /// A press shows a tip for the pressed slot's weapon, and a release destroys it. A slot not
    /// matched within the current result count falls back to index 0.
    /// </summary>
    private void OnPress(GameObject go, bool flag)
    {
        if (!flag && m_kTip != null)
        {
            Destroy(m_kTip);
            return;
        }

        if (m_kTip == null) 
        {
            m_kTip = Singleton<UIManager>.Instance().ShowTip();
            SetTipPos(go);
        }

        int nIndx = 0;
        if (go == m_kBtnOneWeaponIcon)
        {
            nIndx = 0;
        }
        else
        {
            for (int i = 0; i < m_lWeapons.Count; i++)
            {
                if (go == m_kBtnTenWeaponsIcon[i])
                {
                    nIndx = i;
                    break;
                }
            }
        }
        MagicWeapon kMw = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(m_lWeapons[nIndx]);
        List<string> kStrList = Singleton<SYSMagicWeapon>.Instance().GetWeaponTipDesc(kMw);
        UITip kTip = m_kTip.GetComponent<UITip>();

        if (kTip == null)
        {
            return;
        }

        kTip.SetWeapon(kMw);
    }

    void SetTipPos(GameObject kGo)
    {
        // Slots 0, 2, 4, 5, 8 and 9 put the tip at the left offset, the single slot slightly
        // further left, and all other slots to the right.
        if (kGo == m_kBtnTenWeaponsIcon[0] || kGo == m_kBtnTenWeaponsIcon[2] || kGo == m_kBtnTenWeaponsIcon[4] || kGo == m_kBtnTenWeaponsIcon[8] || kGo == m_kBtnTenWeaponsIcon[9] || kGo == m_kBtnTenWeaponsIcon[5])
        {
            m_kTip.gameObject.transform.localPosition = new Vector3(-0.55f,-0.25f,-2f);
        }
        else if (kGo == m_kBtnOneWeaponIcon)
        {
			m_kTip.gameObject.transform.localPosition = new Vector3(-0.6f,-0.25f,-2f);
		}
        else
        {
			m_kTip.gameObject.transform.localPosition = new Vector3(0.4f,-0.25f,-2f);
		}
    }
}

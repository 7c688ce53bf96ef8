/*
 * Hosts the JueXing views for one card. While the card's JueXing state is inactive it shows the
 * unlock view; otherwise it shows either the upgrade view or the talent view. SetData stores the
 * card guid and calls RefreshUI, which looks the card up in SYSCardSystem and picks the view. The
 * same refresh runs whenever an MN_JueXing_Upgrade message arrives.
 */
using Object = UnityEngine.Object;
using UnityEngine;
/// <summary>
/// 本类负责整个面板的初始化和界面切换
/// </summary>
public class UICardJueXing : MonoBehaviour {
    public UICardJueXingUpgrade m_kPanelUpgrade;
    public UICardJueXingUnLock m_kPanelUnlock;
    public UICardJueXingTalent m_kPanelTalent;
    public Animation m_kAlphaUpgrade;
    public Animation m_kAlphaTalent;
    public GameObject m_kBtnTalent;
    public GameObject m_kBtnUpgrade;

    private Card m_kCard;
    private int m_nGuid = SYSCardSystem.INVALID_GUID;

    // Use this for initialization
    void Start() {
        // Uses = rather than +=, so any delegate already on these buttons is replaced.
        UIEventListener.Get(m_kBtnTalent).onClick = OnChangePanel;
        UIEventListener.Get(m_kBtnUpgrade).onClick = OnChangePanel;
        //升级成功后消息回来，需要刷新下面板
        MessageHelper.AddListener(MessageName.MN_JueXing_Upgrade, RefreshUI);
    }

    /// <summary>
    /// Pairs with the AddListener in Start, so a destroyed panel no longer receives refreshes.
    /// </summary>
    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_JueXing_Upgrade, RefreshUI);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="nId"></param>
    public void SetData(int nId) {
        m_nGuid = nId;
        gameObject.SetActive(true);
        RefreshUI();
    }

    private void RefreshUI()
    {
        m_kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
        // True once JueXing is active; false routes to the unlock view.
        bool bLock = m_kCard.GetJueXingActive();
        if (!bLock)//觉醒未解锁
        {
            m_kPanelUnlock.SetData(m_nGuid);
            m_kPanelUpgrade.gameObject.SetActive(false);//开始觉醒界面
            m_kPanelTalent.gameObject.SetActive(false);//觉醒天赋界面
        }
        else
        {
            m_kPanelUnlock.gameObject.SetActive(false);
            //重新刷新两个面板
            if (m_kPanelTalent.gameObject.activeSelf)
            {
                m_kPanelTalent.SetData(m_nGuid);
            }
            else
            {
                m_kPanelUpgrade.SetData(m_nGuid);
            }
        }
    }

    /// <summary>
    /// 置换面板
    /// </summary>
    /// <param name="kGo"></param>
    private void OnChangePanel(GameObject kGo) {
        // Clicks are ignored while either animation plays.
        if (m_kAlphaUpgrade.isPlaying || m_kAlphaTalent.isPlaying)
        {
            return;
        }
        if (kGo == m_kBtnTalent) {
            m_kPanelTalent.gameObject.SetActive(true);
            m_kPanelUpgrade.gameObject.SetActive(false);
            m_kPanelTalent.SetData(m_nGuid);
        }
        else if (kGo == m_kBtnUpgrade) {
            m_kPanelTalent.gameObject.SetActive(false);
            m_kPanelUpgrade.gameObject.SetActive(true);
            m_kPanelUpgrade.SetData(m_nGuid);
        }
    }
}

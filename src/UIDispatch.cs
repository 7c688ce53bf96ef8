using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;

/// <summary>
/// Dispatch screen (sending generals out on the maps): the generals out and the most that may go,
/// the events they finished, action points and renown. The auto button sends the strongest free
/// generals, the map buttons send the free generals strong enough for that map, the reward button
/// collects the finished events, the quick button finishes the events that allow it, the close
/// button closes the screen. The generals out walk on the map, each a copy of the map's general;
/// one held at an event stands at an event place of the map his power sends him to. The screen
/// stays shown under other screens (UIManager leaves it when it hides the screen underneath).
/// </summary>
public class UIDispatch : MonoBehaviour
{
    public UILabel m_kLabCardCount;
    public UILabel m_kLabEventCount;
    public UILabel m_kLabActionPoint;
    public UILabel m_kLabRenown;
    public GameObject[] m_kBtnMaps;             // one per map, in map order (map id = index + 1)
    public UILabel[] m_kLabMapNames;
    public GameObject m_kBtnAuto;
    public GameObject m_kBtnReward;
    public GameObject m_kBtnQuick;
    public GameObject m_kBtnClose;
    public GameObject m_kMap;
    public DispatchNPCAI m_kGeneral;             // the map's general (inactive), copied for each general out

    private float m_fTick = 1f;
    private int m_nCardDirty = -1;
    private List<DispatchNPCAI> m_kGenerals = new List<DispatchNPCAI>();

    void Start()
    {
        if (m_kBtnAuto != null) UIEventListener.Get(m_kBtnAuto).onClick += OnAuto;
        if (m_kBtnReward != null) UIEventListener.Get(m_kBtnReward).onClick += OnReward;
        if (m_kBtnQuick != null) UIEventListener.Get(m_kBtnQuick).onClick += OnQuick;
        if (m_kBtnClose != null) UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        if (m_kBtnMaps != null)
        {
            for (int i = 0; i < m_kBtnMaps.Length; ++i)
            {
                if (m_kBtnMaps[i] != null)
                {
                    UIEventListener.Get(m_kBtnMaps[i]).onClick += OnMap;
                }
            }
        }

        List<string> kNames = Singleton<SysDispatch>.Instance().GetMapNameList();
        if (m_kLabMapNames != null && kNames != null)
        {
            for (int i = 0; i < m_kLabMapNames.Length && i < kNames.Count; ++i)
            {
                if (m_kLabMapNames[i] != null)
                {
                    m_kLabMapNames[i].text = kNames[i];
                }
            }
        }
        Singleton<SysDispatch>.Instance().OnReqAccreditCard();
        Singleton<SysDispatch>.Instance().OnReqDispatchActionPoint();
    }

    void Update()
    {
        m_fTick += Time.deltaTime;
        if (m_fTick < 1f)
        {
            return;
        }
        m_fTick = 0f;
        SysDispatch kSys = Singleton<SysDispatch>.Instance();
        UT_UIHelper.SetText(m_kLabCardCount, string.Format("{0}/{1}", kSys.GetAccreditCardNum(), kSys.GetMaxCardCount()));
        UT_UIHelper.SetText(m_kLabEventCount, kSys.GetFinishEventNum().ToString());
        UT_UIHelper.SetText(m_kLabActionPoint, kSys.OnGetActionPoint().ToString());
        UT_UIHelper.SetText(m_kLabRenown, kSys.GetRenown().ToString());
        if (m_kBtnQuick != null)
        {
            m_kBtnQuick.SetActive(kSys.HasAutoEvent());
        }
        if (m_nCardDirty != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AccreditCard))
        {
            m_nCardDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AccreditCard);
            ShowGenerals();
        }
    }

    private void ShowGenerals()
    {
        foreach (DispatchNPCAI kOld in m_kGenerals)
        {
            Destroy(kOld.gameObject);
        }
        m_kGenerals.Clear();
        SysDispatch kSys = Singleton<SysDispatch>.Instance();
        if (m_kMap == null || m_kGeneral == null || kSys.GetAccreditCardInfo() == null)
        {
            return;
        }
        for (int i = 0; i < kSys.GetAccreditCardInfo().AccreditCards.Count; ++i)
        {
            AccreditCardNode kNode = kSys.GetAccreditCardInfo().AccreditCards[i];
            Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard((int)kNode.card_guid);
            if (kCard == null)
            {
                continue;
            }
            DispatchNPCAI kGeneral = NGUITools.AddChild(m_kMap, m_kGeneral.gameObject).GetComponent<DispatchNPCAI>();
            kGeneral.SetData((int)kNode.card_guid, kCard.GetCsvId(), (int)kNode.event_id);
            List<Vector3> kPlaces = kSys.GetEventPosList(kSys.GetMaxMapIdByGuid((int)kNode.card_guid));
            if (kNode.event_id != 0 && kPlaces != null && kPlaces.Count > 0)
            {
                kGeneral.SetFrozen(kPlaces[i % kPlaces.Count]);
            }
            m_kGenerals.Add(kGeneral);
        }
    }

    // a general tapped to talk hides what the others say
    void HideAllDialog()
    {
        foreach (DispatchNPCAI kGeneral in m_kGenerals)
        {
            kGeneral.HideMyDialog();
        }
    }

    private void OnAuto(GameObject kGo)
    {
        Singleton<SysDispatch>.Instance().OnReqAutoDispatch();
    }

    private void OnMap(GameObject kGo)
    {
        for (int i = 0; i < m_kBtnMaps.Length; ++i)
        {
            if (m_kBtnMaps[i] != kGo)
            {
                continue;
            }
            int nMapId = i + 1;
            int nLimit = Singleton<SysDispatch>.Instance().GetMapZhanLiLimit(nMapId);
            List<int> kCards = Singleton<SysDispatch>.Instance().OnGetCardGuidListByZhanli(nLimit);
            int nFree = Mathf.Max(0, Singleton<SysDispatch>.Instance().GetMaxCardCount() - Singleton<SysDispatch>.Instance().GetAccreditCardNum());
            if (kCards.Count > nFree)
            {
                kCards.RemoveRange(nFree, kCards.Count - nFree);
            }
            if (kCards.Count == 0)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_DispatchNoWarriors);
                return;
            }
            Singleton<SysDispatch>.Instance().OnReqSelectDispatch(kCards, nMapId);
            return;
        }
    }

    private void OnReward(GameObject kGo)
    {
        int nCount = Singleton<SysDispatch>.Instance().GetFinishEventNum();
        if (nCount > 0)
        {
            Singleton<SysDispatch>.Instance().OnReqDispatchReward(nCount);
        }
    }

    private void OnQuick(GameObject kGo)
    {
        Singleton<SysDispatch>.Instance().OnReqAutoFinishEvent();
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Dispatch);
    }
}

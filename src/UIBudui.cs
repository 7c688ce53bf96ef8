/*
 * Drives the Budui screen: a row of up to five commander slots for the plan on screen, a
 * Detail/SuiCong/weapon tab area for the selected commander, and buttons to switch between three
 * plans and apply one. Init builds the widgets and picks a default commander. RrefreshUI and
 * RrefreshTroop then fill the slots from SYSBuduiSystem.GetTroopData(m_nCurPlan) and rebuild
 * m_nGuidList, which is indexed by slot. Update polls three dirty counters and repaints when one
 * moves, and it turns the SpringPanel's resting x offset into a slot index that selects a
 * commander through ChangeGuid. m_nCurPlan is the plan on screen and m_nUsingPlan is the active
 * one; the SuiCong tab, the weapon tab and slot selection are refused while the two differ.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

public class UIBudui : MonoBehaviour
{
    /// <summary>
    /// Number of troop slots read from SCDataTroops.troops. Several loops below use the literal 5
    /// for the same bound, so both must change together.
    /// </summary>
    private const int Max_Budui_Count = 5;

    public GameObject m_kObj;
    public GameObject m_kBtnOperation;

    public GameObject m_kBtnDetail;
    public GameObject m_kBtnSuiCong;
    public GameObject m_kBtnWeapon;

    public UITexture m_kTexDetailBg;
    public UITexture m_kTexSuiCongBg;
    public UITexture m_kTexWeaponBg;

    public UILabel m_kLabBtnDetail;
    public UILabel m_kLabBtnSuiCong;
    public UILabel m_kLabBtnWeapon;

    public GameObject m_kBtnChangeWeapon1;
    public GameObject m_kBtnChangeWeapon2;
    public GameObject m_kBtnDefaultWeaponObj;

    public GameObject m_kBtnWeaponManager;

    public GameObject m_kAnchor;

    public GameObject m_kGrid;

    public SpringPanel m_kSpring;

    public GameObject m_kDefaultUI;

    public GameObject m_kObjDetail;
    /// <summary>
    /// The SuiCong and weapon panels are wired in the scene. The card detail panel below is created
    /// at runtime by InitDetail and can be null until Init has run.
    /// </summary>
    public UIBuduiSuicong m_kPanelSuiCong;
    private UICardDetail m_kPanelDetail;

    public UIWeaponSelectDetail m_kPanelWeaponDetail;
    public GameObject m_kPanelWeapon;

    public GameObject m_kBtnApplyTroop;
    public UILabel m_kLabApply;

    public GameObject m_kIconUsingPlan;

    /// <summary>
    /// Guid of the selected commander card. ChangeGuid writes it, and the tab panels and the weapon
    /// and operation buttons read it. A value of 0 hides m_kObj.
    /// </summary>
    private int m_nGuid;

    /// <summary>
    /// Number of unlocked slots, read from LT_UnitIndexLimit in Init. Slots at or beyond it get the
    /// "none" sprite instead of "add".
    /// </summary>
    private int m_nWarriorCountLimit = 0;
    /// <summary>
    /// Slot index of the last clicked slot button, kept so that OnCardSelectUIOK knows which slot
    /// to change once the selection UI returns.
    /// </summary>
    private int m_nIndex;
    /// <summary>
    /// One big card widget per unlocked slot. Init only ever appends to this list, so it grows when
    /// more slots unlock and is never shrunk.
    /// </summary>
    List<UIPlayerCard> m_kPlayerCardUIList = new List<UIPlayerCard>();
    /// <summary>
    /// Five small portraits, one under each slot button. The selected one is scaled to 0.85 and the
    /// others to 0.75.
    /// </summary>
    List<UIPortraitByGuid> m_kCardPortraitList = new List<UIPortraitByGuid>();
    public List<GameObject> m_kDefaultTexList = new List<GameObject>();
    public List<GameObject> m_kBtnWarriorSelectList = new List<GameObject>();
    public List<UISprite> m_kWarriorSpriteList = new List<UISprite>();
    /// <summary>
    /// Commander guid for each of the five slots of the displayed plan, with 0 for empty slots, so
    /// an index here is also a slot index and a spring page.
    /// </summary>
    List<int> m_nGuidList = new List<int>();

    /// <summary>
    /// These three fields capture the current dirty counters when the component is constructed.
    /// Update compares against them, so a change made before the first Update still triggers one
    /// repaint.
    /// </summary>
    private int m_nCardDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
    private int m_nDecFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
    private int m_nPlanDrity = Singleton<SYSBuduiSystem>.Instance().GetDirty();

    public List<GameObject> m_kChangeTroopList = new List<GameObject>();
    public List<UITexture> m_kBtnPlanBgList = new List<UITexture>();
    /// <summary>
    /// Plan index shown on screen. The plan buttons set it to 0, 1 or 2, and OnEnable and Init
    /// reset it to the active plan.
    /// </summary>
    int m_nCurPlan = -1;
    /// <summary>
    /// Active plan as last read from SYSBuduiSystem, or copied from m_nCurPlan after a plan-dirty
    /// change. The tab guards compare it with m_nCurPlan.
    /// </summary>
    int m_nUsingPlan = -1;
    [HideInInspector]
    private EBattleType m_eEnterFlag;
    /// <summary>
    /// Subtracted from a plan button's local position to place the "using" icon beside that button.
    /// </summary>
    Vector3 vIconOffset = new Vector3(15, 0, 5);

	// Use this for initialization
    void Start()
    {
        // The three tab buttons, the operation button and the weapon manager button share
        // OnButtonClick, which tells them apart by the clicked GameObject.
        UIEventListener.Get(m_kBtnDetail).onClick += OnButtonClick;
        UIEventListener.Get(m_kBtnSuiCong).onClick += OnButtonClick;
        UIEventListener.Get(m_kBtnWeapon).onClick += OnButtonClick;
        UIEventListener.Get(m_kBtnOperation).onClick += OnButtonClick;

        UIEventListener.Get(m_kBtnWeaponManager).onClick += OnButtonClick;

        for (int i = 0; i < m_kBtnWarriorSelectList.Count; ++i)
        {
            UIEventListener.Get(m_kBtnWarriorSelectList[i]).onClick += ShowCardSelectUI;
        }
        UIEventListener.Get(m_kBtnChangeWeapon1).onClick += OnChangeWeapon;
        UIEventListener.Get(m_kBtnChangeWeapon2).onClick += OnChangeWeapon;

        UIEventListener.Get(m_kBtnApplyTroop).onClick += OnApplyTroop;

        // The weapon tab is shown only when the JunQi module reports as opened.
        m_kBtnWeapon.SetActive(SYSInfoSystem.Instance().IsOpened((int)(ModuleID.JunQi)));

        for (int i = 0; i < m_kChangeTroopList.Count; ++i)
        {
            UIEventListener.Get(m_kChangeTroopList[i]).onClick += OnChangeTroop;
        }
    }

    void OnEnable()
    {
        // OnEnable can run before Init has created the detail panel, so the panel is refreshed
        // only if it already exists.
        if (null != m_kPanelDetail)
        {
            m_kPanelDetail.SetCardData(Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid), m_nGuid, null, true);
        }
        // Every time the screen is shown again, the view returns to the active plan, and the query
        // plan is synced before the refresh reads it.
        m_nUsingPlan = Singleton<SYSBuduiSystem>.Instance().GetUsingPlan();
        m_nCurPlan = m_nUsingPlan;
        SYSBuduiSystem.m_nQueryPlan = m_nCurPlan;
        RrefreshUI();
        RefreshBtnState();
    }

    public void OnChangeWeapon(GameObject kGo)
    {
        OnSelectWeapon();
    }

    void Update()
    {
        // Each counter is compared with the stored copy, and the stored copy is updated before the
        // repaint so that the next frame does not repaint again.
        int nCardDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
        if (m_nCardDirtyflag != nCardDirtyflag)
        {
            m_nCardDirtyflag = nCardDirtyflag;
            RrefreshUI();
        }
        int nDecFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
        if (m_nDecFlag != nDecFlag)
        {
            m_nDecFlag = nDecFlag;
            RrefreshUI();
        }

        // A change to the plan counter is taken to mean the requested plan change took effect, so
        // the plan on screen becomes the using plan and the button states are redrawn.
        int nDirty = Singleton<SYSBuduiSystem>.Instance().GetDirty();
        if(m_nPlanDrity != nDirty)
        {
            m_nUsingPlan = m_nCurPlan;
            m_nPlanDrity = nDirty;
            RrefreshUI();
            RefreshBtnState();
        }

        //判断界面是否已经滑动到最适合位置，如果已经达到则改变卡牌guid为该guid
        if ((int)m_kSpring.target.x == 0)
        {
            if(m_nGuidList.Count < 1)
            {
                return;
            }
            ChangeGuid(m_nGuidList[0]);
        }
        else if ((int)m_kSpring.target.x == (0-305))
        {
            if (m_nGuidList.Count < 1)
            {
                return;
            }
            ChangeGuid(m_nGuidList[1]);
        }
        else if ((int)m_kSpring.target.x == (0 - 305 * 2))
        {
            if (m_nGuidList.Count < 1)
            {
                return;
            }
            ChangeGuid(m_nGuidList[2]);
        }
        else if ((int)m_kSpring.target.x == (0 - 305 * 3))
        {
            if (m_nGuidList.Count < 1)
            {
                return;
            }
            ChangeGuid(m_nGuidList[3]);
        }
        else if ((int)m_kSpring.target.x == (0 - 305 * 4))
        {
            if (m_nGuidList.Count < 1)
            {
                return;
            }
            ChangeGuid(m_nGuidList[4]);
        }
    }

    /// <summary>
    /// Switching to the commander already selected returns at once. This matters because Update
    /// calls this every frame while the spring rests on a page.
    /// </summary>
    private void ChangeGuid(int nGuid)
    {
        if (m_nGuid == nGuid)
        {
            return;
        }
        m_nGuid = nGuid;
        if (m_nGuid != 0)
        {
            // Only panels that are currently active are refreshed. A hidden panel is loaded when
            // its tab is opened, through OnButtonClick.
            if (m_kPanelSuiCong.gameObject.activeSelf)
            {
                m_kPanelSuiCong.SetGuid(m_nGuid);
            }
            if (m_kPanelDetail.gameObject.activeSelf)
            {
                m_kPanelDetail.SetCardData(Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid), m_nGuid, null, true);
            }
            // The weapon area is updated only when a troop with this commander exists. With a
            // missing troop, the weapon panel keeps its previous state.
            SCDataTroops.OneTroop kTroop = SYSBuduiSystem.GetOneTroop(m_nGuid);
            if (null != kTroop)
            {
                MagicWeapon kWeapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(kTroop.magicweaponguid);
                if (null != kWeapon)
                {
                    m_kPanelWeaponDetail.SetData(kWeapon);
                    m_kPanelWeaponDetail.gameObject.SetActive(true);

                    m_kBtnDefaultWeaponObj.gameObject.SetActive(false);
                }
                else
                {
                    m_kPanelWeaponDetail.gameObject.SetActive(false);

                    m_kBtnDefaultWeaponObj.gameObject.SetActive(true);
                }
            }
            m_kObj.gameObject.SetActive(true);
            // The red-dot prompts are bound even when kTroop is null. In that case the empty
            // checks in SYSBuduiSystem decide what a null troop means.
            UIPromptManager.BindPromptForButton(m_kBtnSuiCong, Singleton<SYSBuduiSystem>.Instance().IsSuicongEmpty(kTroop));
            UIPromptManager.BindPromptForButton(m_kBtnWeapon, Singleton<SYSBuduiSystem>.Instance().IsWeaponEmpty(kTroop));
            UIPromptManager.BindPrompt(m_kBtnChangeWeapon2, Singleton<SYSBuduiSystem>.Instance().IsWeaponEmpty(kTroop));
        }
        else
        {
            m_kObj.gameObject.SetActive(false);
        }

        if(null == m_nGuidList || m_nGuidList.Count < 1 || null == m_kCardPortraitList || m_kCardPortraitList.Count < 1)
        {
            return;
        }
        // Portrait i matches slot i, so only the portrait whose slot guid equals the selection
        // gets the larger 0.85 scale. For example, with guids [11,0,33,0,0] and 33 selected,
        // portrait 2 is enlarged and the rest are set to 0.75.
        for (int i = 0; i < m_kCardPortraitList.Count; ++i)
        {
            if(i >= m_nGuidList.Count)
            {
                continue;
            }
            if (m_nGuid == m_nGuidList[i])
            {
                m_kCardPortraitList[i].gameObject.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }
            else
            {
                m_kCardPortraitList[i].gameObject.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
            }
        }

    }

    public void OnButtonClick(GameObject kGo)
    {
        // Every button routed here first needs a selected commander. With none selected, a notice
        // is shown and the click is dropped.
        if (m_nGuid == SYSCardSystem.INVALID_GUID)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_BUDUI_NotSelect);
            return;
        }

        // The tabs follow one pattern: the chosen tab's panel is shown, the other two are hidden,
        // Button02_Tex marks the chosen tab and Button03_Tex the others.
        if (kGo == m_kBtnDetail)
        {

            m_kObjDetail.gameObject.SetActive(true);
            m_kPanelDetail.SetCardData(Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid), m_nGuid, null, true);
            m_kPanelSuiCong.gameObject.SetActive(false);
            m_kPanelWeapon.gameObject.SetActive(false);

            RenderUtility.LoadUITexture(m_kTexDetailBg, "Common/Button/Button02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexSuiCongBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexWeaponBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
        else if (kGo == m_kBtnSuiCong)
        {
            // The SuiCong and weapon tabs edit the active troop, so they are refused while another
            // plan is on screen.
            if(m_nCurPlan != m_nUsingPlan)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Budui_NotUsingPlan);
                return;
            }
            m_kPanelSuiCong.SetGuid(m_nGuid);
            m_kPanelSuiCong.gameObject.SetActive(true);
            m_kObjDetail.gameObject.SetActive(false);
            m_kPanelWeapon.gameObject.SetActive(false);

            RenderUtility.LoadUITexture(m_kTexDetailBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexSuiCongBg, "Common/Button/Button02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexWeaponBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
        else if (kGo == m_kBtnWeapon)
        {
            if (m_nCurPlan != m_nUsingPlan)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Budui_NotUsingPlan);
                return;
            }
            m_kPanelWeapon.gameObject.SetActive(true);
            m_kObjDetail.gameObject.SetActive(false);
            m_kPanelSuiCong.gameObject.SetActive(false);

            RenderUtility.LoadUITexture(m_kTexDetailBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexSuiCongBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexWeaponBg, "Common/Button/Button02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
        else if (kGo == m_kBtnOperation)
        {
            GameObject kOperationUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Card_Operation);
            if (null == kOperationUI)
            {
                return;
            }
            List<int> nGuidList = new List<int>();

            //显示站位后面的武将
            int index = -1;
            // The operation UI receives the selected commander first, then the commanders in the
            // later slots, then the earlier ones, with no duplicates or zeros. For example, slots
            // [11,0,33,44,0] with 33 selected give 33 and 44 in this pass, then 11 in the next
            // pass, for [33,44,11]. The guids come from PlayerData's troops, not from the plan on
            // screen.
            for (int i = 0; i < Max_Budui_Count; i++)
            {
                SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
                if (kTroopData.troops[i].commandercardguid != 0 && kTroopData.troops[i].commandercardguid == m_nGuid)
                {
                    index = i;
                }
                if (index >= 0 && i >= index && kTroopData.troops[i].commandercardguid != 0 && (!nGuidList.Contains(kTroopData.troops[i].commandercardguid)))
                {
                    nGuidList.Add(kTroopData.troops[i].commandercardguid);
                }
            }
            for (int i = 0; i < Max_Budui_Count; i++)
            {
                SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
                if (kTroopData.troops[i].commandercardguid != 0 && (!nGuidList.Contains(kTroopData.troops[i].commandercardguid)))
                {
                    nGuidList.Add(kTroopData.troops[i].commandercardguid);
                }
            }
            kOperationUI.GetComponent<UICardOperation>().SetData(nGuidList);
        }
        else if(kGo == m_kBtnWeaponManager)
        {
            // The weapon manager opens only for a troop whose weapon guid resolves to a
            // MagicWeapon. Otherwise a notice says there is no weapon.
            SCDataTroops.OneTroop kTroop = SYSBuduiSystem.GetOneTroop(m_nGuid);
            if (null != kTroop)
            {
                MagicWeapon kWeapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(kTroop.magicweaponguid);
                if (null != kWeapon)
                {
                    GameObject kWeaponOperationUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Weapon_Operation);
                    UIWeaponOperation kOperationUI = kWeaponOperationUI.GetComponent<UIWeaponOperation>();
                    kOperationUI.SetWeapon(kWeapon);
                }
                else
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Budui_NoWeapon);
                }
            }
        }
    }

    //选择宝具
    public void OnSelectWeapon()
    {
        // The selectable weapons are limited by the weapon types in the card's CSV row, so the
        // method returns without a UI if either the card or its CSV item is missing.
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
        if (null == kCard)
        {
            return;
        }
        CSVCard.Item kCsvCard = CSVCard.Instance().GetItem(kCard.GetCsvId());
        if (null == kCsvCard)
        {
            return;
        }

        MagicWeaponFilterController kFilterController = new MagicWeaponFilterController();
        kFilterController.AddFilter(new MagicWeaponTypeFilter(kCsvCard.arrWeaponType));

        //卡牌已经装上的宝具id
        int i;
        // The weapon already equipped on this commander's slot is also added as a guid filter,
        // with false passed as its second argument. Only the first matching slot counts.
        for (i = 0; i < Max_Budui_Count; i++)
        {
            SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
            if (m_nGuid == kTroopData.troops[i].commandercardguid && 0 != kTroopData.troops[i].magicweaponguid)
            {
                kFilterController.AddFilter(new MagicWeaponGuidFilter(kTroopData.troops[i].magicweaponguid), false);
                break;
            }
        }
        List<MagicWeapon> kWeaponList = new List<MagicWeapon>();
        // The filters run on a copy of the weapons held in SYSMagicWeapon, and that copy is then
        // sorted with false passed to the sorter.
        kWeaponList.AddRange(Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Values);
        kFilterController.Run(kWeaponList);

        MagicWeaponSort kSorter = new MagicWeaponSort();
        kSorter.Sort(kWeaponList, false);

        //第一个位置是卸下宝具
        if (Singleton<SYSMagicWeapon>.Instance().GetCardEquipedWeapon(m_nGuid) != 0)
        {
            // The extra entry is added only when the card already has a weapon. Because
            // onSelectWeaponOK forwards the chosen value, a chosen 0 takes the DequipWeapon branch
            // of SendEquWeaponRequest.
            kWeaponList.Insert(0, new MagicWeapon(0, 0, 0, false));
        }

        UIWeaponList kWeaponListUI;
        GameObject kWeaponListGO = Singleton<UIManager>.Instance().ShowSelectWeaponUI();
        if (null == kWeaponListGO)
        {
            return;
        }
        kWeaponListUI = kWeaponListGO.GetComponent<UIWeaponList>();
        kWeaponListUI.SetWeaponList(kWeaponList, string.Empty);
        kWeaponListUI.gameObject.SetActive(true);
        // The result comes back asynchronously through onSelectWeaponOK, which finds the slot
        // again from m_nGuid at that time.
        kWeaponListUI.m_eventOnWeaponSelect += onSelectWeaponOK;
    }

    /// <summary>
    /// Only the first chosen entry is used. It is applied to the first slot whose commander is the
    /// selected card. If no slot matches, nothing is sent.
    /// </summary>
    void onSelectWeaponOK(List<int> nCardList)
    {
        if (nCardList.Count <= 0)
        {
            return;
        }
        int i;
        for (i = 0; i < Max_Budui_Count; i++)
        {
            SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
            if (m_nGuid == kTroopData.troops[i].commandercardguid)
            {
                SendEquWeaponRequest(i, nCardList[0]);
                break;
            }
        }
    }

    /// <summary>
    /// nIndex is the troop slot and nGuid the weapon. A guid of 0 means dequip, and any other guid
    /// means equip.
    /// </summary>
    public void SendEquWeaponRequest(int nIndex, int nGuid)
    {
        //装备
        if (0 != nGuid)
        {
            MagicWeapon kWeapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(nGuid);
            if (null == kWeapon)
            {
                return;
            }

            //在其他人身上
            for (int i = 0; i < Max_Budui_Count; i++)
            {
                SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
                if (nGuid == kTroopData.troops[i].magicweaponguid)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Weapon_IsEquip);
                    return;
                }
            }
            Singleton<SYSMagicWeapon>.Instance().EquipWeapon(nIndex, nGuid);
        }
        else
        {
            Singleton<SYSMagicWeapon>.Instance().DequipWeapon(nIndex);
        }
    }

    public void Init(EBattleType nTyp=EBattleType.EBT_None)
    {
        // Init sets up the screen each time it is opened: it places the title bar under the
        // anchor, grows the card widgets to the slot limit, and creates the portraits once. It
        // then resets to the active plan, picks a default commander, and repaints.
        m_eEnterFlag = nTyp;
        GameObject kTitleUI = UIManager.GetTitleUI();
        UIManager.AddChild(m_kAnchor, kTitleUI);
        kTitleUI.transform.localPosition = new Vector3(0, 285.2761f, -21);

        m_nWarriorCountLimit = PlayerData.Instance().GetIndexLimitValue((int)LimitType.LT_UnitIndexLimit);
        // The card widgets are created one per unlocked slot (the unit index limit). Later calls
        // reuse them and add widgets only for slots unlocked since the last Init.
        if (m_kPlayerCardUIList.Count < m_nWarriorCountLimit)
        {
            for (int i = m_kPlayerCardUIList.Count; i < m_nWarriorCountLimit; ++i)
            {
                m_kPlayerCardUIList.Add(UICardFactory.GetUIPlayerCard());
                UIManager.AddChild(m_kGrid, m_kPlayerCardUIList[i].gameObject);
                m_kPlayerCardUIList[i].gameObject.transform.localPosition = new Vector3(0, 0, -6);
                m_kPlayerCardUIList[i].gameObject.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                m_kPlayerCardUIList[i].gameObject.SetActive(true);
            }
        }
        // The grid lays out its children again after new card widgets are added.
        m_kGrid.GetComponent<UIGrid>().repositionNow = true;

        bool bIsFirst = true;
        // The portraits are created only on the first Init, always five of them, each parented to
        // the matching slot button. The first one starts at the selected 0.85 scale because the
        // default selection is normally the first filled slot.
        if (m_kCardPortraitList.Count == 0)
        {
            for (int i = 0; i < 5; ++i)
            {
                UIPortraitByGuid nBock = UICardFactory.GetUIPortraitByGuid();
                m_kCardPortraitList.Add(nBock);
                UIManager.AddChild(m_kBtnWarriorSelectList[i], nBock.gameObject);
                nBock.gameObject.transform.localPosition = new Vector3(0, 0, -0.5f);
                if (bIsFirst)
                {
                    nBock.gameObject.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                    bIsFirst = false;
                }
                else
                {
                    nBock.gameObject.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                }
                nBock.gameObject.SetActive(true);
            }
        }

        m_nUsingPlan = Singleton<SYSBuduiSystem>.Instance().GetUsingPlan();
        m_nCurPlan = m_nUsingPlan;
        SYSBuduiSystem.m_nQueryPlan = m_nCurPlan;

       

        //把队伍里排在第一个位置的角色作为默认角色
        for (int i = 0; i < Max_Budui_Count; i++)
        {
            SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
            m_nGuid = kTroopData.troops[i].commandercardguid;
            Card kCardData = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
            if (null != kCardData)
            {
                m_kPlayerCardUIList[i].SetCardGuid(m_nGuid, null, EBigCardDisplayType.DT_Big);
                m_kDefaultTexList[i].gameObject.SetActive(false);

                break;
            }
        }

        // The detail panel must exist before it is activated here. The Detail tab is the default
        // tab each time Init runs.
        InitDetail();
        m_kPanelDetail.gameObject.SetActive(true);
        m_kObjDetail.gameObject.SetActive(true);
        m_kPanelSuiCong.gameObject.SetActive(false);
        m_kPanelWeapon.gameObject.SetActive(false);

        RrefreshUI();
        RefreshBtnState();
    }

    /// <summary>
    /// The card detail panel is created once, reparented under m_kObjDetail, positioned, and given
    /// its drag bounds. Later calls do nothing.
    /// </summary>
    private void InitDetail()
    {
        if (null == m_kPanelDetail)
        {
            m_kPanelDetail = Singleton<UIManager>.Instance().ShowCardDetail();
            m_kPanelDetail.transform.parent = m_kObjDetail.transform;
            m_kPanelDetail.transform.localPosition = new Vector3(220, 30, -2);
            Vector4 vBounds = new Vector4(-7.5f, -97, +465, +462);
            m_kPanelDetail.SetDraggabelPanel(vBounds);
        }
    }

    void RrefreshUI()
    {
        int i;
        // All portraits are hidden first. RrefreshTroop then shows only the ones whose slot holds
        // a known card.
        for (i = 0; i < m_kCardPortraitList.Count; ++i)
        {
            m_kCardPortraitList[i].gameObject.SetActive(false);
        }

        RrefreshTroop(Singleton<SYSBuduiSystem>.Instance().GetTroopData(m_nCurPlan));

        // The tab prompts are bound again here only when the selected commander has a troop.
        // RrefreshTroop has already bound them from the same lookup.
        SCDataTroops.OneTroop kTroop = SYSBuduiSystem.GetOneTroop(m_nGuid);
        if(null != kTroop)
        {
            UIPromptManager.BindPromptForButton(m_kBtnSuiCong, Singleton<SYSBuduiSystem>.Instance().IsSuicongEmpty(kTroop));
            UIPromptManager.BindPromptForButton(m_kBtnWeapon, Singleton<SYSBuduiSystem>.Instance().IsWeaponEmpty(kTroop));
            UIPromptManager.BindPrompt(m_kBtnChangeWeapon2, Singleton<SYSBuduiSystem>.Instance().IsWeaponEmpty(kTroop));
        }
    } 

    void OnTitleReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_BUDUI);
    }

    /// <summary>
    /// Opens the card picker for the clicked slot. If the clicked object is not in
    /// m_kBtnWarriorSelectList, m_nIndex keeps its previous value.
    /// </summary>
    void ShowCardSelectUI(GameObject kGo)
    {
        if(m_nCurPlan!= m_nUsingPlan)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Budui_NotUsingPlan);
            return;
        }

        int i;
        for (i = 0; i < m_kBtnWarriorSelectList.Count; ++i)
        {
            if (kGo == m_kBtnWarriorSelectList[i])
            {
                m_nIndex = i;
                break;
            }
        }

        // The limit is read again here rather than taken from m_nWarriorCountLimit, so a slot
        // unlocked since Init is accepted.
        if (m_nIndex >= PlayerData.Instance().GetIndexLimitValue((int)LimitType.LT_UnitIndexLimit))
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Budui_NotOpen);
            return;
        }

        CardFilterController kCardFilterController = new CardFilterController();

        // The picker keeps only cards in the Free or ShowCard using states.
        CardUsingFilter kUsingFilter = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UFT_KEEP);

        kUsingFilter.AddUsingState(ECardUsingState.CUS_Free);
        kUsingFilter.AddUsingState(ECardUsingState.CUS_ShowCard);

        CardTroopIDFilter kTroopIDFilter = new CardTroopIDFilter(CardTroopIDFilter.TROOP_ID_FILTER_TYPE.TIFT_REMOVE);

        // The troop IDs of all five current commanders are removed, so a card sharing a troop ID
        // with any commander, including the one in this slot, is not offered.
        for (i = 0; i < 5; ++i)
        {
            SCDataTroops.OneTroop commander = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[i];
            if (commander.commandercardguid != SYSCardSystem.INVALID_GUID)
            {
                Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(commander.commandercardguid);
                if (null != card)
                    kTroopIDFilter.AddTroopID(card.TroopID());
            }
        }

        kCardFilterController.AddFilter(kTroopIDFilter);
        kCardFilterController.AddFilter(kUsingFilter);

        CardSorter kCardSorter = new CardSorter();

        CardQualityComparer kQualityComparer = new CardQualityComparer(CardQualityComparer.QUALITY_SORT_TYPE.QST_BIG_IN_FRONT);
        CardAbilityComparer kAbilityComparer = new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT);
        CardLevelComparer kLevelComparer = new CardLevelComparer(CardLevelComparer.LEVEL_SORT_TYPE.LST_BIG_IN_FRONT);
        CardIdComparer kIdComparer = new CardIdComparer(CardIdComparer.ID_SORT_TYPE.IST_SML_IN_FRONT);

        // The comparers are added in this order: quality large first, Zhanli large first, level
        // large first, id small first.
        kCardSorter.AddComparer(kQualityComparer);
        kCardSorter.AddComparer(kAbilityComparer);
        kCardSorter.AddComparer(kLevelComparer);
        kCardSorter.AddComparer(kIdComparer);


        CardListGenerator kCardListGenerator = new CardListGenerator();
        kCardListGenerator.SetFitlerController(kCardFilterController);
        kCardListGenerator.SetSorter(kCardSorter);

        
        GameObject kUICardSelect = Singleton<UIManager>.Instance().ShowSelectCardUI();
        if (null == kUICardSelect)
        {
            return;
        }
        UICardSelect kCardSelectDetail = kUICardSelect.GetComponent<UICardSelect>();
        // The handlers are attached to the UI returned by ShowSelectCardUI before its parameters
        // are set. The picker runs in single-select mode.
        kCardSelectDetail.m_eventOnCardSelect += OnCardSelectUIOK;
        kCardSelectDetail.m_eventOnCardSelectCancel += OnCardSelectUICancel;
        kCardSelectDetail.SetParams(kCardListGenerator, ESelectMode.SM_Single, ESelectSortType.SST_None);
    }

    void OnCardSelectUIOK(List<int> nCardList)
    {
        if(nCardList.Count < 1)
        {
            return;
        }
        // Picking 0 for a slot that is already empty is a no-op. Picking 0 for a filled slot is
        // still sent as the new chief guid.
        if(nCardList[0]==0 && PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[m_nIndex].commandercardguid==0)
        {
            return;
        }
        // The selected card becomes chief of slot m_nIndex. The screen repaints when the troops
        // dirty counter changes in Update.
        SYSBuduiSystem.SaveAndSend_TroopsRoleChanged(m_nIndex, ETroopRoles.TR_Chief, nCardList[0]);
    }

    void OnCardSelectUICancel(List<int> nCardList)
    {
        return;
    }

    /// <summary>
    /// Step 1 opens the picker as if slot button 1 had been clicked. Any other step does nothing.
    /// </summary>
    public void GuideBuduiSelect(int step)
    {
        switch (step)
        {
            case 1:
                ShowCardSelectUI(m_kBtnWarriorSelectList[1]);
                break;
            default:
                return;
        }
    }

    void OnChangeTroop(GameObject kGo)
    {
        // At least three plan buttons are needed, because the branches below index items 0 to 2
        // directly.
        if(m_kChangeTroopList.Count < 3)
        {
            return;
        }

        //如果战力低于该阵容的上限， 则进行提示
        int nZhanli = SYSInfoSystem.Instance().GetZhanliLevel();
        if (kGo == m_kChangeTroopList[0])
        {
            m_nCurPlan = 0;
            SYSBuduiSystem.m_nQueryPlan = m_nCurPlan;
            RrefreshTroop(Singleton<SYSBuduiSystem>.Instance().GetTroopData(0));

            m_kPanelDetail.gameObject.SetActive(true);
            m_kObjDetail.gameObject.SetActive(true);
            m_kPanelSuiCong.gameObject.SetActive(false);
            m_kPanelWeapon.gameObject.SetActive(false);

            RenderUtility.LoadUITexture(m_kTexDetailBg, "Common/Button/Button02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexSuiCongBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexWeaponBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RefreshBtnState();
        }
        else if(kGo == m_kChangeTroopList[1])
        {
            // The check blocks only when a limit is set (greater than 0) and the player's level is
            // below it. The limit level is looked up in CSVZhanliLevel to show its nZhanliLimit.
            // The 2 in the message is the 1-based plan number.
            if (nZhanli < Singleton<SYSBuduiSystem>.Instance().GetLimitZhanli(1) && Singleton<SYSBuduiSystem>.Instance().GetLimitZhanli(1) > 0)
            {
                CSVZhanliLevel.Item kItem = CSVZhanliLevel.Instance().GetItem(Singleton<SYSBuduiSystem>.Instance().GetLimitZhanli(1));
                if(null == kItem)
                {
                    return;
                }
                int nLimitZhanli = kItem.nZhanliLimit;
                string strPrompt = string.Format(ConstString.UI_Budui_TroopLimit, 2, nLimitZhanli);
                SYSInfoSystem.Instance().AddUIMessageNotice(strPrompt);
                return;
            }

            // When the check passes, the view switches to plan 1, the query plan is synced, the
            // slots are redrawn from that plan's data, and the tabs reset to Detail.
            m_nCurPlan = 1;
            SYSBuduiSystem.m_nQueryPlan = m_nCurPlan;
            RrefreshTroop(Singleton<SYSBuduiSystem>.Instance().GetTroopData(1));

            m_kPanelDetail.gameObject.SetActive(true);
            m_kObjDetail.gameObject.SetActive(true);
            m_kPanelSuiCong.gameObject.SetActive(false);
            m_kPanelWeapon.gameObject.SetActive(false);
            RenderUtility.LoadUITexture(m_kTexDetailBg, "Common/Button/Button02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexSuiCongBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexWeaponBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RefreshBtnState();

        }
        else if(kGo == m_kChangeTroopList[2])
        {
            // Same check as for plan 1, with 3 as the 1-based plan number in the message.
            if (nZhanli < Singleton<SYSBuduiSystem>.Instance().GetLimitZhanli(2) && Singleton<SYSBuduiSystem>.Instance().GetLimitZhanli(2) > 0)
            {
                CSVZhanliLevel.Item kItem = CSVZhanliLevel.Instance().GetItem(Singleton<SYSBuduiSystem>.Instance().GetLimitZhanli(2));
                if(null == kItem)
                {
                    return;
                }
                int nLimitZhanli = kItem.nZhanliLimit;
                string strPrompt = string.Format(ConstString.UI_Budui_TroopLimit,3, nLimitZhanli);
                SYSInfoSystem.Instance().AddUIMessageNotice(strPrompt);
                return;
            }

            m_nCurPlan = 2;
            SYSBuduiSystem.m_nQueryPlan = m_nCurPlan;
            RrefreshTroop(Singleton<SYSBuduiSystem>.Instance().GetTroopData(2));

            m_kPanelDetail.gameObject.SetActive(true);
            m_kObjDetail.gameObject.SetActive(true);
            m_kPanelSuiCong.gameObject.SetActive(false);
            m_kPanelWeapon.gameObject.SetActive(false);
            RenderUtility.LoadUITexture(m_kTexDetailBg, "Common/Button/Button02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexSuiCongBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexWeaponBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RefreshBtnState();
        }
    }

    /// <summary>
    /// The method redraws the five slots from one plan's troop data and then refreshes the panels
    /// for the current m_nGuid. A null troop data shows every slot as empty, with "add" below the
    /// unlock limit and "none" above it.
    /// </summary>
    void RrefreshTroop(SCDataTroops kTroopData)
    {
        m_nGuidList.Clear();
        for (int i = 0; i < 5; ++i)
        {
            if (null == kTroopData)
            {
                if (i >= m_nWarriorCountLimit)
                {
                    m_kWarriorSpriteList[i].spriteName = "none";
                    m_kDefaultTexList[i].gameObject.SetActive(false);
                }
                else
                {
                    m_kWarriorSpriteList[i].spriteName = "add";
                    m_kCardPortraitList[i].gameObject.SetActive(false);
                    UIPromptManager.BindPrompt(m_kCardPortraitList[i].gameObject, true);
                    // An empty unlocked slot shrinks its big card widget to 0.1 instead of hiding
                    // it.
                    m_kPlayerCardUIList[i].gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
                    m_kWarriorSpriteList[i].gameObject.SetActive(true);
                    m_kDefaultTexList[i].gameObject.SetActive(true);
                }
            }
            else
            {
                int nGuid = kTroopData.troops[i].commandercardguid;
                // The guid is recorded before the card lookup, so a slot whose guid has no card
                // still keeps its position in m_nGuidList.
                m_nGuidList.Add(kTroopData.troops[i].commandercardguid);
                Card kCardData = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
                if (null != kCardData)
                {
                    // Every per-slot list must reach index i. A slot beyond any of them is skipped
                    // after its guid has been recorded.
                    if(i>=m_kCardPortraitList.Count || i>=m_kWarriorSpriteList.Count || i>=m_kPlayerCardUIList.Count || i>=m_kDefaultTexList.Count)
                    {
                        continue;
                    }
                    
                    m_kCardPortraitList[i].SetGuid(nGuid);
                    m_kCardPortraitList[i].gameObject.SetActive(true);
                    m_kWarriorSpriteList[i].gameObject.SetActive(false);
                    m_kPlayerCardUIList[i].gameObject.SetActive(false);

                    m_kPlayerCardUIList[i].SetCardGuid(nGuid, null, EBigCardDisplayType.DT_Big);
                    m_kPlayerCardUIList[i].gameObject.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                    m_kPlayerCardUIList[i].gameObject.SetActive(true);
                    m_kDefaultTexList[i].gameObject.SetActive(false);

                    SCDataTroops.OneTroop kTroop = SYSBuduiSystem.GetOneTroop(m_nGuidList[i]);
                    // A filled slot's button shows a prompt when its troop has an empty SuiCong or
                    // an empty weapon.
                    UIPromptManager.BindPromptForButton(m_kBtnWarriorSelectList[i].gameObject, Singleton<SYSBuduiSystem>.Instance().IsSuicongEmpty(kTroop) || Singleton<SYSBuduiSystem>.Instance().IsWeaponEmpty(kTroop));
                }
                else
                {
                    // A slot whose guid has no card is drawn as empty, using the same "add" and
                    // "none" rule as a null troop data, and its button prompt is cleared.
                    if (i >= m_nWarriorCountLimit)
                    {
                        m_kWarriorSpriteList[i].spriteName = "none";
                        m_kDefaultTexList[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        m_kWarriorSpriteList[i].spriteName = "add";
                        m_kCardPortraitList[i].gameObject.SetActive(false);
                        m_kPlayerCardUIList[i].gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        m_kWarriorSpriteList[i].gameObject.SetActive(true);
                        m_kDefaultTexList[i].gameObject.SetActive(true);
                        SCDataTroops.OneTroop kTroop = SYSBuduiSystem.GetOneTroop(m_nGuidList[i]);
                        
                    }
                    UIPromptManager.BindPromptForButton(m_kBtnWarriorSelectList[i].gameObject, false);
                }
            }
        }

        // The panels follow m_nGuid, which this method does not change. After a plan switch they
        // can show a commander that is not in the plan until Update selects a page.
        if (m_kPanelSuiCong.gameObject.activeSelf)
        {
            m_kPanelSuiCong.SetGuid(m_nGuid);
        }

        // InitDetail runs here because RrefreshTroop can be reached from OnEnable or Update before
        // Init has created the panel.
        InitDetail();
        if (m_kObjDetail.gameObject.activeSelf)
        {
            m_kPanelDetail.SetCardData(Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid), m_nGuid, null, true);
        }
        


        // A null troop leaves the weapon area untouched, but the prompts below are still bound
        // with the null troop.
        SCDataTroops.OneTroop kTroop_nGuid = SYSBuduiSystem.GetOneTroop(m_nGuid);
        if(null != kTroop_nGuid)
        {
            MagicWeapon kWeapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(kTroop_nGuid.magicweaponguid);
            if (null != kWeapon)
            {
                m_kPanelWeaponDetail.SetData(kWeapon);
                m_kPanelWeaponDetail.gameObject.SetActive(true);

                m_kBtnDefaultWeaponObj.gameObject.SetActive(false);
            }
            else
            {
                m_kPanelWeaponDetail.gameObject.SetActive(false);

                m_kBtnDefaultWeaponObj.gameObject.SetActive(true);
            }
        }
        

        UIPromptManager.BindPromptForButton(m_kBtnSuiCong, Singleton<SYSBuduiSystem>.Instance().IsSuicongEmpty(kTroop_nGuid));
        UIPromptManager.BindPromptForButton(m_kBtnWeapon, Singleton<SYSBuduiSystem>.Instance().IsWeaponEmpty(kTroop_nGuid));
        UIPromptManager.BindPrompt(m_kBtnChangeWeapon2, Singleton<SYSBuduiSystem>.Instance().IsWeaponEmpty(kTroop_nGuid));
    }

    /// <summary>
    /// The button has two roles. While another plan is viewed it asks to make that plan active,
    /// with m_nCurPlan + 1 shown as a 1-based number. Otherwise it opens the skill config for
    /// battle.
    /// </summary>
    void OnApplyTroop(GameObject kGo)
    {
        //是否为使用中队伍， 如果不是点此按钮确认更换
        if(m_nUsingPlan != m_nCurPlan)
        {
            GameObject kUI = Singleton<UIManager>.Instance().ShowConfirmAskUI(string.Format(ConstString.UI_Budui_ChangePlan_Confirm, m_nCurPlan + 1));
            kUI.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnConfimChangePlan;
            kUI.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
        }
        else//使用阵容， 则进入战斗 
        {
            Singleton<UIManager>.Instance().ShowBuzhenSkillConfig(m_eEnterFlag);
        }
    }

    /// <summary>
    /// Requests the plan change and sends the spring back to page 0. This moves the selection to
    /// the first slot once the spring settles. The using plan itself is updated later, in Update,
    /// when the plan dirty counter moves.
    /// </summary>
    void OnConfimChangePlan()
    {
        Singleton<SYSBuduiSystem>.Instance().OnReqChangePlan(m_nCurPlan);

        m_kSpring.target.x = 0;
        m_kSpring.enabled = true;
    }

    void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    /// <summary>
    /// All plan buttons are reset to the icon_button01 texture before the viewed plan is given
    /// icon_button02, so only one of them looks selected. The using icon is moved beside the active
    /// plan's button.
    /// </summary>
    private void RefreshBtnState()
    {
        for(int i = 0; i < m_kBtnPlanBgList.Count; ++i)
        {
             RenderUtility.LoadUITexture(m_kBtnPlanBgList[i], "Common/Button/icon_button01_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }

        for(int i = 0; i < m_kChangeTroopList.Count; ++i)
        {
            if(m_nUsingPlan == i)
            {
                m_kIconUsingPlan.gameObject.transform.localPosition = m_kChangeTroopList[i].transform.localPosition - vIconOffset;
            }
            if(m_nCurPlan == i)
            {
                RenderUtility.LoadUITexture(m_kBtnPlanBgList[i], "Common/Button/icon_button02_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            }
        }

        //如果不是使用中阵容
        if(m_nUsingPlan != m_nCurPlan)
        {
            RenderUtility.LoadUITexture(m_kTexDetailBg, "Common/Button/Button02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexSuiCongBg, "Common/Button/Button04_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexWeaponBg, "Common/Button/Button04_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            m_kLabBtnDetail.color = Color.yellow;
            m_kLabBtnSuiCong.text = "[AAAAAA]" + ConstString.BuduiUI_Retinue + "[-]";
            m_kLabBtnWeapon.text = "[AAAAAA]" + ConstString.UI_Weapon + "[-]";
            m_kLabApply.text = ConstString.UI_Budui_Using;
        }
        else           //如果是使用中阵容， 则恢复默认状态
        {
            // On the active plan, the open tab is re-run through OnButtonClick to reload its
            // content for m_nGuid. Its tab guard passes because m_nCurPlan equals m_nUsingPlan
            // here. The checks run in the order Detail, weapon, SuiCong.
            if (SYSCardSystem.INVALID_GUID != m_nGuid)
            {
                if (m_kObjDetail.gameObject.activeSelf)
                {
                    OnButtonClick(m_kBtnDetail);
                    RenderUtility.LoadUITexture(m_kTexDetailBg, "Common/Button/Button02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    RenderUtility.LoadUITexture(m_kTexWeaponBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    RenderUtility.LoadUITexture(m_kTexSuiCongBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                else if (m_kPanelWeapon.gameObject.activeSelf)
                {
                    OnButtonClick(m_kBtnWeapon);
                    RenderUtility.LoadUITexture(m_kTexDetailBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    RenderUtility.LoadUITexture(m_kTexWeaponBg, "Common/Button/Button02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    RenderUtility.LoadUITexture(m_kTexSuiCongBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
                else if (m_kPanelSuiCong.gameObject.activeSelf)
                {
                    OnButtonClick(m_kBtnSuiCong);
                    RenderUtility.LoadUITexture(m_kTexDetailBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    RenderUtility.LoadUITexture(m_kTexWeaponBg, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    RenderUtility.LoadUITexture(m_kTexSuiCongBg, "Common/Button/Button02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
            }
            // The labels lose the colour tag, and the apply button text switches back from
            // UI_Budui_Using to UI_Budui_BuZhen.
            m_kLabBtnDetail.color = Color.yellow;
            m_kLabBtnSuiCong.text = ConstString.BuduiUI_Retinue;
            m_kLabBtnWeapon.text = ConstString.UI_Weapon;
            m_kLabApply.text = ConstString.UI_Budui_BuZhen;
        }
    }
}

/*
 * Shows the four retinue slots (forward, counsellor, assistant, maid) of the troop led by one
 * commander card and lets the player fill or manage them. SetGuid sets the commander and calls
 * refreshUI, and Update calls refreshUI again whenever the troop data or card system dirty
 * counters change. refreshUI finds the commander's troop among the five, asks getOpen which slots
 * are unlocked, and fills in portraits, add icons, prompts and bonus text. Clicking an empty slot
 * opens a filtered, sorted card selector, and clicking a filled slot's change button opens the
 * card operation screen. A confirmed pick is sent through SYSBuduiSystem for the slot index
 * remembered in m_nCurSelectIndex.
 */
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;

public class UIBuduiSuicong : MonoBehaviour
{
    // 每列数量上限
    private const int RETINUE_COUNT = 4;

    // 部队列数
    private const int TROOP_COUNT = 5;

    // 加英雄部队位置的按钮
    public GameObject[] m_kAddCardBtn = new GameObject[RETINUE_COUNT];
    /// <summary>
    /// One sprite per slot; refreshUI sets its spriteName to "add" or "none" and shows it only
    /// while the slot has no card.
    /// </summary>
    public UISprite[] m_sprAddCard = new UIFilledSprite[RETINUE_COUNT];

    // 已经有英雄部队位置的头像
    private UIPortraitByGuid[] m_kRetinuePortrait = new UIPortraitByGuid[RETINUE_COUNT];
    /// <summary>
    /// Per-slot change buttons, shown only when the slot holds a card; clicks go to OnUpgradeCard.
    /// </summary>
    public GameObject[] m_kChangeRetinue = new GameObject[RETINUE_COUNT];

    // 将领卡guid
    private int m_nCurSelectIndex = 0;
    /// <summary>
    /// Stays INVALID_GUID until SetGuid receives a guid that FindOneCard resolves; every lookup in
    /// this class starts from it.
    /// </summary>
    private int m_nCommanderGuid = SYSCardSystem.INVALID_GUID;
    /// <summary>
    /// Optional per-slot prompts; each use is null-checked, so slots may leave them unset.
    /// </summary>
    public UIPrompt[] m_kPrompt = new UIPrompt[RETINUE_COUNT];
    public UILabel[] m_kCoopDesc = new UILabel[RETINUE_COUNT];
    public GameObject[] m_sprBackground = new GameObject[RETINUE_COUNT];
    /// <summary>
    /// Shown only when the slot's card matches one of the commander's coop entries.
    /// </summary>
    public GameObject[] m_kCoopIcon = new GameObject[RETINUE_COUNT];


    /// <summary>
    /// Snapshots of the two dirty counters, taken when the component is created; Update compares
    /// them each frame to decide whether to redraw.
    /// </summary>
    private int m_nTroopDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
    private int m_nCardDirtyflag = SYSCardSystem.Instance().GetDirtyFlag();

    /// <summary>
    /// An unknown guid is ignored and leaves the current commander and UI unchanged; a known one
    /// triggers an immediate refresh instead of waiting for a dirty counter change.
    /// </summary>
    public void SetGuid(int nCommanderGuid)
    {
        // 如果传个不存在的卡guid进来，就返回了
        Card kCard = SYSCardSystem.Instance().FindOneCard(nCommanderGuid);
        if (kCard == null)
            return;
        m_nCommanderGuid = nCommanderGuid;
        refreshUI();
    }

    /// <summary>
    /// Builds one portrait per slot before Start or refreshUI can touch m_kRetinuePortrait.
    /// </summary>
    void Awake()
    {
        // 前提：美术和策划约定，按扭为一个Button，头像Button下挂载头像脚本
        // 1 初始化英雄部队位置的头像
        for (int i = 0; i < RETINUE_COUNT; i++)
        {
            m_kRetinuePortrait[i] = UICardFactory.GetUIPortraitByGuid();
            UIManager.AddChild(m_kAddCardBtn[i], m_kRetinuePortrait[i].gameObject);
            // Centers the portrait on the button with a -1 offset on z.
            m_kRetinuePortrait[i].gameObject.transform.localPosition = new Vector3(0, 0, -1);
        }
    }

    /// <summary>
    /// Wires both button arrays: add buttons go to OnChangeRetinue and change buttons go to
    /// OnUpgradeCard.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < RETINUE_COUNT; i++)
        {
            UIEventListener.Get(m_kAddCardBtn[i]).onClick += OnChangeRetinue;
            UIEventListener.Get(m_kChangeRetinue[i]).onClick += OnUpgradeCard;
        }
    }

    /// <summary>
    /// Redraws when either counter differs from its snapshot, then re-reads both, so one redraw
    /// covers changes to both sources.
    /// </summary>
    void Update()
    {
        // 数据发生改变，刷新界面
        if (m_nTroopDirtyflag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops) ||
            m_nCardDirtyflag != SYSCardSystem.Instance().GetDirtyFlag())
        {
            refreshUI();

            m_nTroopDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
            m_nCardDirtyflag = SYSCardSystem.Instance().GetDirtyFlag();
        }
    }

    /// <summary>
    /// Returns without touching the UI if the commander card is missing or leads none of the
    /// troops, so the widgets keep their previous state.
    /// </summary>
    private void refreshUI()
    {
        Card kCard = SYSCardSystem.Instance().FindOneCard(m_nCommanderGuid);
        if (kCard == null)
        {
            return;
        }
        
        // 找到统领guid所在的第几列
        int nTroopIndex = -1;
        // Linear scan of the five troops; the first troop whose commander guid matches wins.
        for (int i = 0; i < TROOP_COUNT; i++)
        {
            if (PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[i].commandercardguid == m_nCommanderGuid)
            {
                nTroopIndex = i;
                break;
            }
        }

        if (nTroopIndex == -1)
        {
            return;
        }
        
        // 收集数据
        bool[] bOpened = new bool[RETINUE_COUNT];
        // Slot order 0..3 is forward, counsellor, assistant, maid, and the troop's guid fields
        // below are read in that same order.
        int[] nCardGuid = new int[RETINUE_COUNT];
        ETroopRoles[] eRoles = new ETroopRoles[4];
        bOpened[0] = getOpen(ETroopRoles.TR_Forward);
        bOpened[1] = getOpen(ETroopRoles.TR_Counsellor);
        bOpened[2] = getOpen(ETroopRoles.TR_Assistant);
        bOpened[3] = getOpen(ETroopRoles.TR_Maid);

        nCardGuid[0] = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[nTroopIndex].xianfengcardguid;
        nCardGuid[1] = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[nTroopIndex].junshicardguid;
        nCardGuid[2] = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[nTroopIndex].fujiangcardguid;
        nCardGuid[3] = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[nTroopIndex].shinvcardguid;
  
        eRoles[0] = ETroopRoles.TR_Forward;
        eRoles[1] = ETroopRoles.TR_Counsellor;
        eRoles[2] = ETroopRoles.TR_Assistant;
        eRoles[3] = ETroopRoles.TR_Maid;

        // 处理部队位置（界面逻辑入口）
        for (int i = 0; i < RETINUE_COUNT; i++)
        {
            // 英雄张开，而且英雄位置没有卡
            if (bOpened[i] && nCardGuid[i] == SYSCardSystem.INVALID_GUID)
            {
                m_sprAddCard[i].spriteName = "add";
                if(m_kPrompt[i] != null)
                {
                    m_kPrompt[i].SetData(true);
                }
            }
            // 部队位置未开启，或者已经有卡
            else
            {
                m_sprAddCard[i].spriteName = "none";
                if(m_kPrompt[i] != null)
                {
                    m_kPrompt[i].SetData(false);
                }
            }

            // A filled slot shows its portrait and change button and hides the add sprite; an
            // empty slot does the reverse.
            if (nCardGuid[i] != SYSCardSystem.INVALID_GUID)
            {
                // 刷新头像
                m_kRetinuePortrait[i].gameObject.GetComponent<UIPortrait>().SetKilled(false);
                m_kRetinuePortrait[i].SetGuid(nCardGuid[i]);
                // Deactivating and then reactivating the portrait after SetGuid makes Unity rerun
                // its OnDisable and OnEnable.
                m_kRetinuePortrait[i].gameObject.SetActive(false);
                m_kRetinuePortrait[i].gameObject.SetActive(true);
                m_kChangeRetinue[i].SetActive(true);
                m_sprAddCard[i].gameObject.SetActive(false);
            }
            else
            {
                m_kRetinuePortrait[i].gameObject.SetActive(false);
                m_sprAddCard[i].gameObject.SetActive(true);
                m_kChangeRetinue[i].SetActive(false);
            }

            // bHasForward is true for any filled slot, whichever role the slot has.
            bool bHasForward = nCardGuid[i] != SYSCardSystem.INVALID_GUID;
            ETroopRoles eRole = eRoles[i];
            string strCardName = string.Empty;
            float fTainment = 0.0f;
            bool IsOpen = bOpened[i];
            // The single bonus is only computed for open, filled slots. The first three roles take
            // the commander's RetinueBonus for Wuli, Zhili or Bingli, and the maid takes the maid
            // card's own BattleMoraleBonus.
            if (bHasForward && IsOpen)
            {
                // Single bonus
                if (IsOpen)
                {
                    Card forwardCard = SYSCardSystem.Instance().FindOneCard(nCardGuid[i]);
                    if (forwardCard != null)
                    {
                        strCardName = forwardCard.Name();
                    }
                    if (eRole == ETroopRoles.TR_Forward)
                    {
                        fTainment = SYSBuduiSystem.RetinueBonus(m_nCommanderGuid, ECardAbility.CA_Wuli);
                    }
                    else if (eRole == ETroopRoles.TR_Counsellor)
                    {
                        fTainment = SYSBuduiSystem.RetinueBonus(m_nCommanderGuid, ECardAbility.CA_Zhili);
                    }
                    else if (eRole == ETroopRoles.TR_Assistant)
                    {
                        fTainment = SYSBuduiSystem.RetinueBonus(m_nCommanderGuid, ECardAbility.CA_Bingli);
                    }
                    else if (eRole == ETroopRoles.TR_Maid)
                    {
                        // Index 3 is the maid slot, so this is the same guid as nCardGuid[i] in
                        // this branch.
                        Card kCard1 = SYSCardSystem.Instance().FindOneCard(nCardGuid[3]);
                        if (kCard1 != null)
                        {
                            fTainment = kCard1.BattleMoraleBonus();
                        }
                    }
                }
            }


            // Coop bonus
            bool bCoopOpen = false;
            // bonus info of commander
            List<CoopInfo> kCoopBonusList = kCard.GetCoopInfo();
            // try to get csv of commander
            CSVCard.Item kCSVCardCommander = CSVCard.Instance().GetItem(kCard.GetCsvId());
            // A missing CSV entry for the commander ends the whole method here, so this slot and
            // any later slots are left as they were.
            if (null == kCSVCardCommander)
            {
                return;
            }

            // Coop is active when any of the commander's coop entries has an nCoopID equal to the
            // slot card's TroopID; empty slots never match.
            foreach (CoopInfo kCoopInfo in kCoopBonusList)
            {
                // not present nothing to compare
                if (nCardGuid[i] == SYSCardSystem.INVALID_GUID)
                {
                    continue;
                }
                Card kCurCard = SYSCardSystem.Instance().FindOneCard(nCardGuid[i]);
                if (kCurCard != null && kCoopInfo.nCoopID == kCurCard.TroopID())
                {
                    bCoopOpen = true;
                    break;
                }
            }

            // The text has two lines: the base description, then the coop name and its bonus value
            // in two different colors.
            if (nCardGuid[i] != SYSCardSystem.INVALID_GUID && bCoopOpen != false)
            {
                m_kCoopIcon[i].SetActive(true);
                // filed name
                string strCoopField = string.Empty;
                // Slot index picks the label of the boosted stat in the same order as the roles.
                if (i == 0)
                {
                    strCoopField = ConstString.Force;
                }
                else if (i == 1)
                {
                    strCoopField = ConstString.Intelligence;
                }
                else if (i == 2)
                {
                    strCoopField = ConstString.Strength;
                }
                else if (i == 3)
                {
                    strCoopField = ConstString.InitialMorale;
                }
                // value
                float fCoopBonus = 0.0f;
                string strCoopBonusVal = string.Empty;
                if (i == 0)
                {
                    fCoopBonus = SYSCardSystem.Instance().GetCoopBonusByGuid(m_nCommanderGuid, nCardGuid[i], ECardAbility.CA_Wuli);
                }
                else if (i == 1)
                {
                    fCoopBonus = SYSCardSystem.Instance().GetCoopBonusByGuid(m_nCommanderGuid, nCardGuid[i], ECardAbility.CA_Zhili);
                }
                else if (i == 2)
                {
                    fCoopBonus = SYSCardSystem.Instance().GetCoopBonusByGuid(m_nCommanderGuid, nCardGuid[i], ECardAbility.CA_Bingli);
                }
				else if(i == 3)
				{
					// 士气是独立的属性
					Card kCard1 = SYSCardSystem.Instance().FindOneCard(nCardGuid[3]);
					if(kCard1 != null)
					{
						float fBase = kCard1.BattleMoraleBonus();
						float fPercent = SYSCardSystem.Instance().CoopBonusPercent(m_nCommanderGuid, nCardGuid[i]);
						fCoopBonus = fBase * fPercent;
					}
				}
                // Formats with at most two decimals and no trailing zeros, for example 2.5 gives
                // "2.5", 3 gives "3" and 1.234 gives "1.23".
                strCoopBonusVal = string.Format("{0:0.##}", fCoopBonus);
                string strCoopName = SYSCardSystem.Instance().CoopName(m_nCommanderGuid, nCardGuid[i]);
                
                // do coop 
                m_kCoopDesc[i].text = UTF8String.GetFolloerDescText(bHasForward, eRole, strCardName, fTainment.ToString(), IsOpen);
                m_kCoopDesc[i].text += "\n" + UT_UIHelper.AddColor(strCoopName, "[ff3c00]") +
                                            "  " + ConstString.Additional + ConstString.Colon + UT_UIHelper.AddColor(strCoopBonusVal, "[ffdb00]");
            }
            else
            {
                // Without coop, the icon is hidden and only the base description line is shown.
                m_kCoopIcon[i].SetActive(false);
                m_kCoopDesc[i].text = UTF8String.GetFolloerDescText(bHasForward, eRole, strCardName, fTainment.ToString(), IsOpen);
            }
        }
    }

    /// <summary>
    /// Handles a change button. It resolves the slot, checks that the commander still leads a troop
    /// and that the slot is unlocked, then opens the selector if the slot is empty, or otherwise
    /// the card operation screen for the card in it.
    /// </summary>
    private void OnUpgradeCard(GameObject kGo)
    {
        // 找按扭位置
        int currentSelect = -1;
        for (int i = 0; i < RETINUE_COUNT; i++)
        {
            if (kGo == m_kChangeRetinue[i])
            {
                currentSelect = i;
                break;
            }
        }
        if (currentSelect == -1)
        {
            return;
        }
        m_nCurSelectIndex = currentSelect;

        int nSelectTroopIndex = CommanderGuidToIndex(m_nCommanderGuid);
        if (nSelectTroopIndex == -1)
        {
            return;
        }

        // 如果还没开启，直接退出
        ETroopRoles eRole = ETroopRoles.TR_None;

        // Same index-to-role mapping as IndexToRole.
        if (m_nCurSelectIndex == 0)
        {
            eRole = ETroopRoles.TR_Forward;
        }
        else if (m_nCurSelectIndex == 1)
        {
            eRole = ETroopRoles.TR_Counsellor;
        }
        else if (m_nCurSelectIndex == 2)
        {
            eRole = ETroopRoles.TR_Assistant;
        }
        else if (m_nCurSelectIndex == 3)
        {
            eRole = ETroopRoles.TR_Maid;
        }

        // A locked slot returns silently here, while showCardSelectUI shows a level notice for the
        // same case.
        if (!getOpen(eRole))
        {
            return;
        }
        
        // 找对应的卡
        int[] candGuid = new int[RETINUE_COUNT];
        candGuid[0] = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[nSelectTroopIndex].xianfengcardguid;
        candGuid[1] = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[nSelectTroopIndex].junshicardguid;
        candGuid[2] = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[nSelectTroopIndex].fujiangcardguid;
        candGuid[3] = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[nSelectTroopIndex].shinvcardguid;

        // NoCard
        if (candGuid[m_nCurSelectIndex] == SYSCardSystem.INVALID_GUID)
        {
            showCardSelectUI(eRole);
        }
        // 有卡，打开卡牌操作界面
        else
        {
            GameObject kResult = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Card_Operation, -1, -1);
            if (kResult == null)
            {
                return;
            }

            UICardOperation kOperation = kResult.GetComponent<UICardOperation>();
            if (kOperation == null)
            {
                return;
            }

            // The operation screen receives a list holding just this slot's card guid.
            List<int> kCardList = new List<int>();
            kCardList.Add(candGuid[m_nCurSelectIndex]);
            kOperation.SetData(kCardList);
        }
    }

    // 修改某个部队列位置的英雄——点击某个卡位方框，出card list
    private void OnChangeRetinue(GameObject kGo)
    {
        int currentSelect = -1;
        for (int i = 0; i < RETINUE_COUNT; i++)
        {
            if (kGo == m_kAddCardBtn[i])
            {
                currentSelect = i;
                break;
            }
        }
        if (currentSelect == -1)
        {
            return;
        }
        m_nCurSelectIndex = currentSelect;

        showCardSelectUI(IndexToRole(currentSelect));
    }

    // 通过位置找到角色
    static private ETroopRoles IndexToRole(int nIndex)
    {
        ETroopRoles eRet = ETroopRoles.TR_None;
        if (nIndex == 0)
        {
            eRet = ETroopRoles.TR_Forward;
        }
        else if (nIndex == 1)
        {
            eRet = ETroopRoles.TR_Counsellor;
        }
        else if (nIndex == 2)
        {
            eRet = ETroopRoles.TR_Assistant;
        }
        else if (nIndex == 3)
        {
            eRet = ETroopRoles.TR_Maid;
        }
        return eRet;
    }

    // 统领guid，第几个列
    static private int CommanderGuidToIndex(int nGuid)
    {
        // 找到第几个列
        int nRet = -1;
        for (int i = 0; i < TROOP_COUNT; ++i)
        {
            SCDataTroops.OneTroop kTroop = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[i];
            if (kTroop.commandercardguid == nGuid)
            {
                nRet = i;
                break;
            }
        }
        return nRet;
    }


    // 选中修改编队位置的将领——当点击没有将领的位置框时出现可添加的将领列表
    private void showCardSelectUI(ETroopRoles eRole)
    {
        CardFilterController fc = new CardFilterController();

        //已经在列表的将领除外
        CardIdFilter idf = new CardIdFilter(CardIdFilter.ID_FILTER_TYPE.FT_ELIMINATE);

        // 找到第几个列
        int nSelectTroopIndex = CommanderGuidToIndex(m_nCommanderGuid);
        if (nSelectTroopIndex == -1)
        {
            return;
        }
        // Reads the five guids of the commander's troop so the cards already placed can be
        // excluded.
        SCDataTroops.OneTroop oneTroop = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[nSelectTroopIndex];
        int commanderCardGuid = oneTroop.commandercardguid;
        int forwardCardGuid = oneTroop.xianfengcardguid;
        int maidCardGuid = oneTroop.junshicardguid;
        int counsellorCardGuid = oneTroop.fujiangcardguid;
        int assistantCardGuid = oneTroop.shinvcardguid;

        // 对部队角色进行限制
        Card kCard = SYSCardSystem.Instance().FindOneCard(m_nCommanderGuid);
        if (kCard != null)
        {
            // 普通武将根据等级来进行限制
            if (kCard.Quality() < 5)
            {
                if (eRole == ETroopRoles.TR_Forward && kCard.GetLevel() < 15)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.TroopRoleLimit1);
                    return;
                }
                else if (eRole == ETroopRoles.TR_Counsellor && kCard.GetLevel() < 25)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.TroopRoleLimit2);
                    return;
                }
                else if (eRole == ETroopRoles.TR_Assistant && kCard.GetLevel() < 35)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.TroopRoleLimit3);
                    return;
                }
                else if (eRole == ETroopRoles.TR_Maid && kCard.GetLevel() < 45)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.TroopRoleLimit4);
                    return;
                }
            }

        }
        else
        {
            // Without a commander card no list is shown.
            return;
        }

        // 其他位置的将不能上阵除外
        CardTroopIDFilter tf = new CardTroopIDFilter(CardTroopIDFilter.TROOP_ID_FILTER_TYPE.TIFT_REMOVE);

        // The commander's csv id and troop id are always excluded when the troop has a commander
        // guid.
        if (commanderCardGuid != SYSCardSystem.INVALID_GUID)
        {
            // 已经在编队的将领除外——没有将领的编队除外
            idf.AddId(kCard.GetCsvId());
            tf.AddTroopID(kCard.TroopID());
        }
        // Each other slot's card is excluded by csv id and troop id. The card in the slot being
        // edited is left in, so it can be picked again.
        Card kCard1 = SYSCardSystem.Instance().FindOneCard(forwardCardGuid);
        if(kCard1 != null && eRole != ETroopRoles.TR_Forward)
        {
            idf.AddId(kCard1.GetCsvId());
            tf.AddTroopID(kCard1.TroopID());
        }
        Card kCard2 = SYSCardSystem.Instance().FindOneCard(maidCardGuid);
        if(kCard2 != null && eRole != ETroopRoles.TR_Counsellor)
        {
            idf.AddId(kCard2.GetCsvId());
            tf.AddTroopID(kCard2.TroopID());
        }
        Card kCard3 = SYSCardSystem.Instance().FindOneCard(counsellorCardGuid);
        if(kCard3 != null && eRole != ETroopRoles.TR_Assistant)
        {
            idf.AddId(kCard3.GetCsvId());
            tf.AddTroopID(kCard3.TroopID());
        }
        Card kCard4 = SYSCardSystem.Instance().FindOneCard(assistantCardGuid);
        if(kCard4 != null && eRole != ETroopRoles.TR_Maid)
        {
            idf.AddId(kCard4.GetCsvId());
            tf.AddTroopID(kCard4.TroopID());
        }

        // 如果是侍女将列表，则只取女性的
        CardGenderFilter gf;
        // The maid list only keeps cards whose gender is 1.
        if (eRole == ETroopRoles.TR_Maid)
        {
            gf = new CardGenderFilter();
            gf.SetGender(1);
            fc.AddFilter(gf);
        }

        // Keeps only cards whose using state is Free or ShowCard.
        CardUsingFilter uf = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UFT_KEEP, true);
        uf.AddUsingState(ECardUsingState.CUS_Free);
        uf.AddUsingState(ECardUsingState.CUS_ShowCard);

        // 只显示非素材将领
        CardCommonFilter cf = new CardCommonFilter(CardCommonFilter.COMMON_FILTER_TYPE.CFT_KEEP);
        cf.AddCommon(0);
        
        fc.AddFilter(idf);
        fc.AddFilter(tf);
        fc.AddFilter(cf);
        fc.AddFilter(uf);

        CardSorter cs = new CardSorter();

        // 排序方式根据不同角色进行更改
        ESelectSortType eCurSortType = ESelectSortType.SST_None;
        ECardAbility eAttr = ECardAbility.CA_None;

        if (eRole == ETroopRoles.TR_Forward)
        {
            eAttr = ECardAbility.CA_Wuli;
            CardAbilityComparer dcz3 = new CardAbilityComparer(ECardAbility.CA_Wuli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT, m_nCommanderGuid);
            cs.AddComparer(dcz3);
        }
        else if (eRole == ETroopRoles.TR_Counsellor)
        {
            eAttr = ECardAbility.CA_Zhili;
            CardAbilityComparer dcz2 = new CardAbilityComparer(ECardAbility.CA_Zhili, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT, m_nCommanderGuid);
            cs.AddComparer(dcz2);
        }
        else if (eRole == ETroopRoles.TR_Assistant)
        {
            eAttr = ECardAbility.CA_Bingli;
            CardAbilityComparer dcz1 = new CardAbilityComparer(ECardAbility.CA_Bingli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT, m_nCommanderGuid);
            cs.AddComparer(dcz1);
        }
		else if(eRole == ETroopRoles.TR_Maid)
		{
			eAttr = ECardAbility.CA_Morale;
			CardAbilityComparer dcz4 = new CardAbilityComparer(ECardAbility.CA_Morale, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT, m_nCommanderGuid);
            cs.AddComparer(dcz4);
		}

        CardListGenerator cg = new CardListGenerator();
        cg.SetFitlerController(fc);
        cg.SetSorter(cs);

        GameObject select = Singleton<UIManager>.Instance().ShowSelectCardUI();
        if (select == null)
        {
            return;
        }

        UICardSelect iOS = select.GetComponent<UICardSelect>();
        // The selector reports back through these two events; eAttr tells it which ability belongs
        // to the role.
        iOS.m_eventOnCardSelect += OnCardSelectUIOK;
        iOS.m_eventOnCardSelectCancel += OnCardSelectUICancel;
        UICardSelect.UICardData kData = new UICardSelect.UICardData();
        kData.commonderid = m_nCommanderGuid;
        kData.eType = eAttr;
        iOS.SetCommonderId(kData);
        iOS.SetParams(cg, ESelectMode.SM_Single, eCurSortType, true, ConstString.UI_Budui_SuicongDesc);
    }

    // 编辑编队信息，发协议给服务器
    private void OnCardSelectUIOK(List<int> nCardList)
    {
        if (nCardList.Count < 1)
        {
            return;
        }

        int nIndex = CommanderGuidToIndex(m_nCommanderGuid);

        // 如果不是主将，而且还没有主将，直接退出
        if (nCardList[0] == 0)
        {
            if (nIndex == -1 || PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[nIndex].commandercardguid == 0)
            {
                return;
            }
        }
        ETroopRoles eRole = IndexToRole(m_nCurSelectIndex);
        SYSBuduiSystem.SaveAndSend_TroopsRoleChanged(nIndex, eRole, nCardList[0]);
    }

    /// <summary>
    /// Cancelling changes nothing, because the troop is only modified on confirm.
    /// </summary>
    private void OnCardSelectUICancel(List<int> kList)
    {
    }


    // 判定某个部队角色是否开启——决定武将栏位是否开启
    private bool getOpen(ETroopRoles eRole)
    {
        // 1.没有转生的武将的资格是根据等级来决定的
        // 先找到统领的等级
        Card kCard = SYSCardSystem.Instance().FindOneCard(m_nCommanderGuid);
        if (kCard == null)
        {
            return false;
        }
        if (kCard.Quality() < 5)
        {
            if (eRole == ETroopRoles.TR_Forward)
            {
                return kCard.GetLevel() >= 15;
            }
            else if (eRole == ETroopRoles.TR_Counsellor)
            {
                return kCard.GetLevel() >= 25;
            }
            else if (eRole == ETroopRoles.TR_Assistant)
            {
                return kCard.GetLevel() >= 35;
            }
            else if (eRole == ETroopRoles.TR_Maid)
            {
                return kCard.GetLevel() >= 45;
            }
        }
        else
        {
            return true;
        }
        return false;
    }
}

/*
 * Lets the player assign troops to head slots and pick a soul card, keeping an edited list and a
 * saved list of per-troop bitmasks. Start wires each head to its label, sprite and a fresh
 * portrait, loads the priorities from SYSBuduiSystem into both lists and draws them with SetHeads.
 * Head clicks open a card-select UI, and its OK callback maps the chosen chief to a troop index
 * and rebuilds the edited flags through GetHeads. Outside battle troops, Update reloads everything
 * when the troop dirty flag moves, reading type and group from the parent given by SetParent.
 * SaveConfig copies edited to saved, Reset does the reverse, and IsChanged compares the two lists
 * plus the soul card.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISkillConfig : MonoBehaviour
{
    /// <summary>
    /// Head buttons. Start writes m_kSkillHeads at the same index, so this array cannot be longer
    /// than the 15-entry heads array.
    /// </summary>
    public GameObject[] m_kBtnHeadRoot = new GameObject[15];
    public GameObject m_kPanelHeads;
    public GameObject m_kBtnRecommend;
    public GameObject m_kBtnHelp;
    public GameObject m_kBtnSave;
    public GameObject m_kBtnClose;
    public GameObject m_kBtnJianghun;

    public UIGrid m_kGrid;
    public GameObject m_kObjJiangHunConfig;
    private UIResIcon m_kIconJianghun = null;
    public UILabel m_kLabJianghunSkill;
    /// <summary>
    /// Head components filled in Start; slot j matches bit j of each troop's flag word.
    /// </summary>
    UISkillConfigHead[] m_kSkillHeads = new UISkillConfigHead[15];
    private UIPortraitByGuid m_kJianghunCard = null;

    private int m_nJianghunCard;

    /// <summary>
    /// Last saved flags, one int per troop. Reset restores from this list and SaveConfig overwrites
    /// it.
    /// </summary>
    List<int> m_oldConfigFlag = new List<int>();
    /// <summary>
    /// Edited flags: entry t has bit j set when head j shows troop t. ConfigFlags returns this list
    /// itself, so callers see later edits.
    /// </summary>
    List<int> m_curConfigFlag = new List<int>();
    /// <summary>
    /// Slot whose card-select dialog is open, or -1; OnCardSelectUIOK ignores results while it is
    /// -1.
    /// </summary>
    int m_curClickHead = -1;
    /// <summary>
    /// Plan in use when the flags were loaded; once the live plan differs, IsChanged reports no
    /// change.
    /// </summary>
    int m_UsingPlan = -1;
    /// <summary>
    /// Last seen troop dirty counter; Update reloads the heads when the live value differs.
    /// </summary>
    int m_nTroopDirty = -1;

    //新建部队仿照编队新建势力
    public EBattleType m_eBattleType = EBattleType.EBT_None;
    public int m_nGroupIndex = 0;
    /// <summary>
    /// Set by SetParent; Update takes battle type and group from here, not from this object's own
    /// fields.
    /// </summary>
    private UIBuzhenMain m_kParent = null;

    void Awake()
    {
    }

    /// <summary>
    /// Start reads these values, so calling Init after Start does not reload the heads.
    /// </summary>
    public void Init(EBattleType eBattleType, int nGroupIndex)
    {
        m_eBattleType = eBattleType;
        m_nGroupIndex = nGroupIndex;
        m_bInit = true;
    }

    /// <summary>
    /// Number of troop slots; it sizes the GetHeads result and bounds the chief-GUID searches.
    /// </summary>
    private int m_troopLimit;
    public bool m_bInit = false;
    // Use this for initialization
    void Start()
    {
        // Recording the counter here keeps the first Update from reloading data that was just
        // loaded.
        m_nTroopDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
        m_troopLimit = PlayerData.Instance().GetIndexLimitValue((int)DataTypeIndex.DTI_Troops);
        for (int i = 0; i < m_kBtnHeadRoot.Length; ++i)
        {
            m_kSkillHeads[i] = m_kBtnHeadRoot[i].GetComponent<UISkillConfigHead>();
            // Returning here skips the remaining heads and every later step of Start, including
            // the button listeners.
            if (m_kSkillHeads[i] == null)
                return;

            UILabel label = m_kBtnHeadRoot[i].GetComponentInChildren<UILabel>();
            if (label == null)
            {
                Debug.LogError("EmptyHead label:" + (m_kBtnHeadRoot[i].transform.parent).name + "/" + (m_kBtnHeadRoot[i]).name);
                return;
            }

            UISprite sprite = m_kBtnHeadRoot[i].GetComponentInChildren<UISprite>();
            if (sprite == null)
            {
                Debug.LogError("EmptyHead sprite:" + (m_kBtnHeadRoot[i].transform.parent).name + "/" + (m_kBtnHeadRoot[i]).name);
                return;
            }

            // Each head gets its own portrait, kept hidden until a troop is drawn into it.
            UIPortraitByGuid portrait = UICardFactory.GetUIPortraitByGuid();
            UIManager.AddChild(m_kBtnHeadRoot[i], portrait.gameObject);
            portrait.gameObject.SetActive(false);
            m_kSkillHeads[i].Init(label, sprite, portrait, m_eBattleType, m_nGroupIndex);
        }
        // The priorities are copied into two separate lists, so edits to the current list leave
        // the saved one intact.
        m_UsingPlan = Singleton<SYSBuduiSystem>.Instance().GetUsingPlan();
        List<int> tmp = SYSBuduiSystem.GetTroopPriority(m_eBattleType, m_nGroupIndex);
        for (int i = 0; i < tmp.Count; ++i)
        {
            m_oldConfigFlag.Add(tmp[i]);
            m_curConfigFlag.Add(tmp[i]);
        }
        SetHeads(tmp);

        //get current jianghun card
        m_kJianghunCard = UICardFactory.GetUIPortraitByGuid();
        UIManager.AddChild(m_kBtnJianghun, m_kJianghunCard.gameObject);
        m_nJianghunCard = Singleton<SYSBuduiSystem>.Instance().GetJianghunCard(m_eBattleType, m_nGroupIndex);
        // Battle troops show the soul card through SetCard and other troops through SetGuid, the
        // same split the heads use.
        if (SYSBuduiSystem.IsBattleTroop(m_eBattleType))
        {
            m_kJianghunCard.SetCard(m_nJianghunCard);
        }
        else
        {
            m_kJianghunCard.SetGuid(m_nJianghunCard);
        }
        RefreshJiangHun();

        // Auto-arranging is offered only for non-battle troops.
        m_kBtnRecommend.gameObject.SetActive(!SYSBuduiSystem.IsBattleTroop(m_eBattleType));

        for (int i = 0; i < m_kBtnHeadRoot.Length; ++i)
            UIEventListener.Get(m_kBtnHeadRoot[i]).onClick += OnHeadClick;

        UIEventListener.Get(m_kBtnRecommend).onClick += OnRecommendClick;
        UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;
        UIEventListener.Get(m_kBtnClose).onClick += OnCloseClick;
        UIEventListener.Get(m_kBtnJianghun).onClick += OnJianghunHeadClick;
    }

    // Update is called once per frame
    void Update()
    {
        //新建部队仿照编队新建势力
        if (!SYSBuduiSystem.IsBattleTroop(m_eBattleType))
        {
            // Another system changed the troops, so the plan, the heads and both flag lists are
            // loaded again.
            int curDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);

            if (curDirty != m_nTroopDirty)
            {

                m_nTroopDirty = curDirty;
                m_UsingPlan = Singleton<SYSBuduiSystem>.Instance().GetUsingPlan();
                // Every head is cleared first because SetHeads only writes heads whose bit is set;
                // without this, stale troops would stay.
                for (int i = 0; i < m_kSkillHeads.Length; ++i)
                    m_kSkillHeads[i].SetIndex(-1);
                List<int> tmp = SYSBuduiSystem.GetTroopPriority(m_kParent.m_eBattleType, m_kParent.m_nGroupIndex);
                m_oldConfigFlag.Clear();
                m_curConfigFlag.Clear();
                for (int i = 0; i < tmp.Count; ++i)
                {
                    m_oldConfigFlag.Add(tmp[i]);
                    m_curConfigFlag.Add(tmp[i]);
                }
                SetHeads(tmp);
            }
        }
    }

    /// <summary>
    /// Out-of-range slots are ignored, so a flag with bits beyond the head count draws nothing for
    /// those bits.
    /// </summary>
    void SetHeadTroopIndex(int index, int troopindex)
    {
        if (index < 0 || index >= m_kSkillHeads.Length)
            return;

        m_kSkillHeads[index].SetIndex(troopindex);
    }

    /// <summary>
    /// For each troop i, every bit j set in tmp[i] puts troop i on head j. Example: tmp = {5, 2}; 5
    /// sets bits 0 and 2, so heads 0 and 2 show troop 0, and 2 sets bit 1, so head 1 shows troop 1.
    /// When one bit is set in two entries, the later troop wins.
    /// </summary>
    void SetHeads(List<int> tmp)
    {
        //加载将魂卡
        m_kObjJiangHunConfig.SetActive(SYSInfoSystem.Instance().IsOpened(SYSOpenSystem.ESYS.ESYS_JiangHunSkillConfig));

        m_kGrid.repositionNow = true;
        for (int i = 0; i < tmp.Count; ++i)
        {
            int flag = tmp[i];
            int one = 1;
            for (int j = 0; j < m_kSkillHeads.Length; ++j)
            {
                if ((flag & (one << j)) != 0)
                    SetHeadTroopIndex(j, i);
            }
        }
    }

    /// <summary>
    /// Inverse of SetHeads: starts with m_troopLimit zero words and ORs bit i into the word of head
    /// i's troop. Example: head 3 on troop 1 gives result[1] |= 8. Empty heads (-1) and troop
    /// indices at or above the limit add nothing.
    /// </summary>
    List<int> GetHeads()
    {
        List<int> result = new List<int>();
        for (int i = 0; i < m_troopLimit; ++i)
            result.Add(0);

        int one = 1;
        for (int i = 0; i < m_kSkillHeads.Length; ++i)
        {
            int troopIndex = m_kSkillHeads[i].GetTroopIndex();
            if (troopIndex >= 0 && troopIndex < result.Count)
                result[troopIndex] |= one << (i & 0x1f);
        }
        return result;
    }

    /// <summary>
    /// Heads form groups of three (0-2, 3-5, ...) that share a morale budget of 12. The result is
    /// 12 minus the cost of the other two heads in the group, so the head's own occupant does not
    /// count against its replacement. Example: head 4 has start 3; if heads 3 and 5 cost 5 and 4,
    /// then 3 is left.
    /// </summary>
    float GetLeftMorale(int headIndex)
    {
        float totalMorale = 12.0f;
        int start = headIndex - headIndex % 3;
        for (int i = start; i < start + 3; ++i)
        {
            if (i != headIndex)
                totalMorale -= m_kSkillHeads[i].GetMorale();
        }
        return totalMorale;
    }

    /// <summary>
    /// Needs exactly one selected card and an open slot. GUID 0 leaves troop at -1, which empties
    /// the head; any other GUID must lead a troop, or the selection is dropped.
    /// </summary>
    void OnCardSelectUIOK(List<int> kList)
    {
        if (kList.Count != 1 || m_curClickHead == -1)
            return;

        int troop = -1;
        int guid = kList[0];
        if (guid != 0)
        {
            for (int i = 0; i < m_troopLimit; ++i)
            {
                if (SYSBuduiSystem.GetChiefGUID(i, m_eBattleType, m_nGroupIndex) == guid)
                {
                    troop = i;
                    break;
                }
            }
            if (troop == -1)
                return;
        }
        // The edited flags are rebuilt from every head, not patched, so a troop moved between
        // heads is handled the same way.
        m_kSkillHeads[m_curClickHead].SetIndex(troop);
        m_curConfigFlag.Clear();
        foreach (int v in GetHeads())
        {
            m_curConfigFlag.Add(v);
        }
    }

    void OnCardSelectUICancel(List<int> kList)
    {
    }

    void OnHelp(GameObject go)
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, (int)eSYSShow.SHOW, -1);
    }
    /// <summary>
    /// Clears all heads, collects the combat power (CA_Zhanli) of each led troop in the default
    /// layout (EBT_None, group 0) and puts the troops on the first head of each group, 0, 3, 6,
    /// ..., strongest first. Example: troops with powers 300 and 500 give head 0 the 500 troop and
    /// head 3 the 300 troop.
    /// </summary>
    void OnRecommendClick(GameObject go)
    {
        // recommend sort
        int cur = 0;
        for (int i = 0; i < m_kSkillHeads.Length; ++i)
            m_kSkillHeads[i].SetIndex(-1);
        List<int> powerLevel = new List<int>();
        for (int i = 0; i < m_troopLimit; ++i)
        {
            int leader = SYSBuduiSystem.GetChiefGUID(i, EBattleType.EBT_None, 0);
            if (leader == SYSCardSystem.INVALID_GUID)
                continue;
            powerLevel.Add(SYSBuduiSystem.GetWarriorAbility(leader, ECardAbility.CA_Zhanli));

        }
        // Sort followed by Reverse gives descending order.
        powerLevel.Sort();
        powerLevel.Reverse();
        for (int j = 0; j < powerLevel.Count; ++j)
        {
            for (int i = 0; i < m_troopLimit; ++i)
            {
                int leader = SYSBuduiSystem.GetChiefGUID(i, EBattleType.EBT_None, 0);
                if (leader == SYSCardSystem.INVALID_GUID)
                    continue;
                // The first troop with a matching power is taken, so two troops with equal power
                // both land on that same troop.
                if (SYSBuduiSystem.GetWarriorAbility(leader, ECardAbility.CA_Zhanli) == powerLevel[j])
                {
                    m_kSkillHeads[cur * 3].SetIndex(i);
                    cur++;
                    break;
                }

            }
        }

        m_curConfigFlag.Clear();
        foreach (int v in GetHeads())
        {
            m_curConfigFlag.Add(v);
        }
    }
    /// <summary>
    /// Only the local saved list changes; this method writes nothing to SYSBuduiSystem.
    /// </summary>
    public void SaveConfig()
    {
        if (!IsChanged())
            return;

        m_oldConfigFlag.Clear();
        for (int i = 0; i < m_curConfigFlag.Count; ++i)
            m_oldConfigFlag.Add(m_curConfigFlag[i]);
    }

    public int GetJianghunCard()
    {
        return m_nJianghunCard;
    }

    public List<int> ConfigFlags()
    {
        return m_curConfigFlag;
    }

    /// <summary>
    /// Heads are cleared before SetHeads for the same stale-slot reason as in Update, then the
    /// edited list is copied back from the saved one.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < m_kSkillHeads.Length; ++i)
            m_kSkillHeads[i].SetIndex(-1);
        SetHeads(m_oldConfigFlag);
        m_curConfigFlag.Clear();
        for (int i = 0; i < m_oldConfigFlag.Count; ++i)
            m_curConfigFlag.Add(m_oldConfigFlag[i]);
    }

    void OnCloseClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Finds the slot of the clicked object, then opens a single-card selector limited by that
    /// slot's remaining morale.
    /// </summary>
    void OnHeadClick(GameObject go)
    {
        m_curClickHead = -1;
        for (int i = 0; i < m_kSkillHeads.Length; ++i)
        {
            if (go == m_kSkillHeads[i].gameObject)
            {
                m_curClickHead = i;
                break;
            }
        }

        if (m_curClickHead == -1)
            return;

        GameObject obj = Singleton<UIManager>.Instance().ShowSelectCardUI();
        if (obj == null)
            return;

        var uicard = obj.GetComponent<UICardSelect>();
        CardDefenceTroopFilter defenceFilter = new CardDefenceTroopFilter();
        defenceFilter.SetMorale(GetLeftMorale(m_curClickHead));
        CardFilterController controller = new CardFilterController();
        controller.AddFilter(defenceFilter);

        CardListGenerator generator = new CardListGenerator();
        generator.SetFitlerController(controller);

        // Handlers are attached to whatever selector instance ShowSelectCardUI returns, on each
        // click.
        uicard.m_eventOnCardSelect += OnCardSelectUIOK;
        uicard.m_eventOnCardSelectCancel += OnCardSelectUICancel;
        // For battle troops the selector also receives the type, group and the same morale limit
        // as preset data.
        if (SYSBuduiSystem.IsBattleTroop(m_eBattleType))
        {
            UICardSelect.UICardData preSelectedData = new UICardSelect.UICardData();
            preSelectedData.eBattleType = m_eBattleType;
            preSelectedData.nTroopGroupIndex = m_nGroupIndex;
            preSelectedData.nFilterType = BuduiFilterType.E_MORAL;
            preSelectedData.fFilterValue = GetLeftMorale(m_curClickHead);
            uicard.SetCommonderId(preSelectedData);
        }

        uicard.SetParams(generator, ESelectMode.SM_Single, ESelectSortType.SST_None, true);
    }

    /// <summary>
    /// Opens a single-card selector that keeps awakened cards and cards in the commander using
    /// state.
    /// </summary>
    void OnJianghunHeadClick(GameObject go)
    {
        GameObject obj = Singleton<UIManager>.Instance().ShowSelectCardUI();
        if (obj == null)
            return;

        var uicard = obj.GetComponent<UICardSelect>();
        CardJuexingFilter tJuexingFilter = new CardJuexingFilter(CardJuexingFilter.JUEXING_FILTER_TYPE.SFT_KEEP);
        CardFilterController controller = new CardFilterController();
        controller.AddFilter(tJuexingFilter);

        var usingFilter = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UFT_KEEP, false);
        usingFilter.AddUsingState(ECardUsingState.CUS_Commander);
        controller.AddFilter(usingFilter);

        CardListGenerator generator = new CardListGenerator();
        generator.SetFitlerController(controller);

        uicard.m_eventOnCardSelect += OnJianghunCardSelectUIOK;
        if (SYSBuduiSystem.IsBattleTroop(m_eBattleType))
        {
            UICardSelect.UICardData preSelectedData = new UICardSelect.UICardData();
            preSelectedData.eBattleType = m_eBattleType;
            preSelectedData.nTroopGroupIndex = m_nGroupIndex;
            preSelectedData.nFilterType = BuduiFilterType.E_JUEXING;
            uicard.SetCommonderId(preSelectedData);
        }

        uicard.SetParams(generator, ESelectMode.SM_Single, ESelectSortType.SST_None, true);
    }
    /// <summary>
    /// Stores the pick, shows the portrait only for a valid GUID, and passes the value on so the
    /// skill text follows the pick rather than the stored card.
    /// </summary>
    void OnJianghunCardSelectUIOK(List<int> kList)
    {
        if (kList.Count != 1)
            return;

        m_nJianghunCard = kList[0];
        if (SYSBuduiSystem.IsBattleTroop(m_eBattleType))
        {
            m_kJianghunCard.SetCard(m_nJianghunCard);
        }
        else
        {
            m_kJianghunCard.SetGuid(m_nJianghunCard);
        }

        m_kJianghunCard.gameObject.SetActive((SYSCardSystem.INVALID_GUID != m_nJianghunCard) ? true : false);
        RefreshJiangHun(m_nJianghunCard);
    }

    //新建编队仿照编队系统
    public void SetParent(GameObject go)
    {
        m_kParent = go.GetComponent<UIBuzhenMain>();
    }

    /// <summary>
    /// Returns false whenever the using plan has changed since loading. Flags are compared only up
    /// to the shorter list, so extra entries in either list are not seen as a change.
    /// </summary>
    public bool IsChanged()
    {
        if (m_UsingPlan != Singleton<SYSBuduiSystem>.Instance().GetUsingPlan())
            return false;

        for (int i = 0; i < m_oldConfigFlag.Count; ++i)
        {
            if (i < m_curConfigFlag.Count && m_oldConfigFlag[i] != m_curConfigFlag[i])
                return true;
        }
        // Compares against the soul card stored for this screen's battle type and group.
        if (m_nJianghunCard != Singleton<SYSBuduiSystem>.Instance().GetJianghunCard(m_eBattleType, m_nGroupIndex))
            return true;

        return false;
    }

    public bool IsOpen()
    {
        return this.gameObject.activeSelf;
    }

    public void close()
    {
        OnCloseClick(null);
    }

    private int m_nCurrentJianghunCsvId = -1;
    /// <summary>
    /// nGuid of -1 means the soul card stored in SYSBuduiSystem is used. The icon is created once,
    /// under the soul button's parent, on the first call.
    /// </summary>
    private void RefreshJiangHun(int nGuid = -1)
    {
        int nGuidValue = Singleton<SYSBuduiSystem>.Instance().GetJianghunCard(m_eBattleType, m_nGroupIndex);
        if (nGuid != -1)
        {
            nGuidValue = nGuid;
        }
        if (m_kIconJianghun == null)
        {
            //初始化ResIcon
            m_kIconJianghun = SYSInfoSystem.Instance().GetResIcon();
            m_kIconJianghun.transform.parent = m_kBtnJianghun.transform.parent;
            m_kIconJianghun.transform.localPosition = new Vector3(15, 120, -5);
            m_kIconJianghun.transform.localScale = new Vector3(0.9f, 0.9f, 1);
        }

        // A valid card shows its skill icon and description; otherwise the icon is hidden and
        // placeholder text is shown with a wider line width.
        if (nGuidValue != SYSCardSystem.INVALID_GUID)
        {
            int skillID = 0;
            if (SYSBuduiSystem.IsBattleTroop(m_eBattleType))
            {
                skillID = SYSBuduiSystem.GetjianghunCardSkillId(nGuidValue);
            }
            else
            {
                Card findCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuidValue);
                // A non-battle GUID that the card system does not hold returns early and leaves
                // the icon and text as they were.
                if (findCard == null)
                    return;
                m_kIconJianghun.gameObject.SetActive(true);
                skillID = Singleton<SYSJueXing>.Instance().OnGetJueXingSkillId(findCard);
            }
            CSVPassiveSkill.Item item = CSVPassiveSkill.Instance().GetItem(skillID);
            // A skill id with no passive-skill row returns early in the same way.
            if (item == null)
                return;
            //图标
            m_kIconJianghun.SetFakeIcon(
                "Common/Button/icon_border01_tex",
                item.strIconName,
                string.Empty,
                string.Empty,
                0,
                ERewardType.RT_Card
            );
            //技能描述
            m_kLabJianghunSkill.text = item.strDesc;
            m_kLabJianghunSkill.transform.localPosition = new Vector3(63, 120, -9);
            m_kLabJianghunSkill.transform.localScale = new Vector3(20, 20, 1);
            m_kLabJianghunSkill.lineWidth = 222;
        }
        else
        {
            m_kIconJianghun.gameObject.SetActive(false);
            m_kLabJianghunSkill.text = ConstString.UT_GeneralSoul32;
            m_kLabJianghunSkill.transform.localPosition = new Vector3(-40, 120, -9);
            m_kLabJianghunSkill.transform.localScale = new Vector3(22, 22, 1);
            m_kLabJianghunSkill.lineWidth = 300;
        }
    }
}

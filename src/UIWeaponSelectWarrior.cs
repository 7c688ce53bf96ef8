/*
 * Builds one row per troop slot and slides the row container up from a fixed start each time the
 * panel is enabled. Clicking a row finds its troop. If the troop has a chief card, its Guid goes
 * to the parent objects through OnGuidChange and the panel closes. Otherwise a single-card picker
 * opens, filtered and sorted for choosing a chief, and confirming it saves the card as that
 * troop's chief. m_nTabIndex carries the clicked row from the click to the picker callback.
 */
using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// 神兵战斗，阵容选择武将
/// </summary>
public class UIWeaponSelectWarrior : MonoBehaviour
{
    public GameObject m_kItem;
    public GameObject m_kItemParent;
    public GameObject m_kBg;
    public GameObject m_kBgClose;
    public List<GameObject> kItemList = new List<GameObject>();
    private Vector3 vWarriorStartPos = new Vector3(0,-108,-1);
    private Vector3 vWarriorOffset = new Vector3(0,-103,0);
    private Vector3 vParentStartPos = new Vector3(0,-300,-1);
    /// <summary>
    /// Read once in Awake; the row count and the background stretch do not change afterwards.
    /// </summary>
    private int m_nTroopCount;
    private Vector3 m_vTarget;
    private bool m_bMoveFlag = false;
    private int m_nTabIndex = 0;
    private float m_fSpeed = 55.0f;

    void Awake()
    {
        m_nTroopCount = PlayerData.Instance().GetIndexLimitValue((int)PlayerData.IndexLimitType.ILT_TROOP);

        Vector3 tmpSize = new Vector3(0,105,0);

        Vector3 bgSize = m_kBg.transform.localScale;

        // The background grows by 105 per troop on y; for example, 5 troops add 525.
        m_kBg.transform.localScale = bgSize + tmpSize * m_nTroopCount;

        for (int i = 0; i < m_nTroopCount; ++i)
        {
            GameObject goItem = NGUITools.AddChild(m_kItemParent, m_kItem);
            kItemList.Add(goItem);
            // Rows sit 103 units apart starting at -108; for example, row 2 sits at -314.
            goItem.transform.localPosition = vWarriorStartPos + vWarriorOffset * i;
            goItem.GetComponent<UIBuduiWarriorItem>().SetTroopIndex(i);
            goItem.SetActive(true);
            // A click is matched back to its row by reference in kItemList.
            UIEventListener.Get(goItem).onClick += OnWarriorItemClick;
        }
        // The template object is hidden after cloning so that only the generated rows show.
        m_kItem.SetActive(false);

        UIEventListener.Get(m_kBgClose).onClick += OnClose;
    }

    void OnClose(GameObject kGo)
    {
        // Closing goes through the same reset: the container returns to its start position and the
        // panel deactivates.
        OnDisable();
    }

    void OnEnable()
    {
        _moveParent();
    }

    void OnDisable()
    {
        _initParent();
        this.gameObject.SetActive(false);
    }

    void _initParent()
    {
        m_kItemParent.transform.localPosition = vParentStartPos;
    }

    void Update()
    {
        if (m_bMoveFlag)
        {
            Vector3 vCur = m_kItemParent.transform.localPosition;

            // Movement stops only when the position exactly equals the target; the clamp below
            // makes that happen.
            if (vCur == m_vTarget)
            {
                m_bMoveFlag = false;
                return;
            }

            // Each frame moves a fixed 55 units along the direction from start to target. Once the
            // distance travelled passes the target distance, the container snaps to the target.
            // For example, 5 troops give a target y of 300, a travel of 600, and 11 steps, where
            // the last step is clamped.
            m_kItemParent.transform.localPosition = vCur + (m_vTarget - vParentStartPos).normalized*m_fSpeed;

            if (Vector3.Distance(m_kItemParent.transform.localPosition, vParentStartPos) >
                Vector3.Distance(m_vTarget, vParentStartPos))
            {
                m_kItemParent.transform.localPosition = m_vTarget;
            }
        }
        
    }

    void _moveParent()
    {
        // The target rises 75 plus 105 per troop above the start.
        m_vTarget = vParentStartPos + new Vector3(0, 75 + 105 * m_nTroopCount, 0);
        _initParent();
        m_kItemParent.SetActive(true);
        m_bMoveFlag = true;
    }

    void OnWarriorItemClick(GameObject kGo)
    {
        int nIndex = -1;
        for (int i = 0; i < kItemList.Count; i ++)
        {
            if (kItemList[i] == kGo)
            {
                nIndex = i;
                break;
            }
        }
        if (nIndex == -1)
        {
            return;
        }

        m_nTabIndex = nIndex;

        SCDataTroops troops = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
        // The troops array is indexed by row, so it must have at least as many entries as there
        // are rows.
        int nGuid = troops.troops[nIndex].commandercardguid;
        
        Card chiefCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        if (chiefCard == null)
        {
            showCardSelectUI();
        }
        else
        {
            // SendMessageUpwards calls OnGuidChange on components of this object and of its
            // ancestors.
            SendMessageUpwards("OnGuidChange", nGuid);
            gameObject.SetActive(false);
        }
    }

   
    private void showCardSelectUI()
    {
        // filter
        if (m_nTabIndex >= PlayerData.Instance().GetIndexLimitValue((int)PlayerData.IndexLimitType.ILT_TROOP))
        {
            return;
        }

        CardFilterController filterCtrl = new CardFilterController();
        CardUsingFilter usingFilter = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UFT_KEEP,false);
        usingFilter.AddUsingState(ECardUsingState.CUS_Free);

        // The troop filter removes cards whose troop ID belongs to a chief of the first five
        // troops, and the using filter keeps free cards.
        CardTroopIDFilter troopFilter = new CardTroopIDFilter(CardTroopIDFilter.TROOP_ID_FILTER_TYPE.TIFT_REMOVE);
        for (int i = 0; i < 5; i++)
        {
            SCDataTroops.OneTroop oneTroop =
                PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[i];
            if (oneTroop.commandercardguid != SYSCardSystem.INVALID_GUID)
            {
                Card troopChief = Singleton<SYSCardSystem>.Instance().FindOneCard(oneTroop.commandercardguid);
                if (troopChief != null)
                {
                    troopFilter.AddTroopID(troopChief.TroopID());
                }
            }
        }
        filterCtrl.AddFilter(troopFilter);
        filterCtrl.AddFilter(usingFilter);

        // sorter
        CardSorter sorter = new CardSorter();
        CardQualityComparer qualityComparer = new CardQualityComparer(CardQualityComparer.QUALITY_SORT_TYPE.QST_BIG_IN_FRONT);

        CardAbilityComparer zhanliComparer = new CardAbilityComparer(
            ECardAbility.CA_Zhanli,
            CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT);

        CardLevelComparer levelComparer = new CardLevelComparer(
            CardLevelComparer.LEVEL_SORT_TYPE.LST_BIG_IN_FRONT);

        CardIdComparer idComparer = new CardIdComparer(CardIdComparer.ID_SORT_TYPE.IST_SML_IN_FRONT);

        // The comparers are added in this order: quality, Zhanli ability, level, id.
        sorter.AddComparer(qualityComparer);
        sorter.AddComparer(zhanliComparer);
        sorter.AddComparer(levelComparer);
        sorter.AddComparer(idComparer);

        // list
        CardListGenerator listGen = new CardListGenerator();
        listGen.SetFitlerController(filterCtrl);
        listGen.SetSorter(sorter);

        GameObject goUI = Singleton<UIManager>.Instance().ShowSelectCardUI();
        if (goUI == null)
        {
            return;
        }
        UICardSelect select = goUI.GetComponent<UICardSelect>();
        // Both handlers are attached each time the picker is opened.
        select.m_eventOnCardSelect += OnCardSelectUIOK;
        select.m_eventOnCardSelectCancel += OnCardSelectUICancel;
        select.SetParams(listGen,ESelectMode.SM_Single,ESelectSortType.SST_None,false);
    }

    void OnCardSelectUIOK(List<int> nCardList)
    {
        if (nCardList.Count < 1)
        {
            return;
        }

        // A selection of 0 is ignored when the troop has no chief; otherwise the first selected id
        // becomes the chief of the clicked troop.
        if (nCardList[0] == 0 &&
            PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[m_nTabIndex].commandercardguid == 0)
        {
            return;
        }

        SYSBuduiSystem.SaveAndSend_TroopsRoleChanged(m_nTabIndex, ETroopRoles.TR_Chief, nCardList[0]);
    }

    /// <summary>
    /// Cancelling changes nothing.
    /// </summary>
    void OnCardSelectUICancel(List<int> kList)
    {

    }
}

/*
 * Builds a player resource window with five tabs, and each tab fills a scrolling list with one
 * category of owned resources. Awake maps each tab object to a resource type, and Start selects
 * the first tab. A tab click restyles the old and new tabs, picks the normal or card panel, and
 * calls DragPanelSetData. DragPanelSetData gets its entries from GetResourceData, which reads a
 * table for the first three categories and the material or card systems for the last two. Every
 * frame, Update compares cached counters and dirty flags with live values and rebuilds the list
 * only when one of them has changed.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

public class UIPlayerResource : MonoBehaviour
{
    /// <summary>
    /// Values 1 to 5 follow tab order: InitTabBtnInfo maps tab index i to value i+1, and
    /// OnTabBtnClick subtracts 1 to get back to the array index. PRT_None (0) is the state before
    /// any tab is chosen, and PRT_COUNT bounds the check on the previous tab.
    /// </summary>
    public enum EPlayerResourceType
    {
        PRT_None = 0,
        PRT_BASE_RESOURCE = 1,
        PRT_SHOP_COIN = 2,
        PRT_ACTIVITY_PROP = 3,
        PRT_WEAPON_MATERIAL = 4,
        PRT_CARD_MATERIAL = 5,
        PRT_COUNT,
    }

    public const int TAB_BTN_COUNT = 5;
    /// <summary>
    /// Local-unit shift applied to the selected tab. For example, with a stored X of 100 the
    /// selected tab sits at 98 and unselected tabs go back to 100.
    /// </summary>
    private const int OffsetX = 2;
    public GameObject m_kAnchor = null;
    public GameObject[] m_kBtnTabs = new GameObject[TAB_BTN_COUNT];
    public UT_UIDragPanel m_kUIDragPanel1 = null;
    public UT_UIDragPanel m_kUIDragPanel2 = null;
    public SpringPanel m_kSpring1 = null;
    public SpringPanel m_kSpring2 = null;
    public GameObject m_kPanelNormal = null;
    public GameObject m_kPanelCard = null;
    public UILabel m_kLabEmptyTip = null;

    public UISprite[] m_kSprites = new UISprite[TAB_BTN_COUNT];
    public UILabel[] m_kLabels = new UILabel[TAB_BTN_COUNT];

    /// <summary>
    /// Filled once in Awake and keyed by the tab objects themselves, so a click handler can look up
    /// the clicked object directly.
    /// </summary>
    private Dictionary<GameObject, EPlayerResourceType> m_dBtnTab2ResourceType = new Dictionary<GameObject, EPlayerResourceType>();
    /// <summary>
    /// One X shared by all tabs: InitTabBtnInfo overwrites it for each non-null tab, so it ends up
    /// holding the X of the last non-null tab.
    /// </summary>
    private float m_fOrignalPosX;

    private bool m_bIsFirstClick = true;

    private EPlayerResourceType m_eCurrentShowType;

    /// <summary>
    /// Snapshots taken when the component instance is constructed; isResFlagChanged compares them
    /// with the live values to decide whether the list must be rebuilt.
    /// </summary>
    private int m_nAssetDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets);
    private int m_nEquipmentAssertFlag = SYSInfoSystem.Instance().GetEquipmentAssetFlag();

    private int m_nRenownCount = Singleton<SysDispatch>.Instance().GetRenown();
    private int m_nGlobalHonorCount = Singleton<SYSGlobalBattleSystem>.Instance().m_iGlobalHonor;
    private int m_nDonateCount = Singleton<SYSGuild>.Instance().GetDonateNum();
    private int m_nWeaponMaterialFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeaponMaterial);


    private int m_nCardDirtyFlag = Singleton<SYSCardSystem>.Instance().GetDirtyFlag();

    void Awake()
    {
        Singleton<UIManager>.Instance().AddTitleToPanel(m_kAnchor, 0);

        // Must run before Start, because the default tab click there reads the tab-to-type
        // dictionary filled here.
        InitTabBtnInfo();
    }

    // Use this for initialization
    void Start()
    {
        // The click is not ignored because m_eCurrentShowType starts as PRT_None, which differs
        // from every mapped type.
        if (m_bIsFirstClick)
        {
            OnTabBtnClick(m_kBtnTabs[0]);
        }
    }

    bool isResFlagChanged()
    {
        // No check returns early, so every snapshot that differs is updated in the same call and a
        // later frame does not report the same change again.
        bool isChanged = false;
        if (m_nAssetDirtyflag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets))
        {
            m_nAssetDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets);
            isChanged = true;
        }
        if (m_nEquipmentAssertFlag != SYSInfoSystem.Instance().GetEquipmentAssetFlag())
        {
            m_nEquipmentAssertFlag = SYSInfoSystem.Instance().GetEquipmentAssetFlag();
            isChanged = true;
        }
        if (m_nRenownCount != Singleton<SysDispatch>.Instance().GetRenown())
        {
            m_nRenownCount = Singleton<SysDispatch>.Instance().GetRenown();
            isChanged = true;
        }
        if(m_nGlobalHonorCount != Singleton<SYSGlobalBattleSystem>.Instance().m_iGlobalHonor)
        {
            m_nGlobalHonorCount = Singleton<SYSGlobalBattleSystem>.Instance().m_iGlobalHonor;
            isChanged = true;
        }
        if (m_nDonateCount != Singleton<SYSGuild>.Instance().GetDonateNum())
        {
            m_nDonateCount = Singleton<SYSGuild>.Instance().GetDonateNum();
            isChanged = true;
        }
        if (m_nWeaponMaterialFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeaponMaterial))
        {
            m_nWeaponMaterialFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeaponMaterial);
            isChanged = true;
        }

        if(m_nCardDirtyFlag != Singleton<SYSCardSystem>.Instance().GetDirtyFlag())
        {
            m_nCardDirtyFlag = Singleton<SYSCardSystem>.Instance().GetDirtyFlag();
            isChanged = true;
        }
        return isChanged;
    }

    // Update is called once per frame
    void Update()
    {
        if (isResFlagChanged())
        {
            DragPanelSetData();
        }
    }

    void OnTitleReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_PLAYER_RESOURCE);
    }

    void InitTabBtnInfo()
    {
        // Null slots are skipped and get no dictionary entry, but types still come from the slot
        // index, so slot 2 maps to PRT_ACTIVITY_PROP whatever the other slots hold.
        for (int i = 0; i < TAB_BTN_COUNT; i++)
        {
            if (m_kBtnTabs[i] != null)
            {
                m_fOrignalPosX = m_kBtnTabs[i].transform.localPosition.x;
                UIEventListener.Get(m_kBtnTabs[i]).onClick += OnTabBtnClick;
                // If one object fills two slots, only the mapping from its first slot is kept, and
                // it also gets two click handlers.
                if (!m_dBtnTab2ResourceType.ContainsKey(m_kBtnTabs[i]))
                {
                    m_dBtnTab2ResourceType.Add(m_kBtnTabs[i], (EPlayerResourceType)(i + 1));
                }
            }
        }
    }

    void OnTabBtnClick(GameObject go)
    {
        // Clicking the tab that is already shown does nothing, including no rebuild.
        if (m_eCurrentShowType != m_dBtnTab2ResourceType[go])
        {
            if (m_bIsFirstClick)
            {
                m_bIsFirstClick = false;
            }

            Vector3 vTemp = new Vector3(0, 0, 0);

            int iOldShowType = 0;
            // The previous tab is restyled only if a real type was shown; on the first click from
            // PRT_None there is nothing to reset.
            if (m_eCurrentShowType > 0 && m_eCurrentShowType < EPlayerResourceType.PRT_COUNT)
            {
                // Turns the type back into an array index, e.g. PRT_SHOP_COIN (2) becomes index 1.
                iOldShowType = (int)m_eCurrentShowType - 1;
                vTemp = m_kBtnTabs[iOldShowType].transform.localPosition;
                m_kBtnTabs[iOldShowType].transform.localPosition = new Vector3(m_fOrignalPosX, vTemp.y, vTemp.z);

                m_kSprites[iOldShowType].spriteName = "BgTab_UnSelected";
                m_kLabels[iOldShowType].color = new Color(178f / 255f, 195f / 255f, 195f / 255f, 1);
                m_kLabels[iOldShowType].transform.localScale = new Vector3(20f, 20f, 1f);
            }

            m_eCurrentShowType = m_dBtnTab2ResourceType[go];

            int iCurShowType = (int)m_eCurrentShowType - 1;
            vTemp = m_kBtnTabs[iCurShowType].transform.localPosition;
            m_kBtnTabs[iCurShowType].transform.localPosition = new Vector3(m_fOrignalPosX - OffsetX, vTemp.y, vTemp.z);

            m_kSprites[iCurShowType].spriteName = "BgTab_Selected";
            m_kLabels[iCurShowType].color = new Color(1f, 1f, 1f, 1f);
            m_kLabels[iCurShowType].transform.localScale = new Vector3(22f, 22f, 1f);

            
            // The card tab uses its own panel and spring, and the other four tabs share the normal
            // panel; only the spring of the panel being shown is restarted toward y = -5.
            if ( m_eCurrentShowType == EPlayerResourceType.PRT_CARD_MATERIAL)
            {
                m_kPanelCard.SetActive(true);
                m_kPanelNormal.SetActive(false);
                m_kSpring2.target.y = -5;
                m_kSpring2.enabled = true;
            }
            else
            {
                m_kPanelCard.SetActive(false);
                m_kPanelNormal.SetActive(true);
                m_kSpring1.target.y = -5;
                m_kSpring1.enabled = true;
            }
            // Called after m_eCurrentShowType is updated, because GetResourceData switches on it.
            DragPanelSetData();
        }
    }

    /// <summary>
    /// Each returned pair holds a reward type as Key and a CSV ID as Value, which is how
    /// DragPanelSetData reads them. PRT_None falls to the default case and gives an empty list.
    /// </summary>
    List<KeyValuePair<int, int>> GetResourceData()
    {
        List<KeyValuePair<int, int>> resourcePairList = new List<KeyValuePair<int, int>>();

        switch (m_eCurrentShowType)
        {
            case EPlayerResourceType.PRT_BASE_RESOURCE:
                resourcePairList = GetResourcePairListByTab((int)EPlayerResourceType.PRT_BASE_RESOURCE);
                break;
            case EPlayerResourceType.PRT_SHOP_COIN:
                resourcePairList = GetResourcePairListByTab((int)EPlayerResourceType.PRT_SHOP_COIN);
                break;
            case EPlayerResourceType.PRT_ACTIVITY_PROP:
                resourcePairList = GetResourcePairListByTab((int)EPlayerResourceType.PRT_ACTIVITY_PROP);
                break;
            case EPlayerResourceType.PRT_WEAPON_MATERIAL: //神兵材料
                {
                    List<KeyValuePair<int, int>> listResult = Singleton<SYSMagicWeapon>.Instance().GetSortedMaterialId2Count();
                    for (int i = 0; i < listResult.Count; ++i)
                    {
                        KeyValuePair<int, int> kPair = listResult[i];
                        // Only materials with a positive count are listed; the material ID from
                        // the sorted list becomes the pair's CSV ID.
                        if (kPair.Value > 0 )
                        {
                            resourcePairList.Add(new KeyValuePair<int, int>((int)ERewardType.EAT_MAGIC_WEAPON_WEPONMATERIAL, listResult[i].Key));
                        }                       

                    }
                }
                break;

            case EPlayerResourceType.PRT_CARD_MATERIAL: //武将资源
                {
                    List<KeyValuePair<int, Dictionary<int, int>>> listResult = Singleton<SYSChallengeSystem>.Instance().GetSortedListCardId2Dict();
                    for (int i = 0; i < listResult.Count; ++i)
                    {
                        // Adds up every count in the card's dictionary. For example, a card
                        // holding {5:0, 8:3} sums to 3 and is listed, while a card whose counts
                        // are all zero is left out.
                        int iAllSum = 0;
                        KeyValuePair<int, Dictionary<int, int>> kPair = listResult[i];
                        foreach (int num in kPair.Value.Values)
                        {
                            iAllSum += num;
                        }

                        if (iAllSum > 0)
                        {
                            resourcePairList.Add(new KeyValuePair<int, int>((int)ERewardType.EAT_CARD_MATERIAL, listResult[i].Key));
                        }
                      
                    }
                }
                break;

            default:
                break;
        }
        return resourcePairList;
    }

    void DragPanelSetData()
    {
        List<KeyValuePair<int, int>> resourcePairList = GetResourceData();

        string sTabName = string.Empty;

        List<object> resourceItems = new List<object>();

        // Only the drag panel for the current type gets new data; the hidden panel keeps its last
        // list.
        if ( m_eCurrentShowType == EPlayerResourceType.PRT_CARD_MATERIAL )
        {
            foreach (KeyValuePair<int, int> pair in resourcePairList)
            {
                UIPlayerResCardItem.ResourceItemData oneResItem = new UIPlayerResCardItem.ResourceItemData();

                oneResItem.rewardType = (ERewardType)pair.Key;
                oneResItem.iCsvID = pair.Value;

                resourceItems.Add(oneResItem);
            }

            m_kUIDragPanel2.SetData(resourceItems);

            sTabName = ConstString.UI_Challenge_Title;
        }
        else
        {
            foreach (KeyValuePair<int, int> pair in resourcePairList)
            {
                UIPlayerResNormalItem.ResourceItemData oneResItem = new UIPlayerResNormalItem.ResourceItemData();

                oneResItem.rewardType = (ERewardType)pair.Key;
                oneResItem.iCsvID = pair.Value;

                resourceItems.Add(oneResItem);
            }

            m_kUIDragPanel1.SetData(resourceItems);

            sTabName = ConstString.UI_DispatchRewardTitle;
        }

        // When nothing is listed, the tip is the shared template filled with the title chosen
        // above.
        if (resourcePairList.Count > 0)
        {
            m_kLabEmptyTip.text = string.Empty;
        }
        else
        {
            m_kLabEmptyTip.text = string.Format(ConstString.UI_PlayerResource_Tip01, sTabName);
        }

    }

    /// <summary>
    /// A table row's id serves both as the reward type passed to GetResourceNum and as the returned
    /// Key. The &gt;= 0 test keeps rows whose count is zero and drops only negative results.
    /// </summary>
    List<KeyValuePair<int, int>> GetResourcePairListByTab(int tabType)
    {
        List<KeyValuePair<int, int>> resourcePairList = new List<KeyValuePair<int, int>>();

        List<int> allItemIdsByTabType = new List<int>();

        foreach (CSVCommonRes.Item itemCSV in CSVCommonRes.Instance().m_kItems.Values)
        {
            if (itemCSV.nTab == tabType && SYSInfoSystem.Instance().GetResourceNum((ERewardType)itemCSV.id, itemCSV.nCsvId) >= 0)
            {
                allItemIdsByTabType.Add(itemCSV.id);
            }
        }

        // Sorts ascending by each row's nIndex rather than by id.
        allItemIdsByTabType.Sort(SortResourceIdBynIndex);

        foreach (int iItemId in allItemIdsByTabType)
        {
            // Rows are looked up again by id after sorting to get the CSV ID for each pair.
            CSVCommonRes.Item itemCSV = CSVCommonRes.Instance().GetItem(iItemId);
            resourcePairList.Add(new KeyValuePair<int, int>(itemCSV.id,itemCSV.nCsvId));
        }

        return resourcePairList;
    }

    /// <summary>
    /// Negative when id1's row has the smaller nIndex; for example, 3 against 7 gives -4, so id1
    /// comes first. A missing row compares as equal.
    /// </summary>
    private int SortResourceIdBynIndex(int id1, int id2)
    {
        CSVCommonRes.Item itemCSV1 = CSVCommonRes.Instance().GetItem(id1);
        CSVCommonRes.Item itemCSV2 = CSVCommonRes.Instance().GetItem(id2);

        if (itemCSV1 == null || itemCSV2 == null)
            return 0;

        return itemCSV1.nIndex - itemCSV2.nIndex;
    }
}

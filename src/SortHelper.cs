/*
 * Orders lists of card guids by several fields at once. Each ICardComparer here reads one card
 * field from the SYSCardSystem singleton and offers it in two ways: GetValue with GetSortType and
 * GetOrderType for CardSorter.Sort, and a pairwise Compare that sets bCanSwap for
 * CardSorter.CompareCard. CardSorter keeps its comparers in priority order. Sort packs every
 * comparer's value for a card into one long key using non-overlapping bit ranges, with the first
 * comparer in the highest bits, then groups guids by key and rebuilds the list in sorted key
 * order. SortHelper.CanSortSwap applies the same swap rule to two floats.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 【排序帮助类】
/// </summary>
public class SortHelper
{
    /// <summary>
    /// 【通用判断条件】
    /// </summary>
    public static bool CanSortSwap(NORMAL_SORT_TYPE eSort, float fFrontValue, float fBackValue)
    {
        //两个值一样不用排序
        if (fFrontValue == fBackValue)
        {
            return false;
        }
        //大的在前并且后值比前值大时需要排序
        //小的在前并且后值比前值小时需要排序
        if (eSort == NORMAL_SORT_TYPE.NST_BIG_IN_FRONT && fBackValue > fFrontValue ||
            eSort == NORMAL_SORT_TYPE.NST_SML_IN_FRONT && fBackValue < fFrontValue)
        {
            return true;
        }
        // Reached when the pair already follows the requested order, e.g. big-in-front with front
        // 5 and back 3.
        return false;
    }
}
/// <summary>
/// 【将领兵种比较类】
/// </summary>
public class CardMilitypeComparer : ICardComparer
{
    #region enum

    /// <summary>
    /// 【排序类型】
    /// </summary>
    public enum MILITYPE_SORT_TYPE
    {
        MST_BIG_IN_FRONT = 0,   //大的在前
        MST_SML_IN_FRONT,       //小的在前
    }

    #endregion

    /// <summary>
    /// Keeps the enum for Compare and maps it onto the generic ESortType and SORT_ORDER_TYPE pair
    /// that CardSorter.Sort reads. Any value other than small-in-front is treated as big-in-front.
    /// </summary>
    public CardMilitypeComparer(MILITYPE_SORT_TYPE eMST)
    {
        m_eMST = eMST;
        if (m_eMST == MILITYPE_SORT_TYPE.MST_SML_IN_FRONT)
        {
            SetType(ESortType.ST_Militype, SORT_ORDER_TYPE.SML_IN_FRONT);
        }
        else
        {
            SetType(ESortType.ST_Militype, SORT_ORDER_TYPE.BIG_IN_FRONT);
        }
    }

    /// <summary>
    /// 【获取值】
    /// </summary>
    public long GetValue(int guid)
    {
        // A guid with no card yields 0 instead of failing, so it still gets a key in
        // CardSorter.Sort.
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(guid);
        if (kCard == null)
        {
            return 0;
        }
        return (int)kCard.Militype();
    }
    /// <summary>
    /// 【获取排序字段类型】
    /// </summary>
    public ESortType GetSortType()
    {
        return m_eSortType;
    }
    /// <summary>
    /// 【获取排序规则类型】
    /// </summary>
    public SORT_ORDER_TYPE GetOrderType()
    {
        return m_eOrder;
    }

    /// <summary>
    /// 【设置比较类型】
    /// </summary>
    public void SetType(ESortType sortType, SORT_ORDER_TYPE orderType)
    {
        m_eSortType = sortType;
        m_eOrder = orderType;
    }

    /// <summary>
    /// 【改变结果交换状态】
    /// </summary>
    public bool Compare(int nFrontGuid, int nBackGuid, ref bool bCanSwap)
    {
        Card kFrontCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nFrontGuid);
        Card kBackCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nBackGuid);

        // A missing card leaves bCanSwap untouched and returns false, so CompareCard moves on to
        // the next comparer.
        if (kFrontCard == null || kBackCard == null)
        {
            return false;
        }
        int nFrontValue = (int)kFrontCard.Militype();
        int nBackValue = (int)kBackCard.Militype();
        // Equal types leave this comparer undecided, and returning false hands the pair to the
        // next comparer.
        if (nFrontValue == nBackValue)
        {
            return false;
        }
        // With big-in-front, front 2 and back 5 set bCanSwap to true, while front 5 and back 2 set
        // it to false. Either way true is returned, because this comparer has decided the pair.
        if (nFrontValue > nBackValue && m_eMST == MILITYPE_SORT_TYPE.MST_SML_IN_FRONT || nFrontValue < nBackValue && m_eMST == MILITYPE_SORT_TYPE.MST_BIG_IN_FRONT)
        {
            bCanSwap = true;
        }
        else
        {
            bCanSwap = false;
        }
        return true;
    }

    /// <summary>
    /// m_eMST drives Compare, while m_eSortType and m_eOrder are what CardSorter.Sort uses to pick
    /// the bit range and the inversion.
    /// </summary>
    private MILITYPE_SORT_TYPE m_eMST;
    private ESortType m_eSortType;
    private SORT_ORDER_TYPE m_eOrder;
}

/// <summary>
/// 【将领国家比较类】
/// </summary>
public class CardCountryComparer : ICardComparer
{
    #region enum

    /// <summary>
    /// 【排序类型】
    /// </summary>
    public enum COUNTRY_SORT_TYPE
    {
        CST_BIG_IN_FRONT = 0,   //大的在前
        CST_SML_IN_FRONT,       //小的在前
    }

    #endregion

    /// <summary>
    /// Follows the same pattern as the unit-type comparer, keyed on ESortType.ST_Nation.
    /// </summary>
    public CardCountryComparer(COUNTRY_SORT_TYPE eCST)
    {
        m_eCST = eCST;
        if (m_eCST == COUNTRY_SORT_TYPE.CST_SML_IN_FRONT)
        {
            SetType(ESortType.ST_Nation, SORT_ORDER_TYPE.SML_IN_FRONT);
        }
        else
        {
            SetType(ESortType.ST_Nation, SORT_ORDER_TYPE.BIG_IN_FRONT);
        }
    }

    /// <summary>
    /// 【获取值】
    /// </summary>
    public long GetValue(int guid)
    {
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(guid);
        if (kCard == null)
        {
            return 0;
        }
        return kCard.Country();
    }
    /// <summary>
    /// 【获取排序字段类型】
    /// </summary>
    public ESortType GetSortType()
    {
        return m_eSortType;
    }
    /// <summary>
    /// 【获取排序规则类型】
    /// </summary>
    public SORT_ORDER_TYPE GetOrderType()
    {
        return m_eOrder;
    }

    /// <summary>
    /// 【设置比较类型】
    /// </summary>
    public void SetType(ESortType sortType, SORT_ORDER_TYPE orderType)
    {
        m_eSortType = sortType;
        m_eOrder = orderType;
    }

    /// <summary>
    /// 【改变结果交换状态】
    /// </summary>
    public bool Compare(int nFrontGuid, int nBackGuid, ref bool bCanSwap)
    {
        Card kFrontCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nFrontGuid);
        Card kBackCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nBackGuid);

        if (kFrontCard == null || kBackCard == null)
        {
            return false;
        }
        int nFrontValue = kFrontCard.Country();
        int nBackValue = kBackCard.Country();
        if (nFrontValue == nBackValue)
        {
            return false;
        }
        // Same rule as the other comparers: small-in-front swaps when the front country value is
        // greater, and big-in-front swaps when it is smaller.
        if (nFrontValue > nBackValue && m_eCST == COUNTRY_SORT_TYPE.CST_SML_IN_FRONT || nFrontValue < nBackValue && m_eCST == COUNTRY_SORT_TYPE.CST_BIG_IN_FRONT)
        {
            bCanSwap = true;
        }
        else
        {
            bCanSwap = false;
        }
        return true;
    }

    private COUNTRY_SORT_TYPE m_eCST;
    private ESortType m_eSortType;
    private SORT_ORDER_TYPE m_eOrder;
}
/// <summary>
/// 【将领使用状态比较类】
/// </summary>
public class CardUsingStateComparer : ICardComparer
{
    #region enum

    /// <summary>
    /// 【排序类型】
    /// </summary>
    public enum USING_SORT_TYPE
    {
        UST_BIG_IN_FRONT = 0,   //大的在前
        UST_SML_IN_FRONT,       //小的在前
    }

    #endregion

    /// <summary>
    /// Using states are captured once, here, for Compare. Later troop changes are not seen by
    /// Compare, while GetValue queries SYSCardSystem afresh on every call.
    /// </summary>
    public CardUsingStateComparer(USING_SORT_TYPE eUST)
    {
        m_eOrder = SORT_ORDER_TYPE.SML_IN_FRONT;
        m_kUsingState = new Dictionary<int, ECardUsingState>();

        m_eUST = eUST;
        if (m_eUST == USING_SORT_TYPE.UST_SML_IN_FRONT)
        {
            SetType(ESortType.ST_UsingState, SORT_ORDER_TYPE.SML_IN_FRONT);
        }
        else
        {
            SetType(ESortType.ST_UsingState, SORT_ORDER_TYPE.BIG_IN_FRONT);
        }
        // Walks every formation type below FT_MAX and every troop in it, recording all five card
        // slots of each troop. A card that appears in several troops keeps the smallest state, via
        // addUsingState.
        for (int i = 0; i < (int)EFormationType.FT_MAX; ++i)
        {
            sanguoprotocol.SCDataTroops kTroopData = Singleton<SYSBuduiSystem>.Instance().GetTroopData(i);
            if (kTroopData != null)
            {
                for (int j = 0; j < kTroopData.troops.Count; ++j)
                {
                    sanguoprotocol.SCDataTroops.OneTroop kOneTroop = kTroopData.troops[j];
                    if (kOneTroop != null)
                    {
                        addUsingState(kOneTroop.commandercardguid, Singleton<SYSCardSystem>.Instance().CardUsingState(kOneTroop.commandercardguid));
                        addUsingState(kOneTroop.xianfengcardguid, Singleton<SYSCardSystem>.Instance().CardUsingState(kOneTroop.xianfengcardguid));
                        addUsingState(kOneTroop.junshicardguid, Singleton<SYSCardSystem>.Instance().CardUsingState(kOneTroop.junshicardguid));
                        addUsingState(kOneTroop.fujiangcardguid, Singleton<SYSCardSystem>.Instance().CardUsingState(kOneTroop.fujiangcardguid));
                        addUsingState(kOneTroop.shinvcardguid, Singleton<SYSCardSystem>.Instance().CardUsingState(kOneTroop.shinvcardguid));
                    }
                }
            }
        }
    }

    /// <summary>
    /// 【获取值】
    /// </summary>
    public long GetValue(int guid)
    {
        // Unlike Compare, this reads the state directly from SYSCardSystem rather than from the
        // captured map, so cards outside any troop still get their real state.
        return (int)Singleton<SYSCardSystem>.Instance().CardUsingState(guid);
    }
    /// <summary>
    /// 【获取排序字段类型】
    /// </summary>
    public ESortType GetSortType()
    {
        return m_eSortType;
    }
    /// <summary>
    /// 【获取排序规则类型】
    /// </summary>
    public SORT_ORDER_TYPE GetOrderType()
    {
        return m_eOrder;
    }

    /// <summary>
    /// 【设置比较类型】
    /// </summary>
    public void SetType(ESortType sortType, SORT_ORDER_TYPE orderType)
    {
        m_eSortType = sortType;
        m_eOrder = orderType;
    }
    private void addUsingState(int iCardID, ECardUsingState eState)
    {
        // Empty slots carry INVALID_GUID and are skipped.
        if (iCardID == SYSCardSystem.INVALID_GUID)
            return;
        if (!m_kUsingState.ContainsKey(iCardID))
            m_kUsingState.Add(iCardID, eState);

        // The first sighting stores the state, and later sightings keep the lower enum value; e.g.
        // states 3 and then 1 leave 1.
        if (eState < m_kUsingState[iCardID])
        {
            m_kUsingState[iCardID] = eState;
        }
    }

    private ECardUsingState GetUsingState(int nGuid)
    {
        if (m_kUsingState.ContainsKey(nGuid))
        {
            return m_kUsingState[nGuid];
        }
        // Cards not found in any troop count as CUS_Free.
        return ECardUsingState.CUS_Free;
    }


    /// <summary>
    /// 【改变结果交换状态】
    /// </summary>
    public bool Compare(int nFrontGuid, int nBackGuid, ref bool bCanSwap)
    {
        ECardUsingState eFrontState = GetUsingState(nFrontGuid);
        ECardUsingState eBackState = GetUsingState(nBackGuid);
        if (eFrontState == eBackState)
        {
            return false;
        }
        // Small-in-front swaps when the front state is the greater one, and big-in-front swaps
        // when it is the smaller one.
        if (eFrontState > eBackState && m_eUST == USING_SORT_TYPE.UST_SML_IN_FRONT || eFrontState < eBackState && m_eUST == USING_SORT_TYPE.UST_BIG_IN_FRONT)
        {
            bCanSwap = true;
        }
        else
        {
            bCanSwap = false;
        }
        return true;
    }

    private USING_SORT_TYPE m_eUST;
    private ESortType m_eSortType;
    private SORT_ORDER_TYPE m_eOrder;
    /// <summary>
    /// Guid to the lowest using state seen across all troops when the comparer was built.
    /// </summary>
    private Dictionary<int, ECardUsingState> m_kUsingState;
}
/// <summary>
/// 【将领进阶等级比较类】
/// </summary>
public class CardAdvLevelComparer : ICardComparer
{
    #region enum

    /// <summary>
    /// 【排序类型】
    /// </summary>
    public enum LEVEL_SORT_TYPE
    {
        LST_BIG_IN_FRONT = 0,   //大的在前
        LST_SML_IN_FRONT,       //小的在前
    }

    #endregion

    public CardAdvLevelComparer(LEVEL_SORT_TYPE eLST)
    {
        m_eLST = eLST;
        if (eLST == LEVEL_SORT_TYPE.LST_SML_IN_FRONT)
        {
            SetType(ESortType.ST_AdvLevel, SORT_ORDER_TYPE.SML_IN_FRONT);
        }
        else
        {
            SetType(ESortType.ST_AdvLevel, SORT_ORDER_TYPE.BIG_IN_FRONT);
        }
    }

    /// <summary>
    /// 【获取值】
    /// </summary>
    public long GetValue(int guid)
    {
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(guid);
        if (kCard == null)
        {
            return 0;
        }
        return kCard.GetAdvancedLevel();
    }
    /// <summary>
    /// 【获取排序字段类型】
    /// </summary>
    public ESortType GetSortType()
    {
        return m_eSortType;
    }
    /// <summary>
    /// 【获取排序规则类型】
    /// </summary>
    public SORT_ORDER_TYPE GetOrderType()
    {
        return m_eOrder;
    }

    /// <summary>
    /// 【设置比较类型】
    /// </summary>
    public void SetType(ESortType sortType, SORT_ORDER_TYPE orderType)
    {
        m_eSortType = sortType;
        m_eOrder = orderType;
    }

    /// <summary>
    /// 【改变结果交换状态】
    /// </summary>
    public bool Compare(int nFrontGuid, int nBackGuid, ref bool bCanSwap)
    {
        Card kFrontCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nFrontGuid);
        Card kBackCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nBackGuid);

        if (kFrontCard == null || kBackCard == null)
        {
            return false;
        }
        int nFrontValue = kFrontCard.GetAdvancedLevel();
        int nBackValue = kBackCard.GetAdvancedLevel();
        if (nFrontValue == nBackValue)
        {
            return false;
        }
        // Written as back-versus-front tests, but it is the same rule as the other comparers:
        // big-in-front with front 2 and back 4 swaps.
        if (m_eLST == LEVEL_SORT_TYPE.LST_BIG_IN_FRONT && nBackValue > nFrontValue || m_eLST == LEVEL_SORT_TYPE.LST_SML_IN_FRONT && nBackValue < nFrontValue)
        {
            bCanSwap = true;
        }
        else
        {
            bCanSwap = false;
        }
        return true;
    }

    private LEVEL_SORT_TYPE m_eLST;
    private ESortType m_eSortType;
    private SORT_ORDER_TYPE m_eOrder;
}
#region 排序类

/// <summary>
/// 【排序类】
/// </summary>
public class CardSorter
{
    public static int m_SortTimes = 0;

    /// <summary>
    /// Next free bit position handed out by GetRange. It is reset by ClearSortValue.
    /// </summary>
    int mBaseFirst = 0;
    public CardSorter()
    {
    }
    #region member vars

    private List<ICardComparer> m_kCardCompareList = new List<ICardComparer>();

    /// <summary>
    /// Sort field to its [first, second] bit range inside the packed key.
    /// </summary>
    Dictionary<ESortType, KeyValuePair<int, int>> mSortValue = new Dictionary<ESortType, KeyValuePair<int, int>>();

    #endregion

    #region private method
    /// <summary>
    /// Stores a range only for the first comparer of each sort field. A repeated type still runs
    /// GetRange, so mBaseFirst advances anyway.
    /// </summary>
    public void AddSortValue(ESortType type)
    {
        int first = 0;
        int second = 0;
        GetRange(type, ref first, ref second);
        if (!mSortValue.ContainsKey(type))
            mSortValue.Add(type, new KeyValuePair<int, int>(first, second));
    }

    /// <summary>
    /// Hands out consecutive ranges: the ability, morale and ID fields get a width of 20, level
    /// gets 8 and the others get 4. Each range also owns its top bit, which holds the value max
    /// after small-in-front inversion of 0. Starting from 0, Level then ID gives [0,8] and [9,29],
    /// and the next start is 30.
    /// </summary>
    void GetRange(ESortType type, ref int first, ref int second)
    {
        first = mBaseFirst;
        switch (type)
        {
            case ESortType.ST_AbiWuli:
            case ESortType.ST_AbiZhili:
            case ESortType.ST_AbiBingli:
            case ESortType.ST_AbiZhanli:
            case ESortType.ST_AbiMorale:
            case ESortType.ST_ID:
                second = first + 20;
                break;
            case ESortType.ST_Level:
                second = first + 8;
                break;
            default:
                second = first + 4;
                break;
        }
        mBaseFirst = second + 1;
    }

    /// <summary>
    /// Sort calls this before rebuilding ranges. Without it, bit positions would keep growing from
    /// the previous sort.
    /// </summary>
    public void ClearSortValue()
    {
        mSortValue.Clear();
        mBaseFirst = 0;
    }
    #endregion

    /// <summary>
    /// 【添加比较】
    /// </summary>
    public void AddComparer(ICardComparer kComparer)
    {
        // Comparers added earlier take priority in both Sort and CompareCard.
        m_kCardCompareList.Add(kComparer);
    }

	/// <summary>
	/// 向前端插入比较器
	/// </summary>
	public void AddComparerFront(ICardComparer kComparer)
	{
		// Gives the new comparer top priority, and RemoveFrontComparer undoes this.
		m_kCardCompareList.Insert (0, kComparer);
	}

	/// <summary>
	/// 将最前端比较器移除
	/// </summary>
	public void RemoveFrontComparer()
	{
		// Requires at least one comparer, because List.RemoveAt(0) throws on an empty list.
		m_kCardCompareList.RemoveAt (0);
	}

    /// <summary>
    /// 【添加分解排序器】
    /// </summary>
    public void AddDecomposeSorter()
    {
        // The priority order is the common comparer, then quality, then Zhanli ability, all
        // small-in-front.
        CardCommonComparer kLockSorter = new CardCommonComparer(CardCommonComparer.TYPE_SORT_TYPE.TST_SML_IN_FRONT);
        CardQualityComparer kQualitySorter = new CardQualityComparer(CardQualityComparer.QUALITY_SORT_TYPE.QST_SML_IN_FRONT);
        CardAbilityComparer kAbilitySorter = new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_SML_IN_FRONT, 0);
        AddComparer(kLockSorter);
        AddComparer(kQualitySorter);
        AddComparer(kAbilitySorter);
    }

    /// <summary>
    /// 【排序】
    /// </summary>
    public void Sort(ref List<int> kGuidList)
    {
        Dictionary<long, List<int>> guidSortDict = new Dictionary<long, List<int>>();

        List<long> valueList = new List<long>();
        long sortValue = 0;
        long tmpValue = 0;

        // Ranges are assigned from the last comparer to the first, so the first comparer gets the
        // highest bits and dominates the key. For comparers [Level, ID], ID gets bits 0 to 20 and
        // Level gets bits 21 to 29.
        ClearSortValue();
        for (int i = m_kCardCompareList.Count - 1; i >= 0; i--)
        {
            AddSortValue(m_kCardCompareList[i].GetSortType());
        }

        for (int i = 0; i < kGuidList.Count; i++)
        {
            sortValue = 0;
            foreach (var comparer in m_kCardCompareList)
            {
                tmpValue = comparer.GetValue(kGuidList[i]);
                var range = new KeyValuePair<int, int>();
                if (mSortValue.TryGetValue(comparer.GetSortType(), out range))
                {
                    int first = range.Key;
                    int second = range.Value;
                    // max is 2 to the power of the range width. Larger values are clamped to max-1
                    // so they cannot spill into the next range; with width 4, a value of 20
                    // becomes 15.
                    long max = 1 << (second - first);
                    if (tmpValue >= max)
                    {
                        tmpValue = max - 1;
                    }
                    if (comparer.GetOrderType() == SORT_ORDER_TYPE.SML_IN_FRONT)
                    {
                        // Inverts the value so that smaller values produce larger keys, the
                        // reverse of big-in-front fields. With width 4, a value of 3 becomes 13
                        // and a value of 0 becomes 16, which uses the range's top bit.
                        tmpValue = max - tmpValue;
                    }
                    // Adds the value at its range's start bit. Because the ranges never overlap,
                    // the additions act like combining separate fields.
                    sortValue += (tmpValue << (first % 64));
                }
            }
            // Cards with identical keys share one bucket and keep their input order, and each
            // distinct key is listed only once in valueList.
            if (guidSortDict.ContainsKey(sortValue))
            {
                guidSortDict[sortValue].Add(kGuidList[i]);
            }
            else
            {
                List<int> guidTmpList = new List<int>();
                guidTmpList.Add(kGuidList[i]);

                guidSortDict.Add(sortValue, guidTmpList);
                valueList.Add(sortValue);
            }
        }

        kGuidList.Clear();
        // The keys are sorted with Utility.QuickSort and then reversed. Each bucket is appended in
        // that key order, so kGuidList is refilled in place.
        Utility.QuickSort(valueList, 0, valueList.Count - 1);
        valueList.Reverse();
        foreach (var v in valueList)
        {
            kGuidList.AddRange(guidSortDict[v]);
        }
    }

    /// <summary>
    /// 【比较器比较】
    /// </summary>
    private bool CompareCard(int nFrontGuid, int nBackGuid)
    {
        // Comparers are tried in priority order, and the first one that returns true fixes
        // bCanSwap. If none decides, for example when all fields are equal or cards are missing,
        // the result stays false.
        bool bCanSwap = false;
        foreach (ICardComparer kComparer in m_kCardCompareList)
        {
            if (kComparer.Compare(nFrontGuid, nBackGuid, ref bCanSwap))
            {
                break;
            }
        }
        return bCanSwap;
    }
}

#endregion

/*
 * Narrows and orders lists of card guids for display. Each filter class implements ICardFilter,
 * and its RunFilter deletes entries from the caller's list in place through RemoveAll, looking
 * each guid up through the SYSCardSystem singleton. Most filters take a KEEP or REMOVE mode plus a
 * set of matching values. CardFilterController chains filters in the order they were added, and
 * CardListGenerator takes all card guids (or a given list), runs the controller, then passes the
 * result to a CardSorter. The comparer classes implement ICardComparer for that sorter and report
 * per pair whether to swap; CardAbilityComparer reads a static per-guid cache that
 * CardListGenerator clears after each generation.
 */
using System.Collections.Generic;
using sanguoprotocol;

public class CardCountryFilter : ICardFilter
{
	public enum COUNTRY_FILTER_TYPE
	{
		CFT_KEEP,
		CFT_REMOVE
	}

	private COUNTRY_FILTER_TYPE m_eFilterType;

	/// <summary>
	/// Works as a set because AddCountry skips duplicates. In KEEP mode an empty set removes every
	/// card; in REMOVE mode an empty set removes none.
	/// </summary>
	private List<int> m_kCountryList = new List<int>();

	/// <summary>
	/// The mode is fixed here; fill the value set through AddCountry before RunFilter runs.
	/// </summary>
	public CardCountryFilter(COUNTRY_FILTER_TYPE eFilterType)
	{
		m_eFilterType = eFilterType;
	}

	public void AddCountry(int nCountry)
	{
		if (!m_kCountryList.Contains(nCountry))
		{
			m_kCountryList.Add(nCountry);
		}
	}

	public void RunFilter(ref List<int> kCardList)
	{
		kCardList.RemoveAll(Remove);
	}

	/// <summary>
	/// RemoveAll predicate, where true drops the guid. KEEP drops a card whose Country() is absent
	/// from the set, and REMOVE drops one whose Country() is present. Any other mode value keeps
	/// the card. For example, set {2} in KEEP mode keeps only cards with country 2.
	/// </summary>
	private bool Remove(int nGuid)
	{
		if (m_eFilterType == COUNTRY_FILTER_TYPE.CFT_KEEP)
		{
			Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (m_kCountryList.Contains(card.Country()))
			{
				return false;
			}
			return true;
		}
		if (m_eFilterType == COUNTRY_FILTER_TYPE.CFT_REMOVE)
		{
			Card card2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (!m_kCountryList.Contains(card2.Country()))
			{
				return false;
			}
			return true;
		}
		return false;
	}
}
public class CardTroopIDFilter : ICardFilter
{
	public enum TROOP_ID_FILTER_TYPE
	{
		TIFT_KEEP,
		TIFT_REMOVE
	}

	private TROOP_ID_FILTER_TYPE m_eFilterType;

	private List<int> m_kTroopIDList = new List<int>();

	public CardTroopIDFilter(TROOP_ID_FILTER_TYPE eFilterType)
	{
		m_eFilterType = eFilterType;
	}

	public void AddTroopID(int nTroopID)
	{
		if (!m_kTroopIDList.Contains(nTroopID))
		{
			m_kTroopIDList.Add(nTroopID);
		}
	}

	public void RunFilter(ref List<int> kCardList)
	{
		kCardList.RemoveAll(Remove);
	}

	/// <summary>
	/// Applies the same KEEP/REMOVE rule as the country filter, matched against TroopID().
	/// </summary>
	private bool Remove(int nGuid)
	{
		if (m_eFilterType == TROOP_ID_FILTER_TYPE.TIFT_KEEP)
		{
			Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (m_kTroopIDList.Contains(card.TroopID()))
			{
				return false;
			}
			return true;
		}
		if (m_eFilterType == TROOP_ID_FILTER_TYPE.TIFT_REMOVE)
		{
			Card card2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (!m_kTroopIDList.Contains(card2.TroopID()))
			{
				return false;
			}
			return true;
		}
		return false;
	}
}
public class CardCSVIDFilter : ICardFilter
{
	public enum CSV_ID_FILTER_TYPE
	{
		TIFT_KEEP,
		TIFT_REMOVE
	}

	private CSV_ID_FILTER_TYPE m_eFilterType;

	private List<int> m_kCSVIDList = new List<int>();

	public CardCSVIDFilter(CSV_ID_FILTER_TYPE eFilterType)
	{
		m_eFilterType = eFilterType;
	}

	public void AddCSVID(int nCSVID)
	{
		if (!m_kCSVIDList.Contains(nCSVID))
		{
			m_kCSVIDList.Add(nCSVID);
		}
	}

	public void RunFilter(ref List<int> kCardList)
	{
		kCardList.RemoveAll(Remove);
	}

	/// <summary>
	/// Applies the same KEEP/REMOVE set rule, matched against GetCsvId(); this enum reuses the
	/// TIFT_ member names.
	/// </summary>
	private bool Remove(int nGuid)
	{
		if (m_eFilterType == CSV_ID_FILTER_TYPE.TIFT_KEEP)
		{
			Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (m_kCSVIDList.Contains(card.GetCsvId()))
			{
				return false;
			}
			return true;
		}
		if (m_eFilterType == CSV_ID_FILTER_TYPE.TIFT_REMOVE)
		{
			Card card2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (!m_kCSVIDList.Contains(card2.GetCsvId()))
			{
				return false;
			}
			return true;
		}
		return false;
	}
}
public class CardCommonFilter : ICardFilter
{
	public enum COMMON_FILTER_TYPE
	{
		CFT_KEEP,
		CFT_REMOVE
	}

	private COMMON_FILTER_TYPE m_eFilterType;

	private List<int> m_kCommonList = new List<int>();

	public CardCommonFilter(COMMON_FILTER_TYPE eFilterType)
	{
		m_eFilterType = eFilterType;
	}

	public void AddCommon(int nCommon)
	{
		if (!m_kCommonList.Contains(nCommon))
		{
			m_kCommonList.Add(nCommon);
		}
	}

	public void RunFilter(ref List<int> kCardList)
	{
		kCardList.RemoveAll(Remove);
	}

	/// <summary>
	/// Applies the same KEEP/REMOVE set rule to Common(). AddCommonFilter in CardFilterController
	/// may build this filter in REMOVE mode with a rewritten value set.
	/// </summary>
	private bool Remove(int nGuid)
	{
		if (m_eFilterType == COMMON_FILTER_TYPE.CFT_KEEP)
		{
			Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (m_kCommonList.Contains(card.Common()))
			{
				return false;
			}
			return true;
		}
		if (m_eFilterType == COMMON_FILTER_TYPE.CFT_REMOVE)
		{
			Card card2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (!m_kCommonList.Contains(card2.Common()))
			{
				return false;
			}
			return true;
		}
		return false;
	}
}
public class CardDefenceTroopFilter : ICardFilter
{
	/// <summary>
	/// Set through SetMorale before RunFilter. While unset it is 0, which admits only skills
	/// needing less than 0.1.
	/// </summary>
	private float m_fMorale;

	public CardDefenceTroopFilter()
	{
	}

	public void SetMorale(float fMorale)
	{
		m_fMorale = fMorale;
	}

	public void RunFilter(ref List<int> kCardList)
	{
		kCardList.RemoveAll(Remove);
	}

	/// <summary>
	/// Keeps a card only if it is the commander card of some troop in the player's troop data and
	/// its skill's fNeedMorale is below m_fMorale + 0.1. Every other card is removed, including one
	/// that commands no troop. For example, with morale 3 a skill needing 3.05 is kept and one
	/// needing 3.2 is removed. The troop data is fetched again for every guid.
	/// </summary>
	private bool Remove(int nGuid)
	{
		SCDataTroops dataObject = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
		foreach (SCDataTroops.OneTroop troop in dataObject.troops)
		{
			if (nGuid == troop.commandercardguid)
			{
				Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
				if (card != null && Singleton<SYSBattleSystem>.Instance().GetCSVSkill(card.SkillId()).fNeedMorale < m_fMorale + 0.1f)
				{
					return false;
				}
			}
		}
		return true;
	}
}
public class CardLockedFilter : ICardFilter
{
	public enum LOCK_FILTER_TYPE
	{
		CFT_KEEP,
		CFT_REMOVE
	}

	private LOCK_FILTER_TYPE m_eFilterType;

	public CardLockedFilter(LOCK_FILTER_TYPE filterType)
	{
		m_eFilterType = filterType;
	}

	public void RunFilter(ref List<int> kCardList)
	{
		kCardList.RemoveAll(Remove);
	}

	/// <summary>
	/// KEEP keeps only locked cards, and REMOVE drops locked ones. Any other mode keeps every card.
	/// </summary>
	private bool Remove(int nGuid)
	{
		if (m_eFilterType == LOCK_FILTER_TYPE.CFT_KEEP)
		{
			Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (card.GetLock())
			{
				return false;
			}
			return true;
		}
		if (m_eFilterType == LOCK_FILTER_TYPE.CFT_REMOVE)
		{
			Card card2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (card2.GetLock())
			{
				return true;
			}
			return false;
		}
		return false;
	}
}
public class CardStyleFilter : ICardFilter
{
	public enum STYLE_FILTER_TYPE
	{
		SFT_KEEP,
		SFT_REMOVE
	}

	private STYLE_FILTER_TYPE m_eFilterType;

	private List<int> m_kStyleList = new List<int>();

	public CardStyleFilter(STYLE_FILTER_TYPE eFilterType)
	{
		m_eFilterType = eFilterType;
	}

	public void AddStyle(int nStyle)
	{
		if (!m_kStyleList.Contains(nStyle))
		{
			m_kStyleList.Add(nStyle);
		}
	}

	public void RunFilter(ref List<int> kCardList)
	{
		kCardList.RemoveAll(Remove);
	}

	/// <summary>
	/// Applies the same KEEP/REMOVE set rule to Style().
	/// </summary>
	private bool Remove(int nGuid)
	{
		if (m_eFilterType == STYLE_FILTER_TYPE.SFT_KEEP)
		{
			Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (m_kStyleList.Contains(card.Style()))
			{
				return false;
			}
			return true;
		}
		if (m_eFilterType == STYLE_FILTER_TYPE.SFT_REMOVE)
		{
			Card card2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (!m_kStyleList.Contains(card2.Style()))
			{
				return false;
			}
			return true;
		}
		return false;
	}
}
public class CardJuexingFilter : ICardFilter
{
	public enum JUEXING_FILTER_TYPE
	{
		SFT_KEEP,
		SFT_REMOVE
	}

	private JUEXING_FILTER_TYPE m_eFilterType;

	public CardJuexingFilter(JUEXING_FILTER_TYPE eFilterType)
	{
		m_eFilterType = eFilterType;
	}

	public void RunFilter(ref List<int> kCardList)
	{
		kCardList.RemoveAll(Remove);
	}

	/// <summary>
	/// KEEP keeps only cards whose GetJueXingActive() is true, and REMOVE drops those cards.
	/// </summary>
	private bool Remove(int nGuid)
	{
		if (m_eFilterType == JUEXING_FILTER_TYPE.SFT_KEEP)
		{
			Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (card.GetJueXingActive())
			{
				return false;
			}
			return true;
		}
		if (m_eFilterType == JUEXING_FILTER_TYPE.SFT_REMOVE)
		{
			Card card2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (!card2.GetJueXingActive())
			{
				return false;
			}
			return true;
		}
		return false;
	}
}
public class CardJueXingLevelFilter : ICardFilter
{
	public enum JUEXING_LEVEL_FILTER_TYPE
	{
		SFT_KEEP,
		SFT_REMOVE
	}

	/// <summary>
	/// Stored as a float from the int passed to SetJueXingLevel; it is 0 until set.
	/// </summary>
	private float m_nJueXingLevel;

	private JUEXING_LEVEL_FILTER_TYPE m_eFilterType;

	public CardJueXingLevelFilter(JUEXING_LEVEL_FILTER_TYPE eFilterType)
	{
		m_eFilterType = eFilterType;
	}

	public void SetJueXingLevel(int nLevel)
	{
		m_nJueXingLevel = nLevel;
	}

	public void RunFilter(ref List<int> kCardList)
	{
		kCardList.RemoveAll(Remove);
	}

	/// <summary>
	/// The two modes use different bounds. KEEP keeps an active card only when its level is
	/// strictly above the threshold: with threshold 2, level 3 stays and level 2 goes. REMOVE keeps
	/// inactive cards and active ones strictly below the threshold: with threshold 2 it keeps level
	/// 1 and drops level 2 and up.
	/// </summary>
	private bool Remove(int nGuid)
	{
		if (m_eFilterType == JUEXING_LEVEL_FILTER_TYPE.SFT_KEEP)
		{
			Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (card.GetJueXingActive() && card.GetJueXingLevel() > m_nJueXingLevel)
			{
				return false;
			}
			return true;
		}
		if (m_eFilterType == JUEXING_LEVEL_FILTER_TYPE.SFT_REMOVE)
		{
			Card card2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
			if (!card2.GetJueXingActive() || card2.GetJueXingLevel() < m_nJueXingLevel)
			{
				return false;
			}
			return true;
		}
		return false;
	}
}
public class CardResTaskFilter : ICardFilter
{
	public enum RESTASK_FILTER_TYPE
	{
		SFT_KEEP,
		SFT_REMOVE
	}

	private RESTASK_FILTER_TYPE m_eFilterType;

	public CardResTaskFilter(RESTASK_FILTER_TYPE eFilterType)
	{
		m_eFilterType = eFilterType;
	}

	public void RunFilter(ref List<int> kCardList)
	{
		kCardList.RemoveAll(Remove);
	}

	/// <summary>
	/// KEEP keeps only guids in SysResProduce's current task card list, and REMOVE drops them. The
	/// list is fetched again for each guid.
	/// </summary>
	private bool Remove(int nGuid)
	{
		if (m_eFilterType == RESTASK_FILTER_TYPE.SFT_KEEP)
		{
			List<int> curTaskCard = Singleton<SysResProduce>.Instance().GetCurTaskCard();
			if (curTaskCard.Contains(nGuid))
			{
				return false;
			}
			return true;
		}
		if (m_eFilterType == RESTASK_FILTER_TYPE.SFT_REMOVE)
		{
			List<int> curTaskCard2 = Singleton<SysResProduce>.Instance().GetCurTaskCard();
			if (curTaskCard2.Contains(nGuid))
			{
				return true;
			}
			return false;
		}
		return false;
	}
}
/// <summary>
/// Holds filters and applies them in the order they were added, each pruning the list left by the
/// one before. With no filters, Run leaves the list unchanged.
/// </summary>
public class CardFilterController
{
	private List<ICardFilter> m_kInterfaceList;

	public CardFilterController()
	{
		m_kInterfaceList = new List<ICardFilter>();
	}

	public void AddFilter(ICardFilter kCardFilter)
	{
		m_kInterfaceList.Add(kCardFilter);
	}

	/// <summary>
	/// A null or empty list adds no filter and so places no restriction. Otherwise it builds a KEEP
	/// filter over the given values. The military type, advance level and country helpers below
	/// follow the same pattern.
	/// </summary>
	public void AddQualityFilter(List<int> qualityList)
	{
		if (qualityList != null && qualityList.Count > 0)
		{
			CardQualityFilter cardQualityFilter = new CardQualityFilter(CardQualityFilter.FILTER_TYPE.FT_KEEP);
			for (int i = 0; i < qualityList.Count; i++)
			{
				cardQualityFilter.AddQuality(qualityList[i]);
			}
			AddFilter(cardQualityFilter);
		}
	}

	public void AddMiliTypeFilter(List<int> miliTypeList)
	{
		if (miliTypeList != null && miliTypeList.Count > 0)
		{
			CardMilitypeFilter cardMilitypeFilter = new CardMilitypeFilter(CardMilitypeFilter.MILI_FILTER_TYPE.MFT_KEEP);
			for (int i = 0; i < miliTypeList.Count; i++)
			{
				cardMilitypeFilter.AddMilitype(miliTypeList[i]);
			}
			AddFilter(cardMilitypeFilter);
		}
	}

	public void AddAdvFilter(List<int> advList)
	{
		if (advList != null && advList.Count > 0)
		{
			CardAdvLevelFilter cardAdvLevelFilter = new CardAdvLevelFilter(CardAdvLevelFilter.ADV_FILTER_TYPE.AFT_KEEP);
			for (int i = 0; i < advList.Count; i++)
			{
				cardAdvLevelFilter.AddAdvLevel(advList[i]);
			}
			AddFilter(cardAdvLevelFilter);
		}
	}

	/// <summary>
	/// A 1 in the list switches the filter to REMOVE mode, drops the 1 and toggles whether 0 is
	/// present. Traces: {3} gives KEEP {3}; {1} gives REMOVE {0}, dropping cards with Common() 0;
	/// {1,3} gives REMOVE {3,0}; {1,0} gives REMOVE over an empty set, which removes nothing.
	/// Copying into list leaves the caller's list untouched.
	/// </summary>
	public void AddCommonFilter(List<int> commonList)
	{
		if (commonList != null && commonList.Count > 0)
		{
			List<int> list = new List<int>(commonList);
			CardCommonFilter.COMMON_FILTER_TYPE commonFilterType = CardCommonFilter.COMMON_FILTER_TYPE.CFT_KEEP;
			if (commonList.Contains(1))
			{
				list.Remove(1);
				commonFilterType = CardCommonFilter.COMMON_FILTER_TYPE.CFT_REMOVE;
				if (commonList.Contains(0))
				{
					list.Remove(0);
				}
				else
				{
					list.Add(0);
				}
			}
			CardCommonFilter cardCommonFilter = new CardCommonFilter(commonFilterType);
			for (int i = 0; i < list.Count; i++)
			{
				cardCommonFilter.AddCommon(list[i]);
			}
			AddFilter(cardCommonFilter);
		}
	}

	/// <summary>
	/// Adds a gender filter only when there is exactly one entry. An empty list, or one with two or
	/// more entries, adds none, so no gender restriction applies.
	/// </summary>
	public void AddGenderFilter(List<int> genderFilter)
	{
		if (genderFilter != null && genderFilter.Count == 1)
		{
			CardGenderFilter cardGenderFilter = new CardGenderFilter();
			cardGenderFilter.SetGender(genderFilter[0]);
			AddFilter(cardGenderFilter);
		}
	}

	public void AddCountryFilter(List<int> countryList)
	{
		if (countryList != null && countryList.Count > 0)
		{
			CardCountryFilter cardCountryFilter = new CardCountryFilter(CardCountryFilter.COUNTRY_FILTER_TYPE.CFT_KEEP);
			for (int i = 0; i < countryList.Count; i++)
			{
				cardCountryFilter.AddCountry(countryList[i]);
			}
			AddFilter(cardCountryFilter);
		}
	}

	/// <summary>
	/// kCardList is passed by ref, so each filter sees the list as the previous filter left it.
	/// </summary>
	public void Run(ref List<int> kCardList)
	{
		foreach (ICardFilter kInterface in m_kInterfaceList)
		{
			kInterface.RunFilter(ref kCardList);
		}
	}
}
public class CardListGenerator
{
	private CardSorter m_kCardSorter;

	private CardFilterController m_kCardFilterController;

	/// <summary>
	/// Static, so every generator and every CardAbilityComparer share it; it is keyed by guid
	/// alone. Gen and GenByList clear it after sorting so values do not carry over into the next
	/// list.
	/// </summary>
	private static Dictionary<int, float> m_kAbilityCache = new Dictionary<int, float>();

	public static bool GetAbilityCache(int nGuid, ref float fAbility)
	{
		// fAbility is reset to 0 even on a miss, so the caller's prior value is never kept.
		fAbility = 0f;
		float value = 0f;
		if (m_kAbilityCache.TryGetValue(nGuid, out value))
		{
			fAbility = value;
			return true;
		}
		return false;
	}

	/// <summary>
	/// The first value wins; a guid already in the cache is not overwritten.
	/// </summary>
	public static void AddAbilityCache(int nGuid, float fAbility)
	{
		if (!m_kAbilityCache.ContainsKey(nGuid))
		{
			m_kAbilityCache.Add(nGuid, fAbility);
		}
	}

	public static void ClearAbilityCache()
	{
		m_kAbilityCache.Clear();
	}

	public void SetSorter(CardSorter kCardSorter)
	{
		m_kCardSorter = kCardSorter;
	}

	public CardSorter GetSorter()
	{
		return m_kCardSorter;
	}

	public void SetFitlerController(CardFilterController kCardFilterController)
	{
		m_kCardFilterController = kCardFilterController;
	}

	public CardFilterController GetFitlerController()
	{
		return m_kCardFilterController;
	}

	/// <summary>
	/// Creates the controller on first use, so filters can be added without calling
	/// SetFitlerController first.
	/// </summary>
	public void AddFilterToController(ICardFilter kFilter)
	{
		if (m_kCardFilterController == null)
		{
			m_kCardFilterController = new CardFilterController();
		}
		m_kCardFilterController.AddFilter(kFilter);
	}

	/// <summary>
	/// Overwrites kGuidList with every card guid from SYSCardSystem, discarding whatever the caller
	/// passed, then filters and then sorts. Each stage is skipped when its object is null. The
	/// cache is cleared last because the sorter's comparisons fill it.
	/// </summary>
	public void Gen(ref List<int> kGuidList)
	{
		kGuidList = Singleton<SYSCardSystem>.Instance().GetAllCardGuid();
		if (m_kCardFilterController != null)
		{
			m_kCardFilterController.Run(ref kGuidList);
		}
		if (m_kCardSorter != null)
		{
			m_kCardSorter.Sort(ref kGuidList);
		}
		ClearAbilityCache();
	}

	/// <summary>
	/// Convenience wrapper; Gen replaces the empty list created here.
	/// </summary>
	public List<int> Run()
	{
		List<int> kGuidList = new List<int>();
		Gen(ref kGuidList);
		return kGuidList;
	}

	/// <summary>
	/// Unlike Gen, this works on the caller's list as given and filters and sorts it in place. The
	/// filters and comparers still look up each entry as a card guid.
	/// </summary>
	public void GenByList(ref List<int> kCSVIdList)
	{
		if (m_kCardFilterController != null)
		{
			m_kCardFilterController.Run(ref kCSVIdList);
		}
		if (m_kCardSorter != null)
		{
			m_kCardSorter.Sort(ref kCSVIdList);
		}
		ClearAbilityCache();
	}
}
/// <summary>
/// Orders by CSV id. These comparers share a contract: Compare returns false on a tie or a missing
/// card and leaves bCanSwap unchanged; otherwise it returns true and sets bCanSwap to whether the
/// pair is out of order.
/// </summary>
public class CardIdComparer : ICardComparer
{
	public enum ID_SORT_TYPE
	{
		IST_BIG_IN_FRONT,
		IST_SML_IN_FRONT
	}

	private ID_SORT_TYPE m_eIST;

	private SORT_ORDER_TYPE m_eOrder;

	private ESortType m_eSortType;

	/// <summary>
	/// Maps this class's own sort enum onto the shared ESortType and SORT_ORDER_TYPE pair that
	/// GetSortType and GetOrderType report.
	/// </summary>
	public CardIdComparer(ID_SORT_TYPE eIST)
	{
		m_eIST = eIST;
		if (m_eIST == ID_SORT_TYPE.IST_SML_IN_FRONT)
		{
			SetType(ESortType.ST_ID, SORT_ORDER_TYPE.SML_IN_FRONT);
		}
		else
		{
			SetType(ESortType.ST_ID, SORT_ORDER_TYPE.BIG_IN_FRONT);
		}
	}

	/// <summary>
	/// A missing card yields 0.
	/// </summary>
	public long GetValue(int guid)
	{
		Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(guid);
		if (card == null)
		{
			return 0L;
		}
		return card.GetCsvId();
	}

	public ESortType GetSortType()
	{
		return m_eSortType;
	}

	public SORT_ORDER_TYPE GetOrderType()
	{
		return m_eOrder;
	}

	public void SetType(ESortType sortType, SORT_ORDER_TYPE orderType)
	{
		m_eSortType = sortType;
		m_eOrder = orderType;
	}

	public bool Compare(int nFrontGuid, int nBackGuid, ref bool bCanSwap)
	{
		Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nFrontGuid);
		Card card2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nBackGuid);
		if (card == null || card2 == null)
		{
			return false;
		}
		int num = card.GetCsvId();
		int num2 = card2.GetCsvId();
		if (num == num2)
		{
			return false;
		}
		// BIG_IN_FRONT swaps when the back id is larger: with front 10 and back 20, bCanSwap
		// becomes true so 20 moves ahead. SML_IN_FRONT swaps in the reverse case.
		if ((m_eIST == ID_SORT_TYPE.IST_BIG_IN_FRONT && num2 > num) || (m_eIST == ID_SORT_TYPE.IST_SML_IN_FRONT && num2 < num))
		{
			bCanSwap = true;
		}
		else
		{
			bCanSwap = false;
		}
		return true;
	}
}
public class CardLevelComparer : ICardComparer
{
	public enum LEVEL_SORT_TYPE
	{
		LST_BIG_IN_FRONT,
		LST_SML_IN_FRONT
	}

	private LEVEL_SORT_TYPE m_eLST;

	private SORT_ORDER_TYPE m_eOrder;

	private ESortType m_eSortType;

	public CardLevelComparer(LEVEL_SORT_TYPE eLST)
	{
		m_eLST = eLST;
		if (m_eLST == LEVEL_SORT_TYPE.LST_SML_IN_FRONT)
		{
			SetType(ESortType.ST_Level, SORT_ORDER_TYPE.SML_IN_FRONT);
		}
		else
		{
			SetType(ESortType.ST_Level, SORT_ORDER_TYPE.BIG_IN_FRONT);
		}
	}

	public long GetValue(int guid)
	{
		Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(guid);
		if (card == null)
		{
			return 0L;
		}
		return card.GetLevel();
	}

	public ESortType GetSortType()
	{
		return m_eSortType;
	}

	public SORT_ORDER_TYPE GetOrderType()
	{
		return m_eOrder;
	}

	public void SetType(ESortType sortType, SORT_ORDER_TYPE orderType)
	{
		m_eSortType = sortType;
		m_eOrder = orderType;
	}

	/// <summary>
	/// Follows the same contract as CardIdComparer, applied to GetLevel().
	/// </summary>
	public bool Compare(int nFrontGuid, int nBackGuid, ref bool bCanSwap)
	{
		Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nFrontGuid);
		Card card2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nBackGuid);
		if (card == null || card2 == null)
		{
			return false;
		}
		int num = card.GetLevel();
		int num2 = card2.GetLevel();
		if (num == num2)
		{
			return false;
		}
		if ((m_eLST == LEVEL_SORT_TYPE.LST_BIG_IN_FRONT && num2 > num) || (m_eLST == LEVEL_SORT_TYPE.LST_SML_IN_FRONT && num2 < num))
		{
			bCanSwap = true;
		}
		else
		{
			bCanSwap = false;
		}
		return true;
	}
}
public class CardQualityComparer : ICardComparer
{
	public enum QUALITY_SORT_TYPE
	{
		QST_BIG_IN_FRONT,
		QST_SML_IN_FRONT
	}

	private QUALITY_SORT_TYPE m_eQST;

	private SORT_ORDER_TYPE m_eOrder;

	private ESortType m_eSortType;

	public CardQualityComparer(QUALITY_SORT_TYPE eQST)
	{
		m_eQST = eQST;
		if (m_eQST == QUALITY_SORT_TYPE.QST_SML_IN_FRONT)
		{
			SetType(ESortType.ST_Quality, SORT_ORDER_TYPE.SML_IN_FRONT);
		}
		else
		{
			SetType(ESortType.ST_Quality, SORT_ORDER_TYPE.BIG_IN_FRONT);
		}
	}

	public long GetValue(int guid)
	{
		Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(guid);
		if (card == null)
		{
			return 0L;
		}
		return card.Quality();
	}

	public ESortType GetSortType()
	{
		return m_eSortType;
	}

	public SORT_ORDER_TYPE GetOrderType()
	{
		return m_eOrder;
	}

	public void SetType(ESortType sortType, SORT_ORDER_TYPE orderType)
	{
		m_eSortType = sortType;
		m_eOrder = orderType;
	}

	/// <summary>
	/// Uses the same swap rule as CardIdComparer, applied to Quality().
	/// </summary>
	public bool Compare(int nFrontGuid, int nBackGuid, ref bool bCanSwap)
	{
		Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nFrontGuid);
		Card card2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nBackGuid);
		int num = card.Quality();
		int num2 = card2.Quality();
		if (num == num2)
		{
			return false;
		}
		if ((m_eQST == QUALITY_SORT_TYPE.QST_BIG_IN_FRONT && num2 > num) || (m_eQST == QUALITY_SORT_TYPE.QST_SML_IN_FRONT && num2 < num))
		{
			bCanSwap = true;
		}
		else
		{
			bCanSwap = false;
		}
		return true;
	}
}
public class CardCommonComparer : ICardComparer
{
	public enum TYPE_SORT_TYPE
	{
		TST_BIG_IN_FRONT,
		TST_SML_IN_FRONT
	}

	private TYPE_SORT_TYPE m_eTST;

	private SORT_ORDER_TYPE m_eOrder;

	private ESortType m_eSortType;

	public CardCommonComparer(TYPE_SORT_TYPE eTypeSortType)
	{
		m_eTST = eTypeSortType;
		if (m_eTST == TYPE_SORT_TYPE.TST_SML_IN_FRONT)
		{
			SetType(ESortType.ST_Common, SORT_ORDER_TYPE.SML_IN_FRONT);
		}
		else
		{
			SetType(ESortType.ST_Common, SORT_ORDER_TYPE.BIG_IN_FRONT);
		}
	}

	/// <summary>
	/// Collapses Common() into two buckets: 4 gives 0 and every other value gives 1. A missing card
	/// also gives 0.
	/// </summary>
	public long GetValue(int guid)
	{
		Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(guid);
		if (card == null)
		{
			return 0L;
		}
		if (card.Common() == 4)
		{
			return 0L;
		}
		return 1L;
	}

	public ESortType GetSortType()
	{
		return m_eSortType;
	}

	public SORT_ORDER_TYPE GetOrderType()
	{
		return m_eOrder;
	}

	public void SetType(ESortType sortType, SORT_ORDER_TYPE orderType)
	{
		m_eSortType = sortType;
		m_eOrder = orderType;
	}

	/// <summary>
	/// Ranks Common value 4 below every other value and orders the rest numerically; returns true
	/// when the front ranks lower. For example, (4, 1) is true, (1, 4) is false and (2, 3) is true.
	/// </summary>
	private bool Compare(int nFrontCommon, int nBackCommon)
	{
		if (nFrontCommon == nBackCommon)
		{
			return false;
		}
		if (nFrontCommon == 4)
		{
			return true;
		}
		if (nBackCommon == 4)
		{
			return false;
		}
		return nFrontCommon < nBackCommon;
	}

	public bool Compare(int nFrontGuid, int nBackGuid, ref bool bCanSwap)
	{
		Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nFrontGuid);
		Card card2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nBackGuid);
		int nFrontCommon = card.Common();
		int nBackCommon = card2.Common();
		if (nFrontCommon == nBackCommon)
		{
			return false;
		}
		// BIG_IN_FRONT swaps when the front ranks lower, so cards with 4 end up last. SML_IN_FRONT
		// swaps whenever the front does not rank lower; ties have already returned false.
		if ((m_eTST == TYPE_SORT_TYPE.TST_BIG_IN_FRONT && Compare(nFrontCommon, nBackCommon)) || (m_eTST == TYPE_SORT_TYPE.TST_SML_IN_FRONT && !Compare(nFrontCommon, nBackCommon)))
		{
			bCanSwap = true;
		}
		else
		{
			bCanSwap = false;
		}
		return true;
	}
}
public class CardAbilityComparer : ICardComparer
{
	public enum ABILITY_SORT_TYPE
	{
		ZST_BIG_IN_FRONT,
		ZST_SML_IN_FRONT
	}

	private ECardAbility m_eAbility;

	private ABILITY_SORT_TYPE m_eAST;

	private int m_nCommonderId;

	private SORT_ORDER_TYPE m_eOrder;

	private ESortType m_eSortType;

	/// <summary>
	/// nId becomes m_nCommonderId, which is passed to CoopBonusPercent and GetCardAbility. A value
	/// of 0 leaves the field at its default of 0.
	/// </summary>
	public CardAbilityComparer(ECardAbility eAbility, ABILITY_SORT_TYPE eAST, int nId = 0)
	{
		m_eAbility = eAbility;
		m_eAST = eAST;
		if (nId != 0)
		{
			m_nCommonderId = nId;
		}
		if (m_eAST == ABILITY_SORT_TYPE.ZST_SML_IN_FRONT)
		{
			// Derives ESortType from the ability's enum value plus an offset of 3: an ability with
			// underlying value 1 maps to ESortType value 4.
			SetType((ESortType)(4 + m_eAbility - 1), SORT_ORDER_TYPE.SML_IN_FRONT);
		}
		else
		{
			SetType((ESortType)(4 + m_eAbility - 1), SORT_ORDER_TYPE.BIG_IN_FRONT);
		}
	}

	public long GetValue(int guid)
	{
		long result = 0L;
		// For the morale sort, the bonus times (1 + coop percent) is scaled by 100 before
		// truncation to long, so two decimal places survive: bonus 2 with coop 0.5 gives 300.
		// Other abilities come from GetCardAbility's integer output.
		if (m_eSortType == ESortType.ST_AbiMorale)
		{
			Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(guid);
			if (card != null)
			{
				result = (long)(card.BattleMoraleBonus() * (1f + Singleton<SYSCardSystem>.Instance().CoopBonusPercent(m_nCommonderId, guid)) * 100f);
			}
		}
		else
		{
			Singleton<SYSCardSystem>.Instance().GetCardAbility(guid, null, m_eAbility, out int kAbilityValue, null, m_nCommonderId);
			result = kAbilityValue;
		}
		return result;
	}

	public ESortType GetSortType()
	{
		return m_eSortType;
	}

	public SORT_ORDER_TYPE GetOrderType()
	{
		return m_eOrder;
	}

	public void SetType(ESortType sortType, SORT_ORDER_TYPE orderType)
	{
		m_eSortType = sortType;
		m_eOrder = orderType;
	}

	/// <summary>
	/// Reads each card's ability from the static cache first and computes it on a miss. Unlike the
	/// other comparers this always returns true, reporting a tie as bCanSwap false.
	/// </summary>
	public bool Compare(int nFrontGuid, int nBackGuid, ref bool bCanSwap)
	{
		float fAbility = 0f;
		float fAbility2 = 0f;
		if (!CardListGenerator.GetAbilityCache(nFrontGuid, ref fAbility))
		{
			if (m_eAbility == ECardAbility.CA_Morale)
			{
				Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nFrontGuid);
				if (card != null)
				{
					// Compare scales the bonus by (1 + coop percent), as GetValue does, so both
					// order cards alike. Only a found card is cached; a
					// missing card compares as 0 and is looked up again on the next comparison.
					fAbility = card.BattleMoraleBonus() * (1f + Singleton<SYSCardSystem>.Instance().CoopBonusPercent(m_nCommonderId, nFrontGuid));
					CardListGenerator.AddAbilityCache(nFrontGuid, fAbility);
				}
			}
			else
			{
				Singleton<SYSCardSystem>.Instance().GetCardAbility(nFrontGuid, null, m_eAbility, out int kAbilityValue, null, m_nCommonderId);
				fAbility = kAbilityValue;
			}
		}
		// The back card takes the same cache-then-compute path as the front card.
		if (!CardListGenerator.GetAbilityCache(nBackGuid, ref fAbility2))
		{
			if (m_eAbility == ECardAbility.CA_Morale)
			{
				Card card2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nBackGuid);
				if (card2 != null)
				{
					fAbility2 = card2.BattleMoraleBonus() * (1f + Singleton<SYSCardSystem>.Instance().CoopBonusPercent(m_nCommonderId, nBackGuid));
					CardListGenerator.AddAbilityCache(nBackGuid, fAbility2);
				}
			}
			else
			{
				Singleton<SYSCardSystem>.Instance().GetCardAbility(nBackGuid, null, m_eAbility, out int kAbilityValue2, null, m_nCommonderId);
				fAbility2 = kAbilityValue2;
				CardListGenerator.AddAbilityCache(nBackGuid, fAbility2);
			}
		}
		// ZST_BIG_IN_FRONT swaps when the front value is smaller: 5 in front of 8 sets bCanSwap
		// true. Equal values never swap.
		if ((fAbility > fAbility2 && m_eAST == ABILITY_SORT_TYPE.ZST_SML_IN_FRONT) || (fAbility < fAbility2 && m_eAST == ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT))
		{
			bCanSwap = true;
		}
		else
		{
			bCanSwap = false;
		}
		return true;
	}
}

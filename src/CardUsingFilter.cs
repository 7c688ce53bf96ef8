/*
 * Filters card guids by their usage state, which SYSCardSystem.CardUsingState returns with the
 * changeRole flag passed through. In UFT_KEEP mode, only cards whose state equals one of the added
 * states survive. In UTF_REMOVE mode, cards matching any added state are dropped. The states are
 * added with AddUsingState before RunFilter runs.
 */
using System.Collections.Generic;

public class CardUsingFilter : ICardFilter
{
    public enum USING_FILTER_TYPE
    {
        UFT_KEEP = 1,       // 保留
        UTF_REMOVE = 2,     // 移除
    }

    USING_FILTER_TYPE m_eFilterType;
    /// <summary>
    /// Fixed at construction and passed to every CardUsingState query.
    /// </summary>
    bool m_bChangeRole;

    List<ECardUsingState> m_eUsingState = new List<ECardUsingState>();

    public CardUsingFilter(USING_FILTER_TYPE eFilterType, bool changeRole = false)
    {
        m_eFilterType = eFilterType;
        m_bChangeRole = changeRole;

    }

    public void AddUsingState(ECardUsingState eUsingState)
    {
        m_eUsingState.Add(eUsingState);
    }

    public void RunFilter(ref List<int> kCardList)
    {
        kCardList.RemoveAll(Remove);
    }

    private bool Remove(int nGuid)
    {
        if (m_eFilterType == USING_FILTER_TYPE.UFT_KEEP)
        {
            foreach (ECardUsingState eUsingState in m_eUsingState)
            {
                // The state is queried again on each loop pass, once for every listed state until
                // one matches.
                if (Singleton<SYSCardSystem>.Instance().CardUsingState(nGuid, m_bChangeRole) == eUsingState)
                {
                    return false;
                }
            }
            // If no state matched, the card goes; with an empty state list, keep mode removes
            // every card.
            return true;
            
        }
        else if (m_eFilterType == USING_FILTER_TYPE.UTF_REMOVE)
        {
            foreach (ECardUsingState eUsingState in m_eUsingState)
            {
                if (Singleton<SYSCardSystem>.Instance().CardUsingState(nGuid, m_bChangeRole) == eUsingState)
                {
                    return true;
                }
            }
            // No match keeps the card, so with an empty state list, remove mode keeps every card.
            return false;
        }
        // Any other mode value leaves every card in place.
        return false;
    }
};

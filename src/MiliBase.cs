/*
 * Base class that stores a side and a global index fixed at construction and exposes them through
 * read-only getters.
 */
using UnityEngine;

public class MiliBase
{
    protected int m_nGlobalIndex;
    protected ESide m_eMySide;

    public MiliBase(ESide eMySide, int nIndex)
    {
        m_eMySide = eMySide;
        m_nGlobalIndex = nIndex;
    }

    public ESide GetSide()
    {
        return m_eMySide;
    }

    public int GetGlobalIndex()
    {
        return m_nGlobalIndex;
    }
}

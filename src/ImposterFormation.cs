using UnityEngine;

/// <summary>
/// 阵型: how many soldiers a nation-war troop shows and where each stands in its block. A troop
/// shows more soldiers the stronger it is (its combat power), up to the size of its block; the
/// block is a grid of ranks facing local +z with the commander (slot 0) at the front middle.
/// </summary>
public static class ImposterFormation
{
    private const int MIN_SOLDIERS = 6;
    /// <summary>
    /// Combat power worth one more soldier beyond the minimum.
    /// </summary>
    private const int ZHANLI_PER_SOLDIER = 2000;

    private static int Columns(CCMiliType eType)
    {
        switch (eType)
        {
            case CCMiliType.CC_DllMT_QiBing:
                return 4;
            case CCMiliType.CC_DllMT_GongBing:
                return 6;
            default:
                return 5;
        }
    }

    private static int Ranks(CCMiliType eType)
    {
        switch (eType)
        {
            case CCMiliType.CC_DllMT_QiBing:
                return 5;
            case CCMiliType.CC_DllMT_GongBing:
                return 4;
            default:
                return 6;
        }
    }

    private static float Spacing(CCMiliType eType)
    {
        return eType == CCMiliType.CC_DllMT_QiBing ? 2.4f : 1.6f;
    }

    /// <summary>
    /// The soldiers a troop of this kind and combat power shows; machines and the wall are one
    /// model each. The block has a fixed size for each kind wherever it stands (vArea, the place or
    /// area the callers have at hand, does not change it).
    /// </summary>
    public static int FormationCount(CCMiliType eType, Vector3 vArea, int nZhanli)
    {
        if (eType >= CCMiliType.MT_Shooter)
        {
            return 1;
        }
        int nMax = Columns(eType) * Ranks(eType);
        int nCount = MIN_SOLDIERS + Mathf.Max(nZhanli, 0) / ZHANLI_PER_SOLDIER;
        return Mathf.Clamp(nCount, MIN_SOLDIERS, nMax);
    }

    /// <summary>
    /// Every slot of the block in local space, slot 0 the commander's; each rank fills from the
    /// middle outward and the ranks run back from the commander's.
    /// </summary>
    public static Vector3[] FormationVec(CCMiliType eType, Vector3 vArea)
    {
        if (eType >= CCMiliType.MT_Shooter)
        {
            return new Vector3[] { Vector3.zero };
        }
        int nColumns = Columns(eType);
        int nRanks = Ranks(eType);
        float fSpacing = Spacing(eType);
        Vector3[] arrSlots = new Vector3[nColumns * nRanks];
        int nSlot = 0;
        for (int nRank = 0; nRank < nRanks; nRank++)
        {
            for (int k = 0; k < nColumns; k++)
            {
                int nOffset = (k + 1) / 2 * (k % 2 == 1 ? -1 : 1);
                arrSlots[nSlot++] = new Vector3(nOffset * fSpacing, 0f, -nRank * fSpacing);
            }
        }
        return arrSlots;
    }
}

using System.Collections.Generic;

/// <summary>
/// Orders magic weapons by quality, then enhancement level, then table id, then guid: the best
/// first, or the other way round with bAscending.
/// </summary>
public class MagicWeaponSort
{
    public void Sort(List<MagicWeapon> kWeaponList, bool bAscending = false)
    {
        if (kWeaponList == null)
        {
            return;
        }
        kWeaponList.Sort(delegate(MagicWeapon kA, MagicWeapon kB)
        {
            int nResult = Compare(kA, kB);
            return bAscending ? nResult : -nResult;
        });
    }

    private static int Compare(MagicWeapon kA, MagicWeapon kB)
    {
        int nResult = kA.GetQuality().CompareTo(kB.GetQuality());
        if (nResult != 0)
        {
            return nResult;
        }
        nResult = kA.GetEnhanceLev().CompareTo(kB.GetEnhanceLev());
        if (nResult != 0)
        {
            return nResult;
        }
        nResult = kA.CsvID.CompareTo(kB.CsvID);
        if (nResult != 0)
        {
            return nResult;
        }
        return kA.Guid.CompareTo(kB.Guid);
    }
}

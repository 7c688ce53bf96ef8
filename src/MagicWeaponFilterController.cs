using System.Collections.Generic;

/// <summary>
/// Runs magic weapon filters over a list in the order they were added. A filter added to keep
/// (bKeep true) removes every weapon it does not match; one added to remove (bKeep false) removes
/// every weapon it matches.
/// </summary>
public class MagicWeaponFilterController
{
    private List<IMagicWeaponFilter> m_kFilters = new List<IMagicWeaponFilter>();
    private List<bool> m_kKeeps = new List<bool>();

    public void AddFilter(IMagicWeaponFilter kFilter, bool bKeep = true)
    {
        if (kFilter == null)
        {
            return;
        }
        m_kFilters.Add(kFilter);
        m_kKeeps.Add(bKeep);
    }

    public void Run(List<MagicWeapon> kWeaponList)
    {
        if (kWeaponList == null)
        {
            return;
        }
        for (int i = 0; i < m_kFilters.Count; ++i)
        {
            IMagicWeaponFilter kFilter = m_kFilters[i];
            bool bKeep = m_kKeeps[i];
            kWeaponList.RemoveAll(delegate(MagicWeapon kWeapon)
            {
                if (kWeapon == null)
                {
                    return true;
                }
                return kFilter.Filter(kWeapon) != bKeep;
            });
        }
    }
}

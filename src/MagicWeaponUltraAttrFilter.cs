/// <summary>
/// Matches weapons with an ultra attribute of one of the listed kinds (empty slots,
/// MagicWeapon.MW_INVALID_ATTR_TYPE, match nothing).
/// </summary>
public class MagicWeaponUltraAttrFilter : IMagicWeaponFilter
{
    private int[] m_arrAttrs;

    public MagicWeaponUltraAttrFilter(int[] arrAttrs)
    {
        m_arrAttrs = arrAttrs;
    }

    public bool Filter(MagicWeapon weapon)
    {
        if (m_arrAttrs == null)
        {
            return false;
        }
        for (int i = 0; i < MagicWeapon.MW_ATTR_MAX; ++i)
        {
            int nAttr = weapon.GetUltraAttr(i);
            if (nAttr == MagicWeapon.MW_INVALID_ATTR_TYPE)
            {
                continue;
            }
            for (int j = 0; j < m_arrAttrs.Length; ++j)
            {
                if (m_arrAttrs[j] == nAttr)
                {
                    return true;
                }
            }
        }
        return false;
    }
}

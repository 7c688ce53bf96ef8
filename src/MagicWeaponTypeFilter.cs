/// <summary>
/// Matches weapons of the listed kinds (e_MWeaponType); a weapon for every kind (eType_All)
/// matches any list.
/// </summary>
public class MagicWeaponTypeFilter : IMagicWeaponFilter
{
    private int[] m_arrTypes;

    public MagicWeaponTypeFilter(int[] arrTypes)
    {
        m_arrTypes = arrTypes;
    }

    public bool Filter(MagicWeapon weapon)
    {
        int nType = weapon.GetWeaponType();
        if (nType == (int)e_MWeaponType.eType_All)
        {
            return true;
        }
        if (m_arrTypes == null)
        {
            return false;
        }
        for (int i = 0; i < m_arrTypes.Length; ++i)
        {
            if (m_arrTypes[i] == nType)
            {
                return true;
            }
        }
        return false;
    }
}

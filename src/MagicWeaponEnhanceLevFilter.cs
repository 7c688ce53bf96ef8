/// <summary>
/// Matches weapons enhanced to at least the given level.
/// </summary>
public class MagicWeaponEnhanceLevFilter : IMagicWeaponFilter
{
    private int m_nLev;

    public MagicWeaponEnhanceLevFilter(int nLev)
    {
        m_nLev = nLev;
    }

    public bool Filter(MagicWeapon weapon)
    {
        return weapon.GetEnhanceLev() >= m_nLev;
    }
}

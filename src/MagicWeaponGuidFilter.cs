/// <summary>
/// Matches the weapon with the given guid.
/// </summary>
public class MagicWeaponGuidFilter : IMagicWeaponFilter
{
    private int m_nGuid;

    public MagicWeaponGuidFilter(int nGuid)
    {
        m_nGuid = nGuid;
    }

    public bool Filter(MagicWeapon weapon)
    {
        return weapon.Guid == m_nGuid;
    }
}

/// <summary>
/// Matches weapons of the listed qualities.
/// </summary>
public class MagicWeaponQualityFilter : IMagicWeaponFilter
{
    /// <summary>
    /// Stored as passed; with a null list no weapon matches, so a remove filter removes none and a
    /// keep filter removes all.
    /// </summary>
    private int[] m_arrQualities;

    public MagicWeaponQualityFilter(int[] arrQualities)
    {
        m_arrQualities = arrQualities;
    }

    public bool Filter(MagicWeapon weapon)
    {
        if (m_arrQualities == null)
        {
            return false;
        }
        // A weapon with no table row reports quality 0, so it matches only when 0 is listed.
        int nQuality = weapon.GetQuality();
        for (int i = 0; i < m_arrQualities.Length; ++i)
        {
            if (m_arrQualities[i] == nQuality)
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// Matches locked weapons.
/// </summary>
public class MagicWeaponLockFilter : IMagicWeaponFilter
{
    public bool Filter(MagicWeapon weapon)
    {
        return weapon.GetLockState();
    }
}

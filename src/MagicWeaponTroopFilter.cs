/*
 * Decides whether a weapon is equipped by scanning the player's troop data from PlayerData for a
 * troop whose magicweaponguid equals the weapon's guid.
 */
using sanguoprotocol;

/// <summary>
/// Matches weapons equipped in one of the player's troops.
/// </summary>
public class MagicWeaponTroopFilter : IMagicWeaponFilter
{
    public bool Filter(MagicWeapon weapon)
    {
        // A guid of 0 never matches, even against troops that hold 0.
        if (weapon.Guid == 0)
        {
            return false;
        }
        SCDataTroops kTroops = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
        if (kTroops == null || kTroops.troops == null)
        {
            return false;
        }
        for (int i = 0; i < kTroops.troops.Count; ++i)
        {
            if (kTroops.troops[i].magicweaponguid == weapon.Guid)
            {
                return true;
            }
        }
        return false;
    }
}

using UnityEngine;

/// <summary>
/// Game-wide constants and small checks shared by the battle, troop and UI code.
/// </summary>
public class SanguoDef
{
    /// <summary>
    /// A troop slot with no commander card holds guid 0.
    /// </summary>
    public const int INVALID_CARD_GUID = 0;

    /// <summary>
    /// Distance a soldier keeps from the unit it attacks, and from a tower it attacks.
    /// </summary>
    public static float ms_fMinAttackDist = 1.5f;
    public static float ms_fMinAttackTowerDist = 3.0f;

    public static bool HasBit(int nValue, ESkillTypeBit eBit)
    {
        return (nValue & (int)eBit) != 0;
    }

    /// <summary>
    /// Touch input drives the camera and drags on a device; in the editor the mouse does.
    /// </summary>
    public static bool canTouch()
    {
        return !Application.isEditor;
    }
}

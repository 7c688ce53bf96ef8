/// <summary>
/// Soldier kinds as the small card shows them, in the order of EMiliType.
/// </summary>
public enum EMilitaryType
{
    E_MP_Bxz = 0,
    E_MP_Gjsm = 1,
    E_MP_Mq = 2,
}

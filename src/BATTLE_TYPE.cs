/// <summary>
/// Battle kinds the formation screen is opened for, numbered as EBattleType.
/// </summary>
public enum BATTLE_TYPE
{
    BT_NORMAL = (int)EBattleType.EBT_PVE,
}

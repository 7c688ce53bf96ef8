/// <summary>
/// Difficulty chosen for a gold card activity battle.
/// </summary>
public enum EActivityGoldCardBattleMode
{
    EAGBM_Normal = 0,
    EAGBM_Hard = 1,
}

/// <summary>
/// Sides as a warrior's health bar tells them apart: the player's (red) and the enemy's (blue);
/// Warrior.GetSide gives the same numbers.
/// </summary>
public partial class WarriorData
{
    public enum SIDE
    {
        FRIEND = (int)ESide.SIDE_Red,
        ENEMY = (int)ESide.SIDE_Blue,
    }
}

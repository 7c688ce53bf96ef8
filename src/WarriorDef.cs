/// <summary>
/// Warrior ids below ms_nMaxCardID are player cards (CSVCard); ids from it up are level warriors
/// (CSVLevelWarriors).
/// </summary>
public class WarriorDef
{
    public const int ms_nMaxCardID = 10000;
}

/// <summary>
/// Sizes of the soldier tech tree: three soldier kinds (spear, bow, horse), four techs per soldier
/// level, each tech up to level 4, soldier levels up to 5.
/// </summary>
public class SoldierTechDef
{
    public const int SOLDIER_COUNT = 3;
    public const int TECH_COUNT = 4;
    public const int MAX_TECH_LEVEL = 4;
    public const int MAX_SOLDIER_LEVEL = 5;
}

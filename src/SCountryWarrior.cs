/// <summary>
/// A warrior of the nation-war battle as its health bars see it: the side it stands on, numbered as
/// the battle sides (attacker red 0, defender blue 1).
/// </summary>
public class SCountryWarrior
{
    public enum ECountryWarriorSide
    {
        ESIDE_RED = 0,
        ESIDE_BLUE = 1,
    }
}

/// <summary>
/// Fragment (card piece) display helpers: the colour of each card quality, by the quality number
/// of the card table (EWarriorQuality).
/// </summary>
public class UIFragment
{
    public enum ITEM_COLOR
    {
        WHITE = (int)EWarriorQuality.E_Quality_White,
        BLACK = (int)EWarriorQuality.E_Quality_Black,
        SILVERY = (int)EWarriorQuality.E_Quality_Silvery,
        GOLDEN = (int)EWarriorQuality.E_Quality_Golden,
        ORANGE = (int)EWarriorQuality.E_Quality_Orange,
    }
}

/// <summary>
/// Card qualities as the small card draws their outline (CSVCard nQuality).
/// </summary>
public enum EWarriorQuality
{
    E_Quality_White = 1,
    E_Quality_Black = 2,
    E_Quality_Silvery = 3,
    E_Quality_Golden = 4,
    E_Quality_Orange = 5,
}

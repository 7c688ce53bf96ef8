/// <summary>
/// Kinds of activities as the battle and resource screens name them (the activity table's nType,
/// numbered as EActivityType).
/// </summary>
public enum ActivityType
{
    RICHCARD = (int)EActivityType.EAT_RichCard,
    CARD_GOLD = (int)EActivityType.EAT_AdGoldCard,
    Draw = (int)EActivityType.EAT_LotteryCard,
    EquipmentStrengthen = (int)EActivityType.EAT_EquipmentActive,
    ACT_RES_PRODUCE = (int)EActivityType.EAT_ResProduce,
}

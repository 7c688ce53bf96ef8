/// <summary>
/// Features the defeat guide leads to, by their system limit index (CSVSystemLimit).
/// </summary>
public enum ETargetType
{
    ETT_WARRIOR = (int)ELimitIndex.LI_Troop,
    ETT_TECHPOWER = (int)ELimitIndex.LI_Tech,
    ETT_CARDSOUL = (int)ELimitIndex.LI_Manor,
    ETT_OFFERCARD = (int)ELimitIndex.LI_CardLottery,
}

/// <summary>
/// Features by their system limit index (CSVSystemLimit): the card shop.
/// </summary>
public enum OpenFuncDesignType
{
    Shop = (int)ELimitIndex.LI_CardLottery,
}

/// <summary>
/// One reward or resource as the tables write it ("type|count|param1 param2", see
/// SYSInfoSystem.FillResData): its kind (ERewardType), how many, and its kind's parameters (the
/// card or item id, ...).
/// </summary>
public class ResData
{
    public int nType = 0;
    public int nCount = 0;
    public int nParam1 = 0;
    public int nParam2 = 0;
}

using System.Collections.Generic;

/// <summary>
/// One step of an activity as its panel lists it: the activity kind, the text, the rewards of the
/// step and whether they can be taken.
/// </summary>
public class ActivityData
{
    public EActivityType eActivityType;
    public string strDesc = string.Empty;
    public List<ResData> kListData = new List<ResData>();
    public EActivityrRewardState eState = EActivityrRewardState.EABT_Disable;
}

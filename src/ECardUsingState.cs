/// <summary>
/// CUS_Commander to CUS_Shinv are 1 to 5 and no member is 6. CUS_Plan1 to CUS_Plan3 are 7 to 9, and
/// CUS_TeamPlan1 shares 7.
/// </summary>
public enum ECardUsingState
{
	CUS_Commander = 1,
	CUS_Xianfeng,
	CUS_Junshi,
	CUS_Fujiang,
	CUS_Shinv,
	CUS_Plan1 = 7,
	CUS_Plan2,
	CUS_Plan3,
	CUS_ShowCard,
	CUS_Free,
	CUS_TeamPlan1 = CUS_Plan1
}

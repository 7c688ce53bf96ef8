/// <summary>
/// Card shop kinds run from EST_None 0 to EST_GodValue 3.
/// </summary>
public enum ECardShopType
{
	EST_None,
	EST_Card,
	EST_Weapon,
	EST_GodValue
}

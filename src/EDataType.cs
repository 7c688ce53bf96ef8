/// <summary>
/// Data kinds are EDT_None 0, EDT_Res 1, EDT_Card 2 and EDT_Weapon 3.
/// </summary>
public enum EDataType
{
	EDT_None,
	EDT_Res,
	EDT_Card,
	EDT_Weapon
}

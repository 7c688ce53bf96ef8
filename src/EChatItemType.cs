/// <summary>
/// Chat item kinds are ECIT_None 0, ECIT_Card 1 and ECIT_Weapon 2.
/// </summary>
public enum EChatItemType
{
	ECIT_None,
	ECIT_Card,
	ECIT_Weapon
}

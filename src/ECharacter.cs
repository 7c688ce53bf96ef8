/// <summary>
/// CHAR_0 to CHAR_5 each equal their digit, and CHAR_Count is 6.
/// </summary>
public enum ECharacter
{
	CHAR_0,
	CHAR_1,
	CHAR_2,
	CHAR_3,
	CHAR_4,
	CHAR_5,
	CHAR_Count
}

/// <summary>
/// Internal adventure kinds are numbered 1 to 4, so the default 0 names no member.
/// </summary>
internal enum EAdventureType
{
	EAT_Dia = 1,
	EAT_Mail,
	EAT_Pic,
	EAT_Ans
}

/// <summary>
/// GUILD_NOT_APPLIED shares 0 with GUILD_APPLY, and GUILD_APPLIED shares 1 with GUILD_APPLY_CANCEL.
/// </summary>
internal enum EApplyMethodType
{
	GUILD_APPLY,
	GUILD_APPLY_CANCEL,
	GUILD_NOT_APPLIED = 0,
	GUILD_APPLIED = 1
}

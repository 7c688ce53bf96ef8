/*
 * Reuses the generic DoSomething hooks 1 to 3 for forum, player center and logout, routing both
 * the availability query and the action, and adds role creation.
 */
using UnityEngine;

public class CnAndroidSdkInterface<T> : AndroidSdkInterfaceBase<T> where T : class, new()
{
	public override bool HasDoSomething1()
	{
		return HasForum();
	}

	public override void DoSomething1()
	{
		ShowForum();
	}

	public override bool HasDoSomething2()
	{
		return HasPlayerCenterView();
	}

	public override void DoSomething2()
	{
		ShowPlayerCenterView();
	}

	public override bool HasDoSomething3()
	{
		return HasLogout();
	}

	public override void DoSomething3()
	{
		Logout();
	}

	/// <summary>
	/// Role details are forwarded to Java as strings, without a login check.
	/// </summary>
	public override void CreateRole(string serverId, string serverName, string playerId, string playerName,
										 string playerLevel)
	{
		_CallSdkApi("SdkCreateRole", serverId, serverName, playerId, playerName, playerLevel);
	}
}

/*
 * Forwards game-side SDK requests to same-named Java methods on Unity's current Android activity.
 * Each override names a Java method and passes its arguments through one of the _CallSdkApi
 * helpers, which look up the activity on every call. Guards on Data.IsSdkInited and
 * Data.IsSdkLogined stop init and login-dependent calls from reaching Java at the wrong time.
 * Methods that open native UI set InSdkView to true before the call. OrderGoods rewrites the order
 * string per channel before passing payment details. The HasDoSomethingN and HasKlKakao queries
 * all return false here while their actions still forward, so a subclass enables a feature by
 * overriding its query.
 */
using UnityEngine;

public class AndroidSdkInterfaceBase<T> : SdkInterfaceBase<T> where T : class, new()
{
	protected override int GetChannelType()
	{
		// The channel and SDK types come back from Java as plain ints.
		return _CallSdkApiReturnInt("SdkGetChannelType");
	}

	protected override int GetSdkType()
	{
		return _CallSdkApiReturnInt("SdkGetSdkType");
	}

	public override bool SdkHasExit()
	{
		return _CallSdkApiReturnBool("SdkHasExit");
	}

	public override bool HasLogout()
	{
		return _CallSdkApiReturnBool("HasLogout");
	}

	public override bool ShouldUseDefaultUpgradingDialog()
	{
		return _CallSdkApiReturnBool("ShouldUseDefaultUpgradingDialog");
	}

	/// <summary>
	/// Returns false without calling Java once IsSdkInited is set; true only means SdkInit was
	/// invoked, and IsSdkInited is not changed here.
	/// </summary>
	public override bool InitSdk()
	{
		if (Data.IsSdkInited)
		{
			return false;
		}

		_CallSdkApi("SdkInit");
		return true;
	}

	/// <summary>
	/// Silently does nothing before login.
	/// </summary>
	public override void EnterGame(int serverId, string playerId, string playerName)
	{
		if (!Data.IsSdkLogined)
		{
			return;
		}

		// Game server ids are translated to SDK server ids through the CSVSdkServerList table,
		// falling back to the game id when no row exists, so server 12 with no row is sent as
		// "12". Java receives the id as a string.
		CSVSdkServerList.Item item = CSVSdkServerList.Instance().GetItem(serverId);
		int sdkServerId = (item == null) ? serverId : item.sdkServerID;

		_CallSdkApi("SdkEnterGame", sdkServerId.ToString(), playerId, playerName);
	}

	/// <summary>
	/// Unlike the other view methods there is no IsSdkLogined guard here.
	/// </summary>
	public override bool ShowLoginView()
	{
		InSdkView = true;
		_CallSdkApi("SdkLogin");
		return true;
	}

	public override bool HasPlayerCenterView()
	{
		return _CallSdkApiReturnBool("SdkHasPlayerCenter");
	}

	public override bool HasLogoutInPlayerCenterView()
	{
		return _CallSdkApiReturnBool("SdkHasLogoutInPlayerCenter");
	}

	public override bool ShowPlayerCenterView()
	{
		// Returns false before login without touching InSdkView.
		if (!Data.IsSdkLogined)
		{
			return false;
		}

		InSdkView = true;
		_CallSdkApi("SdkShowPlayerCenter");
		return true;
	}

	/// <summary>
	/// Returns false before login, leaving InSdkView unchanged; otherwise returns true once a Java
	/// call is made, whatever the purchase outcome.
	/// </summary>
	public override bool OrderGoods(string orderNumber, double priceInPlatformCurrency, string goodsId,
										 int goodsIndex, string goodsName, string playerId)
	{
		if (!Data.IsSdkLogined)
		{
			return false;
		}

		InSdkView = true;

		// The channel is read from the SdkInterface singleton's Data, not from this instance's
		// Data.
		switch (Singleton<SdkInterface>.Instance().Data.ChannelType)
		{
			case SdkSource.SelteNor_Korea_GooglePlay:
			case SdkSource.SelteNor_Korea_TSTORE:
			case SdkSource.SelteNor_Korea_KT:
			case SdkSource.SelteNor_Korea_Naver:

			case SdkSource.SelteNor_Japan_GooglePlay:
			case SdkSource.SelteNor_Japan_Amazon:
			case SdkSource.SelteNor_Japan_NoGooglePlus:

			case SdkSource.SelteNor_Dsm_GooglePlay:
			case SdkSource.SelteNor_DsmNew_GooglePlay:
			case SdkSource.SelteNor_Dsm3_GooglePlay:

			case SdkSource.SelteNor_Korea:
			case SdkSource.SelteNor_Thailand:
			case SdkSource.SelteNor_Vietnam:
			case SdkSource.SelteNor_LINE_GooglePlay:

			case SdkSource.SelteNor_Thailand_GooglePlay:
			case SdkSource.SelteNor_Thailand_ThirdParty:

			case SdkSource.SelteNor_English_GooglePlay:
			case SdkSource.SelteNor_English_ThirdParty:
			
			case SdkSource.SelteNor_Vietnam_GooglePlay:
			case SdkSource.SelteNor_Vietnam_GPCBT:
			{
				// Appends "|" and the numeric channel value, so order "A100" on a channel whose
				// enum value is 42 becomes "A100|42".
				string baseOrderString = orderNumber + "|" + (int)Singleton<SdkInterface>.Instance().Data.ChannelType;
				_CallSdkApi("SdkOrderGoods", baseOrderString, priceInPlatformCurrency, goodsId,
							goodsIndex, goodsName, playerId);
			}
				break;

			case SdkSource.SelteNor_HMT_Gash:
			{
				// Gash orders get a "_gash" suffix and no channel number: "A100" becomes
				// "A100_gash".
				string baseOrderString = orderNumber + "_gash";
				_CallSdkApi("SdkOrderGoods", baseOrderString, priceInPlatformCurrency, goodsId,
							goodsIndex, goodsName, playerId);
			}
				break;
			// Kakao channels prefix the SDK server id and a store tag, e.g. server 7 gives
			// "7_google#seltenor#A100|42". Only the store tag differs between the five cases.
			case SdkSource.SelteNor_Kakao_GooglePlay:
			{
				// The server id comes from SYSServerSystem's real server id, not from a parameter,
				// and is mapped through the same table as EnterGame.
				int realServerId = SYSServerSystem.Instance().GetRealServerID();
				CSVSdkServerList.Item item = CSVSdkServerList.Instance().GetItem(realServerId);
				int sdkServerId = (item == null) ? realServerId : item.sdkServerID;
				string cartString = sdkServerId + "_google#seltenor#"
											 + orderNumber + "|" + (int)Singleton<SdkInterface>.Instance().Data.ChannelType;

				_CallSdkApi("SdkOrderGoods", cartString, priceInPlatformCurrency, goodsId,
							goodsIndex, goodsName, playerId);
			}
				break;

			case SdkSource.SelteNor_Kakao_TSTORE:
			{
				int realServerId = SYSServerSystem.Instance().GetRealServerID();
				CSVSdkServerList.Item item = CSVSdkServerList.Instance().GetItem(realServerId);
				int sdkServerId = (item == null) ? realServerId : item.sdkServerID;
				string cartString = sdkServerId + "_tstore#seltenor#"
											 + orderNumber + "|" + (int)Singleton<SdkInterface>.Instance().Data.ChannelType;
				_CallSdkApi("SdkOrderGoods", cartString, priceInPlatformCurrency, goodsId,
							goodsIndex, goodsName, playerId);
			}
				break;

			case SdkSource.SelteNor_Kakao_KT:
			{
				int realServerId = SYSServerSystem.Instance().GetRealServerID();
				CSVSdkServerList.Item item = CSVSdkServerList.Instance().GetItem(realServerId);
				int sdkServerId = (item == null) ? realServerId : item.sdkServerID;
				string cartString = sdkServerId + "_olleh#seltenor#"
											 + orderNumber + "|" + (int)Singleton<SdkInterface>.Instance().Data.ChannelType;
				_CallSdkApi("SdkOrderGoods", cartString, priceInPlatformCurrency, goodsId,
							goodsIndex, goodsName, playerId);
			}
				break;

			case SdkSource.SelteNor_Kakao_Naver:
			{
				int realServerId = SYSServerSystem.Instance().GetRealServerID();
				CSVSdkServerList.Item item = CSVSdkServerList.Instance().GetItem(realServerId);
				int sdkServerId = (item == null) ? realServerId : item.sdkServerID;
				string cartString = sdkServerId + "_nstore#seltenor#"
											 + orderNumber + "|" + (int)Singleton<SdkInterface>.Instance().Data.ChannelType;
				_CallSdkApi("SdkOrderGoods", cartString, priceInPlatformCurrency, goodsId,
							goodsIndex, goodsName, playerId);
			}
				break;

			case SdkSource.SelteNor_Kakao_Kakao:
			{
				int realServerId = SYSServerSystem.Instance().GetRealServerID();
				CSVSdkServerList.Item item = CSVSdkServerList.Instance().GetItem(realServerId);
				int sdkServerId = (item == null) ? realServerId : item.sdkServerID;
				string cartString = sdkServerId + "_gshop#seltenor#"
											 + orderNumber + "|" + (int)Singleton<SdkInterface>.Instance().Data.ChannelType;
				_CallSdkApi("SdkOrderGoods", cartString, priceInPlatformCurrency, goodsId,
							goodsIndex, goodsName, playerId);
			}
				break;

			default:
			{
				// All other channels pass the order number unchanged.
				_CallSdkApi("SdkOrderGoods", orderNumber, priceInPlatformCurrency, goodsId,
							goodsIndex, goodsName, playerId);
			}
				break;
		}
		
		return true;
	}

	public override void RequestRemainingBalance()
	{
		if (!Data.IsSdkLogined)
		{
			return;
		}

		// The int returned by Java is discarded here.
		_CallSdkApiReturnInt("SdkRequestRemainingBalance");
	}

	public override bool HasForum()
	{
		return _CallSdkApiReturnBool("SdkHasForum");
	}

	public override void ShowForum()
	{
		InSdkView = true;
		_CallSdkApi("SdkShowForum");
	}

	/// <summary>
	/// The visibility flag is passed to Java as a boolean argument.
	/// </summary>
	public override void ShowOrHideFloatingIcon(bool visible)
	{
		_CallSdkApi("SdkShowOrHideFloatingIcon", visible);
	}

	public override void PostResumeGame()
	{
		_CallSdkApi("SdkResumeGame");
	}

	/// <summary>
	/// Returns false before login; IsSdkLogined itself is not cleared here.
	/// </summary>
	public override bool Logout()
	{
		if (!Data.IsSdkLogined)
		{
			return false;
		}

		_CallSdkApi("SdkLogout");
		return true;
	}

	public override void PreExit()
	{
		_CallSdkApi("SdkExit");
	}

	/// <summary>
	/// Reports the hook as unavailable even though DoSomething1 below still forwards to Java; the
	/// same holds for hooks 2 to 5.
	/// </summary>
	public override bool HasDoSomething1()
	{
		return false;
	}

	public override void DoSomething1()
	{
		_CallSdkApi("SdkDoSomething1");
	}

	public override bool HasDoSomething2()
	{
		return false;
	}

	public override void DoSomething2()
	{
		_CallSdkApi("SdkDoSomething2");
	}

	public override bool HasDoSomething3()
	{
		return false;
	}

	public override void DoSomething3()
	{
		_CallSdkApi("SdkDoSomething3");
	}

	public override bool HasDoSomething4()
	{
		return false;
	}

	public override void DoSomething4()
	{
		_CallSdkApi("SdkDoSomething4");
	}

	public override bool HasDoSomething5()
	{
		return false;
	}

	public override void DoSomething5()
	{
		_CallSdkApi("SdkDoSomething5");
	}

	/// <summary>
	/// DoSomething6 has no matching availability query in this class.
	/// </summary>
	public override void DoSomething6()
	{
		_CallSdkApi("SdkDoSomething6");
	}

	/// <summary>
	/// Each Kakao feature query returns false here, while the paired action forwards its arguments
	/// to a Java method of the same name.
	/// </summary>
	public override bool HasKlKakaoCheckUserState()
	{
		return false;
	}

	public override void KlKakaoCheckUserState()
	{
		_CallSdkApi("KlKakaoCheckUserState");
	}

	public override bool HasKlKakaoUnRegister()
	{
		return false;
	}

	public override void KlKakaoUnRegister()
	{
		_CallSdkApi("KlKakaoUnRegister");
	}

	public override bool HasKlKakaoRecoveryUserInfo()
	{
		return false;
	}

	public override void KlKakaoRecoveryUserInfo()
	{
		_CallSdkApi("KlKakaoRecoveryUserInfo");
	}

	public override bool HasKlKakaoGetFriends()
	{
		return false;
	}

	public override void KlKakaoGetFriends()
	{
		_CallSdkApi("KlKakaoGetFriends");
	}

	public override bool HasKlKakaoDoGiftRequestAction(string friendId, int actionTypeCode)
	{
		return false;
	}

	public override void KlKakaoDoGiftRequestAction(string friendId, int actionTypeCode)
	{
		_CallSdkApi("KlKakaoDoGiftRequestAction", friendId, actionTypeCode);
	}

	public override bool HasKlKakaoDoGiftResponseAction(string itemId, string playerId)
	{
		return false;
	}

	public override void KlKakaoDoGiftResponseAction(string itemId, string playerId)
	{
		_CallSdkApi("KlKakaoDoGiftResponseAction", itemId, playerId);
	}

	public override bool HasKlKakaoGetGiftActions()
	{
		return false;
	}

	public override void KlKakaoGetGiftActions()
	{
		_CallSdkApi("KlKakaoGetGiftActions");
	}

	public override bool HasKlKakaoInviteFriend(string friendId)
	{
		return false;
	}

	public override void KlKakaoInviteFriend(string friendId)
	{
		_CallSdkApi("KlKakaoInviteFriend", friendId);
	}

	public override bool HasKlKakaoGetUserInfo()
	{
		return false;
	}

	public override void KlKakaoGetUserInfo()
	{
		_CallSdkApi("KlKakaoGetUserInfo");
	}

	public override bool HasKlKakaoUpdateUserInfo(bool canBeSend, bool canBeAsk)
	{
		return false;
	}

	public override void KlKakaoUpdateUserInfo(bool canBeSend, bool canBeAsk)
	{
		_CallSdkApi("KlKakaoUpdateUserInfo", canBeSend, canBeAsk);
	}

	public override bool HasKlKakaoTryGame()
	{
		return false;
	}

	public override void KlKakaoTryGame()
	{
		_CallSdkApi("KlKakaoTryGame");
	}

	public override bool HasKlKakaoSendMessage(string friendId, string message, string tempId, byte[] picture,
													string boostKey, string boostValue)
	{
		return false;
	}

	public override void KlKakaoSendMessage(string friendId, string message, string tempId, byte[] picture,
												 string boostKey, string boostValue)
	{
		// A null picture is replaced with an empty byte array, so the Java method always receives
		// a byte array argument and never null.
		if (picture != null)
		{
			_CallSdkApi("KlKakaoSendMessage", friendId, message, tempId, picture, boostKey, boostValue);
		}
		else
		{
			_CallSdkApi("KlKakaoSendMessage", friendId, message, tempId, new byte[0], boostKey, boostValue);
		}
	}

	/// <summary>
	/// Logs the method name, then invokes it on the activity with the args array; Unity resolves
	/// the Java method by name and argument types, so a missing method or mismatched signature
	/// fails at call time.
	/// </summary>
	protected void _CallSdkApi(string apiName, params object[] args)
	{
		Debug.Log("Calling Android method: " + apiName);
		AndroidJavaObject sdk = _GetCurrentAndroidJavaObject();
		sdk.Call(apiName, args);
	}

	/// <summary>
	/// Call&lt;bool&gt; expects the Java method to return a boolean; the int, string and int-array
	/// variants below follow the same pattern with their own return types.
	/// </summary>
	protected bool _CallSdkApiReturnBool(string apiName, params object[] args)
	{
		Debug.Log("Calling Android method: " + apiName);
		AndroidJavaObject sdk = _GetCurrentAndroidJavaObject();
		bool result = sdk.Call<bool>(apiName, args);
		return result;
	}

	protected int _CallSdkApiReturnInt(string apiName, params object[] args)
	{
		Debug.Log("Calling Android method: " + apiName);
		AndroidJavaObject sdk = _GetCurrentAndroidJavaObject();
		int result = sdk.Call<int>(apiName, args);
		return result;
	}

	protected string _CallSdkApiReturnString(string apiName, params object[] args)
	{
		Debug.Log("Calling Android method: " + apiName);
		AndroidJavaObject sdk = _GetCurrentAndroidJavaObject();
		string result = sdk.Call<string>(apiName, args);
		return result;
	}

	protected int[] _CallSdkApiReturnIntArray(string apiName, params object[] args)
	{
		Debug.Log("Calling Android method: " + apiName);
		AndroidJavaObject sdk = _GetCurrentAndroidJavaObject();
		int[] intArray = sdk.Call<int[]>(apiName, args);
		return intArray;
	}

	/// <summary>
	/// Every helper routes through here, so all SDK methods must exist on the activity object; the
	/// UnityPlayer class wrapper is created anew on each call.
	/// </summary>
	protected AndroidJavaObject _GetCurrentAndroidJavaObject()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		return jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
}

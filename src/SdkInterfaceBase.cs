/*
 * A generic singleton base for platform SDK adapters. Most members are virtual defaults: Has*
 * predicates report a feature as missing, actions do nothing, and query methods return neutral
 * values. A channel subclass therefore overrides only what its SDK supports. Shared state lives in
 * Data, which subclasses assign; Version, InitSdk and IsLogined read it, so Data must be set
 * before any of them is used. The concrete defaults here (returning to the start scene after
 * logout, opening the install URL, the recorder toolbar) call game singletons directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// The constraint matches Singleton&lt;T&gt;, which needs a class with a parameterless constructor
/// to create the instance.
/// </summary>
public class SdkInterfaceBase<T> : Singleton<T> where T : class,new()
{
    /// <summary>
    /// Reads through Data, so reading it before a subclass assigns Data throws a
    /// NullReferenceException.
    /// </summary>
    public string Version { get { return Data.Version; } }

    public SdkDataBase Data { get; protected set; }

    public bool InSdkView { get; set; }

    /// <summary>
    /// -1 stands for "not specified" in the base; subclasses return their real channel and SDK
    /// codes.
    /// </summary>
    protected virtual int GetChannelType()
    {
        return -1;
    }

    protected virtual int GetSdkType()
    {
        return -1;
    }

    public virtual bool HasLogout()
    {
        return true;
    }

    public virtual bool HasVideoRecorder()
    {
        return false;
    }

    /// <summary>
    /// The base init cannot fail: it clears the SDK-view flag, marks Data as initialised and always
    /// returns true.
    /// </summary>
    public virtual bool InitSdk()
    {
        InSdkView = false;

        Data.IsSdkInited = true;
        return true;
    }

    public virtual bool HasLogin()
    {
        return true;
    }

    /// <summary>
    /// Nothing in this class sets IsSdkLogined, so it stays false until a subclass or other code
    /// marks the login.
    /// </summary>
    public virtual bool IsLogined()
    {
        return Data.IsSdkLogined;
    }

    public virtual bool ShowLoginView()
    {
        return false;
    }

    public virtual bool HasPlayerCenterView()
    {
        return true;
    }

    public virtual bool HasLogoutInPlayerCenterView()
    {
        return false;
    }

    public virtual bool ShowPlayerCenterView()
    {
        return false;
    }

    public virtual void EnterGame(int serverId, string playerId, string playerName)
    {
    }

    public virtual void CreateRole(string serverId, string serverName, string playerId, string playerName, string playerLevel)
    {
        
    }

    /// <summary>
    /// The base places no order and returns false, which means no purchase was started.
    /// </summary>
    public virtual bool OrderGoods(string orderNumber, double priceInPlatformCurrency, string goodsId, int goodsIndex, string goodsName, string playerId)
    {
        return false;
    }

    public virtual void PostOrder(string orderNumber)
    {
    }

    public virtual void RequestRemainingBalance()
    {
    }

    public virtual bool HasForum()
    {
        return false;
    }

    public virtual void ShowForum()
    {
    }

    public virtual void ShowOrHideFloatingIcon(bool visible)
    {
    }

    public virtual void PostResumeGame()
    {
    }

    public virtual bool Logout()
    {
        return false;
    }

    /// <summary>
    /// Does nothing on the start scene. Elsewhere it closes the loading UI, stops scene music,
    /// disconnects and then loads the start scene. Disconnecting before the load means the start
    /// scene opens without a live server connection.
    /// </summary>
    public virtual void PostLogout()
    {
        if (Game.Instance().GetCurScene() != ELevel.LVL_Start)
        {
            MessageHelper.Broadcast(MessageName.MN_DestroyLoading);
            AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_SCENE_BGM);
            Game.Instance().Disconnect();
            Game.Instance().LoadScene(ELevel.LVL_Start, true, true, 0);
        }
    }

    public virtual bool SdkHasExit()
    {
        return false;
    }

    public virtual void PreExit()
    {

    }

    /// <summary>
    /// The opt-out check only logs an error and then carries on anyway. The download URL is read
    /// through the SdkInterface singleton rather than this object's Data. The application quits
    /// whether or not a URL was found.
    /// </summary>
    public virtual void InstallNewGame()
    {
        if (!ShouldUseDefaultUpgradingDialog())
        {
            Debug.LogError("The Channel should not call InstallNewGame function, but it called");
        }

        if (!string.IsNullOrEmpty(Singleton<SdkInterface>.Instance().Data.InstallationDownloadUrl))
        {
            Application.OpenURL(Singleton<SdkInterface>.Instance().Data.InstallationDownloadUrl);

            Debug.Log(Singleton<SdkInterface>.Instance().Data.InstallationDownloadUrl);
        }
        else
        {
            Debug.LogError("use our own mechnism of upgrading, however, the downloadUrl is null or empty");
        }

        Application.Quit();
    }

    /// <summary>
    /// True means the game shows its own upgrade dialog, which leads to InstallNewGame.
    /// </summary>
    public virtual bool ShouldUseDefaultUpgradingDialog()
    {
        return true;
    }


    // game logical utility
    public virtual bool HasDoSomething1()
    {
        return false;
    }

    public virtual void DoSomething1()
    {
    
    }

    public virtual bool HasDoSomething2()
    {
        return false;
    }

    public virtual void DoSomething2()
    {
    }

    public virtual bool HasDoSomething3()
    {
        return false;
    }

    public virtual void DoSomething3()
    {

    }

    public virtual bool HasDoSomething4()
    {
        return false;
    }

    public virtual void DoSomething4()
    {

    }

    public virtual bool HasDoSomething5()
    {
        return false;
    }

    public virtual void DoSomething5()
    {

    }

    public virtual bool HasDoSomething6()
    {
        return false;
    }

    public virtual void DoSomething6()
    {
    }

    #region record

    /// <summary>
    /// The toolbar is enabled before it is shown, and on hide it is disabled before it is hidden.
    /// </summary>
    public virtual void ShowAipaiToolbar()
    {
        RecNow.EnableToolbar();
        RecNow.ShowToolbar();
    }

    public virtual void HideAipaiToolbar()
    {
        RecNow.DisableToolbar();
        RecNow.HideToolbar();
    }

    #endregion

    #region only for Kakao

    /// <summary>
    /// Every Kakao hook defaults to "unsupported" and does nothing, so only a Kakao subclass gives
    /// them behaviour.
    /// </summary>
    public virtual bool HasKlKakaoCheckUserState()
    {
        return false;
    }

    public virtual void KlKakaoCheckUserState()
    {
    }

    public virtual bool HasKlKakaoUnRegister()
    {
        return false;
    }

    public virtual void KlKakaoUnRegister()
    {
    }

    public virtual bool HasKlKakaoRecoveryUserInfo()
    {
        return false;
    }

    public virtual void KlKakaoRecoveryUserInfo()
    {
    }

    public virtual bool HasKlKakaoGetFriends()
    {
        return false;
    }

    public virtual void KlKakaoGetFriends()
    {
    }

    public virtual bool HasKlKakaoDoGiftRequestAction(string friendId, int actionTypeCode)
    {
        return false;
    }

    public virtual void KlKakaoDoGiftRequestAction(string friendId, int actionTypeCode)
    {
    }

    public virtual bool HasKlKakaoDoGiftResponseAction(string itemId, string playerId)
    {
        return false;
    }

    public virtual void KlKakaoDoGiftResponseAction(string itemId, string playerId)
    {
    }

    public virtual bool HasKlKakaoGetGiftActions()
    {
        return false;
    }

    public virtual void KlKakaoGetGiftActions()
    {
    }

    public virtual bool HasKlKakaoInviteFriend(string friendId)
    {
        return false;
    }

    public virtual void KlKakaoInviteFriend(string friendId)
    {
    }

    public virtual bool HasKlKakaoGetUserInfo()
    {
        return false;
    }

    public virtual void KlKakaoGetUserInfo()
    {
    }

    public virtual bool HasKlKakaoUpdateUserInfo(bool canBeSend, bool canBeAsk)
    {
        return false;
    }

    public virtual void KlKakaoUpdateUserInfo(bool canBeSend, bool canBeAsk)
    {
    }

    public virtual bool HasKlKakaoTryGame()
    {
        return false;
    }
    public virtual void KlKakaoTryGame()
    {
    }

    public virtual bool HasKlKakaoSendMessage(string friendId, string message, string tempId, byte[] picture, string boostKey, string boostValue)
    {
        return false;
    }

    public virtual void KlKakaoSendMessage(string friendId, string message, string tempId, byte[] picture, string boostKey, string boostValue)
    {
    }
    #endregion

    #region VersionChecker
    /// <summary>
    /// SdkDataBase._OnResetUrlInfo checks this; the false default means ObbUrl is never built.
    /// </summary>
    public virtual bool HasObb()
    {
        return false;
    }

    #endregion

    #region CallSdkMethod

    /// <summary>
    /// 径直调用SDK的方法
    /// </summary>
    public virtual void CallSdkMethod(SdkExtensionMethod methodName, params object[] args)
    {
    }

    /// <summary>
    /// These typed variants return false, -1 or an empty string when no subclass handles the
    /// requested method.
    /// </summary>
    public virtual bool CallSdkMethodReturnBool(SdkExtensionMethod methodName, params object[] args)
    {
        return false;
    }

    public virtual int CallSdkMethodReturnInt(SdkExtensionMethod methodName, params object[] args)
    {
        return -1;
    }

    public virtual string CallSdkMethodReturnString(SdkExtensionMethod methodName, params object[] args)
    {
        return string.Empty;
    }

    #endregion

    /// <summary>
    /// The default coroutine yields once and ends, so callers that wait on it resume on the next
    /// frame.
    /// </summary>
    public virtual IEnumerator ApplyAward()
    {
        yield return null;
    }
}

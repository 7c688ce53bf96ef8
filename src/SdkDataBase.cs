/*
 * Holds one channel's SDK configuration and login state. The constructor picks a region language
 * from the channel and clears the login fields. The regional subclasses then fill in their service
 * endpoints and replace the default Version. ResetUrlInfo builds the resource-based URLs (version
 * file, announcement, AssetBundles, OBB) from a root address, so those properties stay null until
 * it runs. Its OBB step asks the SdkInterface singleton whether an OBB exists and which version to
 * use, so that singleton must be reachable when ResetUrlInfo is called.
 */
using System;
using UnityEngine;

public class SdkDataBase
{
    public string UpgFilename;

    /// <summary>
    /// ResetUrlInfo falls back to this name when it is given a null or empty announcement file
    /// name.
    /// </summary>
    public string AnnouncementFilename = "ann.txt";

    public int StatusCode = -1;

    /// <summary>
    /// 语言类型
    /// </summary>
    public RegionLanguage Language { get; protected set; }     

    /// <summary>
    /// 版本
    /// </summary>
    public string Version {  get; protected set; }

    /// <summary>
    /// 渠道类型
    /// </summary>
    public SdkSource ChannelType { get; protected set; }

    /// <summary>
    /// Sdk类型
    /// </summary>
    public SdkSource SdkType { get; protected set; }

    /// <summary>
    /// 是否初始化
    /// </summary>
    public bool IsSdkInited { get; set; }

    /// <summary>
    /// 是否已经登陆
    /// </summary>
    public bool IsSdkLogined { get; set; }

    /// <summary>
    /// 账户名称
    /// </summary>
    public string SdkUname { get; set; }

    /// <summary>
    /// Kept as a string and set to empty, not null, by the constructor.
    /// </summary>
    public string SdkIpv4 { get; set; }

    /// <summary>
    /// Stored as a string rather than a bool, and set to empty by the constructor.
    /// </summary>
    public string SdkIsNewUser { get; set; }

    /// <summary>
    /// 区的id
    /// </summary>
    public int ZoneId { get; set; }

    /// <summary>
    /// 资源根目录
    /// </summary>
    public string ResourceRootUrl { get; protected set; }

    /// <summary>
    /// obb 下载地址
    /// </summary>
    public string ObbUrl { get; protected set; }

    /// <summary>
    /// 大版本服务器地址
    /// </summary>
    public string MajorVersionUrl { get;protected set; }

    /// <summary>
    /// 服务端AssetBundle存放地址
    /// </summary>
    public string AssetBundlesUrl { get; protected set; }

    /// <summary>
    /// 客户端更新公告连接
    /// </summary>
    public string AnnouncementUrl { get; set; }

    /// <summary>
    /// 安装URl
    /// </summary>
    public string InstallationDownloadUrl { get; set; }

    /// <summary>
    /// 各渠道的积分墙连接
    /// </summary>
    public string ScoreWebUrl { get; set; }

    /// <summary>
    /// 服务器列表地址
    /// </summary>
    public string ServerListUrl { get; set; }

    /// <summary>
    /// The constructor sets the default id and port to 0 but leaves WanGameServerDefaultIp null.
    /// </summary>
    public int WanGameServerDefaultId { get; set; }

    public string WanGameServerDefaultIp { get; set; }

    public int WanGameServerDefaultPort { get; set; }

    public bool IsCommandLineVisible { get; set; }

    /// <summary>
    /// 角色列表地址
    /// </summary>
    public string CharInfo { get; protected set; }

    /// <summary>
    /// Only subclasses can set this; of the ones shown, only UsChineseSdkData assigns it, so it is
    /// null for the rest.
    /// </summary>
    public string ClientLogUrl { get; protected set; }
    
    public string CrashReportLogUrl { get; protected set; }

    public string CupTeamUrl { get; set; }

    public string TopTeamUrl { get; set; }

    public string GBattleRecordUrl { get; set; }

    public string QinjiaUrl { get; protected set; }

    public string BattleRecordUrl { get; set; }

    /// <summary>
    /// 通道URl地址
    /// </summary>
    public string ChannelInfoUrl { get; protected set; }

    public string DispatchUrl { get; protected set; }

    public string FriendUrl_KK { get; set; }

    public string PushDataCollectionUrl {get; set;}

    /// <summary>
    /// Holds a URL string, set by each regional subclass, even though the name reads like a method.
    /// </summary>
    public string GetCharList{ get; set; }

    /// <summary>
    /// Subclass constructors run after this body, so any Version they assign replaces the default
    /// set here. URLs that depend on the resource root are not built here; ResetUrlInfo builds
    /// them.
    /// </summary>
    public SdkDataBase(SdkSource channelType, SdkSource sdkType, string resRootUrl = null)
    {
        Version = "3.9.1";
        PushDataCollectionUrl = "http://d1.game.example/php_push/push_input.php";
        // Only the listed channels get a specific language, and every other value falls to
        // SimpleChinese. For example, SelteNor_Japan_Amazon gives Japanese, and a channel missing
        // from every list gives SimpleChinese.
        switch (channelType)
        {
            case SdkSource.SelteNor_HMT:
            case SdkSource.SelteNor_HMT_ThirdParty:
            case SdkSource.SelteNor_HMT_Gash:
            case SdkSource.SelteNor_HMT_NoLogin:
            case SdkSource.SelteNor_Dsm_GooglePlay:
            case SdkSource.SelteNor_DsmNew_GooglePlay:
            case SdkSource.SelteNor_Dsm3_GooglePlay:
            case SdkSource.SelteNor_LINE_GooglePlay:
                Language = RegionLanguage.TraditionalChinese;
                break;
            case SdkSource.SelteNor_Kakao_GooglePlay:  //KK
            case SdkSource.SelteNor_Kakao_TSTORE:
            case SdkSource.SelteNor_Kakao_KT:
            case SdkSource.SelteNor_Kakao_Naver:
            case SdkSource.SelteNor_Kakao_Kakao:
            case SdkSource.SelteNor_Korea:
            case SdkSource.SelteNor_Korea_GooglePlay:
            case SdkSource.SelteNor_Korea_TSTORE:
            case SdkSource.SelteNor_Korea_KT:            
            case SdkSource.SelteNor_Korea_Naver:
                Language = RegionLanguage.Korean;
                break;
            case SdkSource.SelteNor_Japan:
            case SdkSource.SelteNor_Japan_GooglePlay:
            case SdkSource.SelteNor_Japan_Amazon:
            case SdkSource.SelteNor_Japan_NoGooglePlus:
                Language = RegionLanguage.Japanese;
                break;
            case SdkSource.SelteNor_Thailand:
            case SdkSource.SelteNor_Thailand_GooglePlay:
            case SdkSource.SelteNor_Thailand_ThirdParty:
                Language = RegionLanguage.Thailand;
                break;
            case SdkSource.SelteNor_English:
            case SdkSource.SelteNor_English_GooglePlay:
            case SdkSource.SelteNor_English_ThirdParty:
            case SdkSource.CAH_America_AppStore:
            case SdkSource.CAH_America_GooglePlay:
                Language = RegionLanguage.English;
                break;
            default:
                Language = RegionLanguage.SimpleChinese;
                break;
        }

        ChannelType = channelType;
        SdkType = sdkType;

        IsSdkInited = false;
        IsSdkLogined = false;
        // Session id and uid start as empty strings, not null, until a successful SDK login
        // supplies them.
        SdkSessionId = string.Empty; 
        SdkUId = string.Empty;
        ZoneId = 0;
        SdkUname = string.Empty;
        SdkIpv4 = string.Empty;
        SdkIsNewUser = string.Empty;

        WanGameServerDefaultId = 0;
        WanGameServerDefaultPort = 0;

        IsCommandLineVisible = false;
    }

    /// <summary>
    /// 登录Sdk成功后返回的参数，走登陆接口
    /// </summary>
    public string SdkSessionId {get;set;}

    /// <summary>
    /// 登录Sdk成功后返回的参数，走登陆接口
    /// </summary>
    public string SdkUId {get;set; }

    /// <summary>
    /// The root is joined by plain concatenation, so it must end with a separator. For a root "R/"
    /// and no file name, the results are MajorVersionUrl "R/V.txt", AnnouncementUrl "R/ann.txt" and
    /// AssetBundlesUrl "R/_UABs/&lt;platform&gt;/". A null root concatenates as empty, which gives
    /// "V.txt".
    /// </summary>
    public void ResetUrlInfo(string resRootUrl, string announcementFilename="")
    {
        ResourceRootUrl = resRootUrl;

        MajorVersionUrl = ResourceRootUrl + "V.txt";
        // A null or empty argument means "use the configured default", so callers can leave the
        // parameter out.
        if (string.IsNullOrEmpty(announcementFilename))
        {
            announcementFilename = AnnouncementFilename;
        }

        AnnouncementUrl = ResourceRootUrl + announcementFilename;

        // The trailing slash lets bundle names be appended directly to this URL.
        AssetBundlesUrl = string.Format("{0}{1}/{2}/", ResourceRootUrl, "_UABs", Platform.PLATFORM_NAME);

        // The hook runs last so that overrides see the ResourceRootUrl that was just assigned.
        _OnResetUrlInfo();
    }

    /// <summary>
    /// Subclasses can override this to derive more URLs after a reset. When HasObb returns false,
    /// ObbUrl is not touched and keeps its earlier value, which is null on the first call.
    /// </summary>
    protected virtual void _OnResetUrlInfo()
    {
        if(Singleton<SdkInterface>.Instance().HasObb())
        {
            // The file name joins the channel enum name and the SDK version, e.g.
            // "_OBB/ObbSelteNor_Japan3.9.1.txt" for that channel at version 3.9.1.
            ObbUrl = ResourceRootUrl + string.Format("_OBB/Obb{0}{1}.txt", ChannelType, Singleton<SdkInterface>.Instance().Version);
        }
    }
}

/// <summary>
/// Sets only the server list, channel info and character list URLs and its own Version. Every other
/// endpoint stays null until something assigns it.
/// </summary>
public class ThailandSdkData : SdkDataBase
{
    public ThailandSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
    {
        ServerListUrl = "http://th.game.example/info.php";
        ChannelInfoUrl = "http://th.game.example/channelurlinfo.php";
        GetCharList = "http://th.game.example/view_server_chars/get_char_list.php";
        Version = "2.5.1";
    }

}
public class UsChineseSdkData : SdkDataBase
{
    public UsChineseSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
    {
        ServerListUrl = "https://cnus.game.example/info.php";
        // The URL ends with "platform=", so a platform value is meant to be appended to it.
        CharInfo = "https://cnus.game.example/view_server_chars/check_server_list.php?platform=";
        // Ends with "stat_type=", so a stat type is appended to form the full log URL.
        ClientLogUrl = "https://cnus.game.example/php_stat/stat_input.php?stat_type=";
        BattleRecordUrl = "https://cnusp.game.example/battlerecord.php";
        CupTeamUrl = "https://cnusp.game.example/cupteam.php";
        GetCharList = "https://cnusp.game.example/view_server_chars/get_char_list.php";
        Version = "1.1.0";
    }
}
/// <summary>
/// Sets server list, battle record, cup team and character list URLs plus its own Version. The
/// other endpoints stay null.
/// </summary>
public class VietnamSdkData : SdkDataBase
{
    public VietnamSdkData(SdkSource channelType, SdkSource sdkType)
        : base(channelType, sdkType)
    {
        ServerListUrl = "http://vn.game.example/info.php";
        BattleRecordUrl = "http://vnp.game.example/battlerecord.php";
        CupTeamUrl = "http://vnp.game.example/cupteam.php";
        GetCharList = "http://vnp.game.example/view_server_chars/get_char_list.php";
        Version = "3.5.0";
    }
}

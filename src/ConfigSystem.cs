/*
 * Stores typed game settings in Unity PlayerPrefs, keyed by the ConfigType enum. The constructor
 * fills two parallel arrays indexed by enum value. One holds the expected DataType of each setting
 * and the other its PlayerPrefs key string. Every getter and setter first checks the method's type
 * against the declared one. On a mismatch it logs an error and returns 0, an empty string or
 * false, or skips the write; otherwise it reads or writes PlayerPrefs under the mapped key.
 * CharacterInfo holds a JSON object mapping an SDK, user and server key to an avatar ID, kept
 * current by UpdateLocalCharInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Text;

public class ConfigSystem : Singleton<ConfigSystem>
{

    #region Elements

    /// <summary>
    /// Within this class the members serve only as indexes into configTypes and configNames. The
    /// stored PlayerPrefs keys come from the name strings, so reordering or renaming members does
    /// not move saved data.
    /// </summary>
    public enum ConfigType
    {
    #region connect
    //Account
    Accout_UID,
    Account_AID,
    Account_SDKAID,
    Account_PID,
    Account_MacID,

    Account_GameServerID,
    Account_IP,
    Account_port,
    Account_ConnectName,
    Account_ConnectType,
    Account_DeviceID,
    Account_Version,
    Account_AccountID,
    #endregion

    //Toggle
    Toggle_Aipai,

    //Effect
    Effect_SoundSwitch,
    Effect_Volume,
    Effect_Speed,
    Effect_Quality,

    //Resource 
    Resource_UabListVersion,
    
    //CommandHelper
    CommandHelper_Flag,

    //Logic
    Logic_EvaluateFlag,

    //Game
    Game_NoticeManager,

    //Achievement
    AchievementIndex01,
    AchievementIndex02,
    AchievementIndex03,
    AchievementIndex04,
    AchievementIndex05,

    //Character
    CharacterInfo,

    //Adv Star
    AdvStar_Guide,

    //WP8 SDK
    SDK_UID,
    SDK_UNAME,
    SDK_PWD,

    HashedPushToken,

    AudioMessageSwitch,

    BattleErrorDay,

    TimeZone,
    #endregion



    /// <summary>
    /// Sentinel whose value equals the number of settings above it and which sizes both arrays, so
    /// it must stay last; new settings go above it.
    /// </summary>
    Count
    }

    #region Private Properties
    /// <summary>
    /// Expected value type per setting. A slot the constructor does not assign keeps the array
    /// default, DataType.Int, because Int is the first DataType member.
    /// </summary>
    private DataType[] configTypes = new DataType[(int)ConfigType.Count];
    /// <summary>
    /// PlayerPrefs key per setting; a slot the constructor does not assign stays null. Several
    /// strings differ from their member names, e.g. Toggle_Aipai is stored as "GameAipai" and
    /// SDK_UID as "WP_UID", so the string, not the member name, must match previously saved data.
    /// </summary>
    private string[] configNames = new string[(int)ConfigType.Count];
    #endregion

    #region Initializer

	/// <summary>
	/// Pairs settings with their type and key; every new ConfigType member needs a line in both
	/// blocks here.
	/// </summary>
	public ConfigSystem()
    {
        configTypes[(int)ConfigType.Accout_UID] = DataType.Int;
        configTypes[(int)ConfigType.Account_AID] = DataType.Int;
        configTypes[(int)ConfigType.Account_SDKAID] = DataType.String;
        configTypes[(int)ConfigType.Account_PID] = DataType.Int;
        configTypes[(int)ConfigType.Account_MacID] = DataType.String;

        configTypes[(int)ConfigType.Account_GameServerID] = DataType.Int;
        configTypes[(int)ConfigType.Account_IP] = DataType.String;
        configTypes[(int)ConfigType.Account_port] = DataType.Int;
        configTypes[(int)ConfigType.Account_ConnectName] = DataType.String;
        configTypes[(int)ConfigType.Account_ConnectType] = DataType.Int;
        configTypes[(int)ConfigType.Account_DeviceID] = DataType.String;
        configTypes[(int)ConfigType.Account_Version] = DataType.String;
        configTypes[(int)ConfigType.Account_AccountID] = DataType.String;

        configTypes[(int)ConfigType.CharacterInfo] = DataType.String;

        configTypes[(int)ConfigType.AchievementIndex01] = DataType.Bool;
        configTypes[(int)ConfigType.AchievementIndex02] = DataType.Bool;
        configTypes[(int)ConfigType.AchievementIndex03] = DataType.Bool;
        configTypes[(int)ConfigType.AchievementIndex04] = DataType.Bool;
        configTypes[(int)ConfigType.AchievementIndex05] = DataType.Bool;

        configTypes[(int)ConfigType.Toggle_Aipai] = DataType.Bool;
        configTypes[(int)ConfigType.Effect_SoundSwitch] = DataType.Bool;
        configTypes[(int)ConfigType.Effect_Speed] = DataType.Float;
        configTypes[(int)ConfigType.Effect_Volume] = DataType.Float;
        configTypes[(int)ConfigType.Effect_Quality] = DataType.Int;
        configTypes[(int)ConfigType.Resource_UabListVersion] = DataType.Int;

        configTypes[(int)ConfigType.CommandHelper_Flag] = DataType.Bool;
        configTypes[(int)ConfigType.Logic_EvaluateFlag] = DataType.Int;

        configTypes[(int)ConfigType.AdvStar_Guide] = DataType.Int;

        configTypes[(int)ConfigType.SDK_UID] = DataType.Int;
        configTypes[(int)ConfigType.SDK_UNAME] = DataType.String;
        configTypes[(int)ConfigType.SDK_PWD] = DataType.String;

        configTypes[(int)ConfigType.HashedPushToken] = DataType.String;

        configTypes[(int)ConfigType.AudioMessageSwitch] = DataType.Int;

        configTypes[(int)ConfigType.BattleErrorDay] = DataType.String;

        configTypes[(int)ConfigType.TimeZone] = DataType.Int;

        configNames[(int)ConfigType.Accout_UID] = "UID";
        configNames[(int)ConfigType.Account_AID] = "AID";
        configNames[(int)ConfigType.Account_SDKAID] = "SDKAID";
        configNames[(int)ConfigType.Account_PID] = "PID";
        configNames[(int)ConfigType.Account_MacID] = "MacID";
        configNames[(int)ConfigType.Account_GameServerID] = "GameServerID";
        configNames[(int)ConfigType.Account_IP] = "IP";
        configNames[(int)ConfigType.Account_port] = "port";
        configNames[(int)ConfigType.Account_ConnectName] = "ConnectName";
        configNames[(int)ConfigType.Account_ConnectType] = "ConnectType";
        configNames[(int)ConfigType.Account_DeviceID] = "DeviceID";
        configNames[(int)ConfigType.Account_Version] = "Version";
        configNames[(int)ConfigType.Account_AccountID] = "Account_AccountID";
        configNames[(int)ConfigType.Toggle_Aipai] = "GameAipai";
        configNames[(int)ConfigType.Effect_SoundSwitch] = "SoundSwitch";
        configNames[(int)ConfigType.Effect_Speed] = "Speed";
        configNames[(int)ConfigType.Effect_Volume] = "Volume";
        configNames[(int)ConfigType.Effect_Quality] = "Quality";
        configNames[(int)ConfigType.Resource_UabListVersion] = "UabListVersion";
        configNames[(int)ConfigType.CommandHelper_Flag] = "CommandHelperFlag";
        configNames[(int)ConfigType.Logic_EvaluateFlag] = "EvaluateFlag";

        configNames[(int)ConfigType.CharacterInfo] = "CharacterInfo";

        configNames[(int)ConfigType.AchievementIndex01] = "AchievementIndex01";
        configNames[(int)ConfigType.AchievementIndex02] = "AchievementIndex02";
        configNames[(int)ConfigType.AchievementIndex03] = "AchievementIndex03";
        configNames[(int)ConfigType.AchievementIndex04] = "AchievementIndex04";
        configNames[(int)ConfigType.AchievementIndex05] = "AchievementIndex05";

        configNames[(int)ConfigType.AdvStar_Guide] = "AdvStarGuide";

        configNames[(int)ConfigType.SDK_UID] = "WP_UID";
        configNames[(int)ConfigType.SDK_UNAME] = "WP_UNAME";
        configNames[(int)ConfigType.SDK_PWD] = "WP_PWD";

        configNames[(int)ConfigType.HashedPushToken] = "HashedPushToken";

        configNames[(int)ConfigType.AudioMessageSwitch] = "AudioMessageSwitch";

        configNames[(int)ConfigType.BattleErrorDay] = "BattleErrorDay";

        configNames[(int)ConfigType.TimeZone] = "TimeZone";
    }
	
    #endregion

    #region Get And Set
    /// <summary>
    /// Returns 0 both on a type mismatch and when the key was never written, because
    /// PlayerPrefs.GetInt falls back to 0 for a missing key, so callers cannot tell the two apart.
    /// </summary>
    public int GetInt(ConfigType configType)
    {
        if (configTypes[(int)configType] != DataType.Int)
        {
            Debug.LogError("输出类型错误！");
            return 0;
        }

        return PlayerPrefs.GetInt(configNames[(int)configType]);
    }

    /// <summary>
    /// On a type mismatch this returns 0, not defaultValue; defaultValue applies only when the key
    /// is absent from PlayerPrefs.
    /// </summary>
    public int GetInt(ConfigType configType, int defaultValue)
    {
        if (configTypes[(int)configType] != DataType.Int)
        {
            Debug.LogError("输出类型错误！");
            return 0;
        }

        return PlayerPrefs.GetInt(configNames[(int)configType], defaultValue);
    }

    /// <summary>
    /// A missing key reads as an empty string.
    /// </summary>
    public string GetString(ConfigType configType)
    {
        if (configTypes[(int)configType] != DataType.String)
        {
            Debug.LogError("输出类型错误！");
            return string.Empty;
        }

        return PlayerPrefs.GetString(configNames[(int)configType]);
    }

    public string GetString(ConfigType configType, string defaultValue)
    {
        if (configTypes[(int)configType] != DataType.String)
        {
            Debug.LogError("输出类型错误！");
            return string.Empty;
        }

        return PlayerPrefs.GetString(configNames[(int)configType], defaultValue);
    }

    public float GetFloat(ConfigType configType)
    {
        if (configTypes[(int)configType] != DataType.Float)
        {
            Debug.LogError("输出类型错误！");
            return 0;
        }

        return PlayerPrefs.GetFloat(configNames[(int)configType]);
    }

    /// <summary>
    /// As with the int overload, a mismatch yields 0 rather than defaultValue.
    /// </summary>
    public float GetFloat(ConfigType configType, float defaultValue)
    {
        if (configTypes[(int)configType] != DataType.Float)
        {
            Debug.LogError("输出类型错误！");
            return 0;
        }

        return PlayerPrefs.GetFloat(configNames[(int)configType], defaultValue);
    }

    /// <summary>
    /// Bools are kept as ints: the default is passed in as 1 or 0, and any stored nonzero value
    /// reads back as true, e.g. a stored 2 returns true.
    /// </summary>
    public bool GetBool(ConfigType configType, bool defaultValue)
    {
        if (configTypes[(int)configType] != DataType.Bool) 
        {
            Debug.LogError("输出类型错误！");
            return false;
        }

        return PlayerPrefs.GetInt(configNames[(int)configType], defaultValue ? 1 : 0) == 0 ? false : true;
    }

    /// <summary>
    /// Writes are checked the same way; a mismatch logs and leaves the stored value unchanged.
    /// </summary>
    public void SetInt(ConfigType configType, int value)
    {
        if (configTypes[(int)configType] != DataType.Int)
        {
            Debug.LogError("输入类型错误！");
            return;
        }

        PlayerPrefs.SetInt(configNames[(int)configType], value);
    }

    public void SetString(ConfigType configType, string value)
    {
        if (configTypes[(int)configType] != DataType.String)
        {
            Debug.LogError("输入类型错误！");
            return;
        }

        PlayerPrefs.SetString(configNames[(int)configType], value);
    }

    public void SetFloat(ConfigType configType, float value)
    {
        if (configTypes[(int)configType] != DataType.Float)
        {
            Debug.LogError("输入类型错误！");
            return;
        }

        PlayerPrefs.SetFloat(configNames[(int)configType], value);
    }

    /// <summary>
    /// Stores true as 1 and false as 0 under the mapped key, matching what GetBool reads.
    /// </summary>
    public void SetBool(ConfigType configType, bool value)
    {
        if (configTypes[(int)configType] != DataType.Bool)
        {
            Debug.LogError("输入类型错误！");
            return;
        }

		PlayerPrefs.SetInt(configNames[ (int )configType], value ? 1 : 0);
    }

    /// <summary>
    /// Serialises the dictionary as one flat JSON object with LitJson and stores it as the
    /// setting's string, replacing the previous value entirely. Only String-typed settings are
    /// accepted. E.g. a map with key "2|u77|5" and value "12" is stored as {"2|u77|5":"12"}.
    /// </summary>
    public void SetCharInfo( ConfigType configType, Dictionary<string, string> value )
    {
        if( configTypes[ (int)configType ] != DataType.String ) 
        {
            Debug.LogError( "输入类型错误！" );
            return ;
        }
        string str_toConfig = string.Empty;

        JsonData jsonObject = new JsonData();
        foreach( var v in value )
        {
            jsonObject[v.Key] = new JsonData();
            jsonObject[v.Key] = v.Value;
        }
        str_toConfig = JsonMapper.ToJson( jsonObject );
        PlayerPrefs.SetString( configNames[ (int)configType ], str_toConfig );
    }

    /// <summary>
    /// Same check and lookup as GetString; returns the raw JSON text, or an empty string if nothing
    /// was saved.
    /// </summary>
    public string GetCharInfo( ConfigType configType )
    {
        if( configTypes[ (int)configType ] != DataType.String )
        {
            Debug.LogError( "输出类型错误！" );

            return string.Empty;
        }

        return PlayerPrefs.GetString( configNames[ (int)configType ] );
    }

    #endregion

    #region Class Inner Structs

    /// <summary>
    /// Declared storage type per setting. Bool is kept as an int in PlayerPrefs but has its own
    /// member, so GetInt and GetBool refuse each other's settings.
    /// </summary>
    private enum DataType
    {
        Int,
        Float,
        String,
        Bool
    }
	#endregion

    /// <summary>
    /// Records the current avatar ID under a key built from the SDK type, SDK user ID and game
    /// server ID. The stored map is read, extended only when that key is new, and written back
    /// whole through SetCharInfo. An existing entry is never updated, so each key keeps the first
    /// avatar ID recorded for it.
    /// </summary>
    public void UpdateLocalCharInfo()
    {
        int sdkType = (int)Singleton<SdkInterface>.Instance().Data.SdkType;
        string sdkUid = Singleton<SdkInterface>.Instance().Data.SdkUId;
        int gsID = Singleton<ConfigSystem>.Instance().GetInt( ConfigSystem.ConfigType.Account_GameServerID );

        // Without an SDK user ID there is no key to store under, so nothing is read or written.
        if( sdkUid.Length < 1 )
        {
            return;
        }
        
        // Example: SDK type 2, user "u77" and server 5 give the key "2|u77|5".
        string localCharInfoKey = sdkType.ToString() + "|" + sdkUid + "|" + gsID.ToString();
        
        int curAvatarID = PlayerData.Instance().GetCharAvatarID();
        string localCharInfoValue = curAvatarID.ToString();
        string strOldCharInfo = Singleton<ConfigSystem>.Instance().GetCharInfo( ConfigSystem.ConfigType.CharacterInfo );
        Debug.LogWarning( "strOldCharInfo = " + strOldCharInfo );
        Dictionary<string,string> localInfoDic = new Dictionary<string,string>();
    
        // An empty or unset setting means no map exists yet, so a one-entry map is written without
        // parsing.
        if( strOldCharInfo == null || strOldCharInfo.Length < 1 )
        {
            Debug.LogWarning( "FishTest first time update charinfo" );
            localInfoDic.Add( localCharInfoKey, localCharInfoValue );
            SetCharInfo( ConfigSystem.ConfigType.CharacterInfo, localInfoDic );
        }
        else
        {                
            // Parses the stored object back into a string dictionary, so entries for other
            // accounts and servers are kept and rewritten along with the new one.
            localInfoDic = JsonMapper.ToObject<Dictionary<string,string>>( strOldCharInfo );
            // Only a missing key triggers a write; when the key is present the stored map is left
            // as is.
            if( !localInfoDic.ContainsKey( localCharInfoKey ) )
            {
                Debug.LogWarning( "FishTest insert new charinfo" );
                localInfoDic.Add( localCharInfoKey, localCharInfoValue );
                SetCharInfo( ConfigSystem.ConfigType.CharacterInfo, localInfoDic );
            }
            Debug.LogWarning( "FishTest has charinfo" );
        }
    }
}

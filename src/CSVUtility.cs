/*
 * Static lookup and formatting helpers. Warrior ids are routed by WarriorDef.ms_nMaxCardID to
 * either the CSVCard table or the CSVLevelWarriors table, and one column is returned, with a
 * fallback value when no row exists. Other helpers map enums to request strings or UI categories,
 * convert timestamps, truncate display names, search Transform hierarchies and turn server error
 * codes into notices. SYSLogin, a singleton in the same file, drives login: once the SDK reports a
 * logged-in account, it saves the selected connection to ConfigSystem, connects, sends an optional
 * handshake line and then sends an NCSLogin packet built from SDK and stored account data. None of
 * the CSVUtility members keep state between calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CSVUtility
{
    /// <summary>
    /// Looks up the golem equipment row and returns its strDesc column, or an empty string when no
    /// row has that id.
    /// </summary>
    public static string GetGolemName(int id)
    {
        CSVEquipmentGolem.Item item = CSVEquipmentGolem.Instance().GetItem(id);
        if (item != null)
        {
            return item.strDesc;
        }
        return string.Empty;
    }

    /// <summary>
    /// Ids below WarriorDef.ms_nMaxCardID are read from CSVCard and all others from
    /// CSVLevelWarriors. A missing row in the chosen table gives "none", and the other table is
    /// never tried. The warrior helpers below use the same split.
    /// </summary>
    public static string GetWarriorName(int id)
    {
        if (id < WarriorDef.ms_nMaxCardID)
        {
            CSVCard.Item item = CSVCard.Instance().GetItem(id);
            if (item != null)
            {
                return item.strName;
            }
        }
        else
        {
            CSVLevelWarriors.Item item = CSVLevelWarriors.Instance().GetItem(id);
            if (item != null)
            {
                return item.strName;
            }
        }
        return "none";
    }
    /// <summary>
    /// Returns the strCard column under the same id split as GetWarriorName, with "none" when no
    /// row matches.
    /// </summary>
    public static string GetWarriorBitIcon(int id)
    {

        if (id < WarriorDef.ms_nMaxCardID)
        {
            CSVCard.Item item = CSVCard.Instance().GetItem(id);
            if (item != null)
            {
                return item.strCard;
            }
        }
        else
        {
            CSVLevelWarriors.Item item = CSVLevelWarriors.Instance().GetItem(id);
            if (item != null)
            {
                return item.strCard;
            }
        }
        return "none";
    }
    /// <summary>
    /// Returns the strSprite column under the same id split as GetWarriorName, with "none" when no
    /// row matches.
    /// </summary>
    public static string GetWarriorBitIconPortrait(int id)
    {

        if (id < WarriorDef.ms_nMaxCardID)
        {
            CSVCard.Item item = CSVCard.Instance().GetItem(id);
            if (item != null)
            {
                //如果是觉醒卡，则替换为觉醒前卡牌图片
                if (item.nUncommon == 2 || item.nUncommon == 3)
                {
                    // For nUncommon 2 or 3, the sprite comes from the card that
                    // GetFinalCardByMaterial returns for this id. When that call yields
                    // INVALID_GUID, the method falls through to "none" rather than returning this
                    // item's own sprite.
                    int cardID = Singleton<SYSCardSystem>.Instance().GetFinalCardByMaterial(id);
                    if (cardID != SYSCardSystem.INVALID_GUID)
                    {
                        return CSVCard.Instance().GetItem(cardID).strSprite;
                    }
                }
                else
                {
                    return item.strSprite;
                }
                
            }
        }
        else
        {
            CSVLevelWarriors.Item item = CSVLevelWarriors.Instance().GetItem(id);
            if (item != null)
            {
                return item.strSprite;
            }
        }
        return "none";
    }
         /// <summary>
         /// Same lookup for strSkillVoice. It defaults to "None" (capitalised, unlike the name
         /// helpers) when no row matches, and every call is logged with the id and the result.
         /// </summary>
         public static string GetWarriorSkillCastVoice(int id)
    {
        string voicename = "None";
         if (id < WarriorDef.ms_nMaxCardID)
        {
            CSVCard.Item item = CSVCard.Instance().GetItem(id);
            if (item != null)
            {
                voicename = item.strSkillVoice;
            }
        }
        else
        {
            CSVLevelWarriors.Item item = CSVLevelWarriors.Instance().GetItem(id);
            if (item != null)
            {
                voicename = item.strSkillVoice;
            }


        }
        Debug.Log("id = " + id + ", voice = " + voicename);
        return voicename;
    }

    /// <summary>
    /// Death-voice counterpart of the skill-voice lookup. It also defaults to "None" but writes no
    /// log.
    /// </summary>
    public static string GetWarriorDeathVoice(int id)
    {
        string voicename = "None";
        if (id < WarriorDef.ms_nMaxCardID)
        {
            CSVCard.Item item = CSVCard.Instance().GetItem(id);
            if (item != null)
            {
                voicename = item.strDeathVoice;
            }
        }
        else
        {
            CSVLevelWarriors.Item item = CSVLevelWarriors.Instance().GetItem(id);
            if (item != null)
            {
                voicename = item.strDeathVoice;
            }


        }
        return voicename;
    }
    /// <summary>
    /// Reads nQuality from the selected table and gives 0 when no row is found, so a caller sees
    /// the same value for a missing row and for a stored quality of 0.
    /// </summary>
    public static int GetWarriorQuality(int id)
    {
        int quality = 0;
        if (id < WarriorDef.ms_nMaxCardID)
        {
            CSVCard.Item item = CSVCard.Instance().GetItem(id);
            if (item != null)
            {
                quality = item.nQuality;
            }
        }
        else
        {
            CSVLevelWarriors.Item item = CSVLevelWarriors.Instance().GetItem(id);
            if (item != null)
            {
                quality = item.nQuality;
            }
        }
        return quality;
    }

    /// <summary>
    /// The key depends only on playerid and time, joined by a colon. For example, playerid 42 and
    /// time 1000 give "42:1000" for any battle type.
    /// </summary>
    public static string MakeBattleRecordKey(EBattleType type, int playerid, int time)
    {
        string result = string.Empty;
        string battletype = string.Empty;
        result = playerid.ToString() + ":" + time.ToString();
        return result;
    }


    /// <summary>
    /// Maps each parameter kind to its query-string key. Any value without a case gives an empty
    /// string.
    /// </summary>
    public static string GetUrlParamName(EUrlParamType type)
    {
        switch (type)
        {
            case EUrlParamType.EUPT_Playerid:
                return "pid";
            case EUrlParamType.EUPT_Serverid:
                return "sid";
            case EUrlParamType.EUPT_Groupid:
                return "gid";
            case EUrlParamType.EUPT_Teamid:
                return "tid";
            case EUrlParamType.EUPT_Roundid:
                return "rid";
            case EUrlParamType.EUPT_FromTeamid:
                return "ftid";
            case EUrlParamType.EUPT_ToTeamid:
                return "ttid";
            case EUrlParamType.EUPT_Method:
                return "m";
            case EUrlParamType.EUPT_Seasonid:
                return "seasonID";
            case EUrlParamType.EUPT_Battleid:
                return "battleid";
            case EUrlParamType.EUPT_BattleType:
                return "type";
        }
        return string.Empty;
    }

    /// <summary>
    /// Maps each method kind to the method string used in requests. EUMT_GETNOTES maps to
    /// "GETDECLARATION", and unmatched values give an empty string.
    /// </summary>
    public static string GetPhpMethodName(EUrlMethodType type)
    {
        switch (type)
        {
            case EUrlMethodType.EUMT_GETTEANINFO:
                return "GETTEAMINFO";
            case EUrlMethodType.EUMT_GETWINNERINFO:
                return "GETWINNERINFO";
            case EUrlMethodType.EUMT_GETBETHISTORY:
                return "GETBETHISTORY";
            case EUrlMethodType.EUMT_GETBRECORDS:
                return "GETBRECORDS";
            case EUrlMethodType.EUMT_GETNOTES:
                return "GETDECLARATION";
            case EUrlMethodType.EUMT_GETCHALLTIMES:
                return "GETCHALLTIMES";
            case EUrlMethodType.EUMT_GETTROOP:
                return "GETTROOP";
            case EUrlMethodType.EUMT_GETBRECORD:
                return "GETBRECORD";
            case EUrlMethodType.EUMT_GETBRECORDABS:
                return "GETBRECORDABS";
            case EUrlMethodType.EUMT_GETTEAMPRICE:
                return "GETTEAMPRICE";
            case EUrlMethodType.EUMT_GETTROOPINFO:
                return "GETTROOPINFO";
        }
        return string.Empty;
    }

    /// <summary>
    /// Builds a resource path under "Players": ids 0 to 2 pick the M1 to M3 heads and ids 3 to 5
    /// pick W1 to W3, so 4 gives "Players/W2_mani_head". Any other id leaves the object name empty
    /// and yields "Players/".
    /// </summary>
    public static string GetHeadPath(int iAvatarID)
    {
        string strResPath = "Players";
        string strObjName = string.Empty;
        switch (iAvatarID)
        {
            case 0:	// 方脸男
                strObjName = "M1_mani_head";
                break;
            case 1:   //	国字男
                strObjName = "M2_mani_head";
                break;
            case 2:	//	国字脸
                strObjName = "M3_mani_head";
                break;
            case 3:	//	小脸女
                strObjName = "W1_mani_head";
                break;
            case 4:	//	苹果脸
                strObjName = "W2_mani_head";
                break;
            case 5:	//	银鞍脸
                strObjName = "W3_mani_head";
                break;
            default:
                break;
        }

        return strResPath + "/" + strObjName;
    }

    //伤害显示
    public static ESkillUIEffectType GetDamageNumShowType(EDamageType eType)
    {
        // Sorts damage kinds into four number styles: plain melee and ranged hits as normal
        // attacks, the listed special strikes as special attacks, skill and elemental damage as
        // skill, and every other kind as other.
        switch (eType)
        {
            case EDamageType.DT_Hand2Hand:
            case EDamageType.DT_Sheji:
                return ESkillUIEffectType.SUI_NoramlAttack;
            case EDamageType.DT_Tuji:
            case EDamageType.DT_Yingji:
            case EDamageType.DT_Qiangjian:
            case EDamageType.DT_Guanchuansheji:
            case EDamageType.DT_Zhanpo:
            case EDamageType.DT_Jianluan:
            case EDamageType.DT_Chongfeng:
                return ESkillUIEffectType.SUI_SpecialAttack;
            case EDamageType.DT_Skill:
            case EDamageType.DT_Fire:
            case EDamageType.DT_Lighting:
            case EDamageType.DT_Ice:
            case EDamageType.DT_Poison:
            case EDamageType.DT_ForceSkill:
                return ESkillUIEffectType.SUI_Skill;
            default:
                return ESkillUIEffectType.SUI_Other;
        }
    }

    /// <summary>
    /// Returns the whole seconds elapsed since the Unix epoch in UTC, truncated to int by the cast.
    /// </summary>
    public static int GetTimeStamp()
    {
        DateTime dtS = new DateTime(1970, 1, 1, 0, 0, 0);
        DateTime nowTime = DateTime.UtcNow;
        return (int)(nowTime - dtS).TotalSeconds;
    }
    /// <summary>
    /// Empty input gives 0, and a null argument fails at the Length check. Strings longer than ten
    /// characters are parsed as a date-time and converted to seconds since the epoch. Shorter
    /// strings must be a plain integer, so "1500000000" returns 1500000000 unchanged.
    /// Convert.ToInt32 throws on non-numeric text.
    /// </summary>
    public static int GetTimeStamp(string time)
    {
        if(time == string.Empty)
        {
            return 0;
        }
        if (time.Length > 10)
        {
            DateTime dtS = new DateTime(1970, 1, 1, 0, 0, 0);
            DateTime nowTime = System.DateTime.Parse(time);
            return (int)(nowTime - dtS).TotalSeconds;
        }
        else
        {
            return Convert.ToInt32(time);
        }
    }
    //截取一定长度的Name
    //由于截取采用英文字符，因此输入值应大于等于10
    public static string TruncName(string name, int length = 10)
    {
        // When IsKakao() is true, the name is rebuilt by concatenating every run that matches the
        // pattern, so characters outside its class are dropped before the length check.
        string outstr = string.Empty;
        if (IsKakao())
        {
            System.Text.RegularExpressions.MatchCollection matchstr = System.Text.RegularExpressions.Regex.Matches(name, @"[\u1100-\u11ff\uac00-\ud7af\u3130–\u318F\u3200–\u32FF\uA960–\uA97F\uD7B0–\uD7FF\uFF00–\uFFEFa-zA-Z0-9]+");
            string tstring = string.Empty;
            foreach (System.Text.RegularExpressions.Match match in matchstr)
            {
                tstring = tstring + match.Groups[0].Value;
            }
            name = tstring;
        }
        // Names longer than length are cut and get "..." appended. With the default of 10, a
        // 12-character name becomes its first 10 characters plus "...", while a name of exactly 10
        // characters is returned unchanged.
        if (name.Length > length)
        {
            outstr = name.Substring(0, length);
            outstr += "...";
        }
        else
        {
            outstr = name;
        }
        return outstr;
    }
    //Kakao名字不规则
    public static bool IsKakao()
    {
        // Relies on the SdkSource enum order: the Kakao channels must sit between
        // SelteNor_Kakao_GooglePlay (inclusive) and Android_SelteNor_Kakao_Max (exclusive).
        return Singleton<SdkInterface>.Instance().Data.ChannelType >= SdkSource.SelteNor_Kakao_GooglePlay && Singleton<SdkInterface>.Instance().Data.ChannelType < SdkSource.Android_SelteNor_Kakao_Max;

    }
    //递归查找子节点
    public static Transform FindInChildren(Transform tran, string name)
    {
        // Depth-first, pre-order search: each child is compared before its own subtree is
        // searched, and the first match ends the whole search. tran itself is never compared, and
        // null comes back when no descendant has the name.
        Transform child = null;
        foreach (Transform subtran in tran)
        {
            if (name == subtran.name)
            {
                child = subtran;
                break;
            }
            child = FindInChildren(subtran, name);
            if (child != null)
                break;
        }
        return child;
    }
    // 递归查找子节点
    public static void FindInChild(Transform parent, string name, List<Transform> childs)
    {
        // With a null list the method returns without searching. Otherwise it appends every
        // matching descendant to childs in traversal order, after whatever the list already holds.
        // A matching node's own children are not searched, because the recursion sits only in the
        // else branch.
        if (childs == null)
            return;
        foreach (Transform tran in parent)
        {
            if (tran.name == name)
                childs.Add(tran);
            else if (tran.childCount != 0)
                FindInChild(tran, name, childs);
        }
    }

    /// <summary>
    /// The localisation key is head, then "N" for negative codes, then the absolute value: head "E"
    /// with code -3 looks up "EN3", and code 3 looks up "E3". Text containing "hide" suppresses any
    /// notice. Otherwise a non-zero code shows the localised text, or "Error:" plus the code when
    /// the lookup is empty. Code 0 shows nothing.
    /// </summary>
    public static void DealErrorMsg(int code, string head)
    {
        int tempCode = code;
        string strCode = string.Empty;
        if (code < 0)
        {
            strCode = "N";
        }

        string strConstVal = ConstString.Lan(head + strCode + Mathf.Abs(code));

        if (strConstVal.Contains("hide"))
        {
            return;
        }
        if (code != 0 && strConstVal != string.Empty)
        {
             SYSInfoSystem.Instance().AddUIMessageNotice(strConstVal);
        }
        else if (code != 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice("Error:" + code.ToString());
        }
    }

    /// <summary>
    /// Folds each paired variant onto its shared base model type; every other value is returned
    /// unchanged.
    /// </summary>
    public static EMiliType GetModelType(EMiliType m)
    {
        switch (m)
        {
            case EMiliType.MT_FangQi:
            case EMiliType.MT_GongQi:
                return EMiliType.MT_QiBing;
            case EMiliType.MT_FangQiang:
            case EMiliType.MT_GongQiang:
                return EMiliType.MT_QiangBing;
            case EMiliType.MT_FangGong:
            case EMiliType.MT_GongGong:
                return EMiliType.MT_GongBing;
        }
        return m;
    }

    /// <summary>
    /// zhanfaParam is a '|'-separated list of passive skill ids, and the method returns true at the
    /// first existing row whose nType equals passive. Null or empty input gives false. A segment
    /// that is not an integer, including the empty segment in "1||2", makes Convert.ToInt32 throw.
    /// </summary>
    public static bool HasPassive(EPassiveSkill passive, string zhanfaParam)
    {
        if (string.IsNullOrEmpty(zhanfaParam))
        {
            return false;
        }
        foreach (string zhanfa in zhanfaParam.Split('|'))
        {
            CSVPassiveSkill.Item item = CSVPassiveSkill.Instance().GetItem(Convert.ToInt32(zhanfa));
            if (item != null && item.nType == (int)passive)
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// Singleton that holds login state. NeedToLogin is set when Login had to open the SDK login view
/// instead of sending, and cleared when a request goes out. m_nLoginType keeps the nType of the
/// last request actually sent.
/// </summary>
public class SYSLogin : Singleton<SYSLogin>
{
    public int m_nLoginType;
    public bool NeedToLogin { get; private set; }
    public bool IsAutoLogin;
    public SYSLogin()
    {
        NeedToLogin = false;
        if (Application.isEditor)
        {
            // In the editor only, the stored "PIDS" preference string is logged.
            string pids = PlayerPrefs.GetString("PIDS");
            Debug.Log(pids);
        }
    }
    /// <summary>
    /// For one SDK channel type only, a plain-text forwarding header naming the selected server's
    /// IP and port is written on the connection. Login calls this right after ConnectServer, so the
    /// header precedes the login packet.
    /// </summary>
    private void Shakehand()
    {
        if (Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.Android_qq)
        {
            ConnectInfo connectServer = SYSServerSystem.Instance().GetSelectConnectInfo();
            string strsend = "tgw_l7_forward\r\n" + "Host:" + connectServer.m_strIP + ":" + connectServer.m_iPort + "\r\n\r\n";
            Game.Instance().GetNetMsgSender().Send(strsend);
        }
    }
    public void Login(int nType = 0)
    {
        // Without an SDK login nothing is sent: the SDK login view is opened and NeedToLogin is
        // set so callers can see that login is still pending.
        if (!Singleton<SdkInterface>.Instance().IsLogined())
        {
            NeedToLogin = true;
            Singleton<SdkInterface>.Instance().ShowLoginView();
            return;
        }
        NeedToLogin = false;
        IsAutoLogin = false;
        // The previously stored SDK account id must be read before the writes below, since it is
        // compared with the current id and may then be overwritten.
        string lastUID = Singleton<ConfigSystem>.Instance().GetString(ConfigSystem.ConfigType.Account_SDKAID);

        ConnectInfo connectinfo = SYSServerSystem.Instance().GetSelectConnectInfo();
        // The selected connection's server id, address, port, name and type are saved to
        // ConfigSystem before UpdateSelectConnectInfo and the connect call.
        Singleton<ConfigSystem>.Instance().SetInt(ConfigSystem.ConfigType.Account_GameServerID, connectinfo.m_iGameServerID);
        Singleton<ConfigSystem>.Instance().SetString(ConfigSystem.ConfigType.Account_IP, connectinfo.m_strIP);
        Singleton<ConfigSystem>.Instance().SetInt(ConfigSystem.ConfigType.Account_port, connectinfo.m_iPort);
        Singleton<ConfigSystem>.Instance().SetString(ConfigSystem.ConfigType.Account_ConnectName, connectinfo.m_strConnectName);
        Singleton<ConfigSystem>.Instance().SetInt(ConfigSystem.ConfigType.Account_ConnectType, connectinfo.m_iType);
        SYSServerSystem.Instance().UpdateSelectConnectInfo();

        SYSServerSystem.Instance().ConnectServer();
        Shakehand();

        sanguoprotocol.NCSLogin csgame = new sanguoprotocol.NCSLogin();
        csgame.uid = 0;
        csgame.aid = 0;
        // aid carries the SDK type only when HasLogin() is true; otherwise it is reset to 0. uid
        // stays 0 unless the editor debug override below applies.
        csgame.aid = (int)Singleton<SdkInterface>.Instance().Data.SdkType;
        if (!Singleton<SdkInterface>.Instance().HasLogin())
        {
            csgame.aid = 0;
        }
        csgame.strMac = Singleton<ConfigSystem>.Instance().GetString(ConfigSystem.ConfigType.Account_MacID);
        // When the SDK account differs from the stored one, the stored MAC is left out of this
        // packet and the new account id is saved. The next login with the same account then sends
        // the stored MAC again.
        if (lastUID != Singleton<SdkInterface>.Instance().Data.SdkUId)
        {
            //游戏帐号变换,强制uid=0同步
            csgame.uid = 0;
            csgame.strMac = string.Empty;
            Singleton<ConfigSystem>.Instance().SetString(ConfigSystem.ConfigType.Account_SDKAID, Singleton<SdkInterface>.Instance().Data.SdkUId);
        }
        csgame.reqid = 0;
        csgame.serverid = connectinfo.m_iGameServerID;
        csgame.vesionid = 1309060101;
        csgame.strAID = Singleton<SdkInterface>.Instance().Data.SdkUId;
        csgame.strSesionID = Singleton<SdkInterface>.Instance().Data.SdkSessionId;
        // Editor debug override: a positive m_iUID_DEBUG replaces aid with 998 and uid with that
        // value, taking precedence over the SDK values set above.
        if (Application.isEditor && Game.Instance().m_iUID_DEBUG > 0)
        {
            csgame.aid = 998;
            csgame.uid = Game.Instance().m_iUID_DEBUG;
        }
        // Only requests that are actually sent record nType; the early return above leaves the
        // previous value in place.
        m_nLoginType = nType;
        Game.Instance().GetNetMsgSender().Send(csgame, ProtocolType.N_CS_LOGIN);

        Debug.Log("NEW_CSLogin UID " + csgame.uid + " AID " + csgame.aid + " MAC " + csgame.strMac + " ServerID " + csgame.serverid + " VID " + csgame.vesionid + " strAID " + csgame.strAID);
    }
}

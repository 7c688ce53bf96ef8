using System;
using System.IO;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// The player's guild (联盟): the guild's base info and the player's own member info as the server
/// last sent them, the list of all guilds (the guild ranking), the rules for texts a player
/// writes, and the way into the guild's scene. A guild id of 0 means the player is in no guild;
/// the base info is never null, so callers can read guild_info.id at any time.
/// </summary>
public class SYSGuild : Singleton<SYSGuild>
{
    /// <summary>
    /// Kinds of text a player writes, for OnCheckContent.
    /// </summary>
    public enum EContentType
    {
        ECT_Name = 1,           // 联盟名称
        ECT_Desc = 2,           // 联盟宣言
        ECT_Notice = 3,         // 联盟公告
        ECT_Message = 4,        // 留言
    }

    private const int MaxDescLength = 50;
    private const int MaxNoticeLength = 100;
    private const int MaxMessageLength = 50;

    // 白天场景的时段 [6:00, 18:00)
    private const int DayBeginHour = 6;
    private const int DayEndHour = 18;

    private SCGuildBaseInfo m_kBaseInfo = null;
    private SCGuildMemberInfo m_kMemberInfo = null;
    private SCGuildList m_kGuildList = null;

    public SYSGuild()
    {
        m_kBaseInfo = _NoGuild();
    }

    public void Init()
    {
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GUILD_BASE_INFO, OnRecGuildBaseInfo);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GUILD_MEMBER_INFO, OnRecGuildMemberInfo);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GUILD_LIST, OnRecGuildList);
    }

    private static SCGuildBaseInfo _NoGuild()
    {
        SCGuildBaseInfo kInfo = new SCGuildBaseInfo();
        kInfo.guild_info = new GuildInfo();
        return kInfo;
    }

    #region Data
    /// <summary>
    /// The player's guild; its guild_info.id is 0 while the player is in no guild.
    /// </summary>
    public SCGuildBaseInfo OnGetGuildBaseInfo()
    {
        return m_kBaseInfo;
    }

    public bool IsInGuild()
    {
        return null != m_kBaseInfo.guild_info && 0 != m_kBaseInfo.guild_info.id;
    }

    /// <summary>
    /// The player's own member info (title, contribution); null before the server sent it.
    /// </summary>
    public SCGuildMemberInfo GetMemberInfo()
    {
        return m_kMemberInfo;
    }

    /// <summary>
    /// All guilds ranked, as last asked for with ReqAllGuildList; null before.
    /// </summary>
    public SCGuildList GetGuildList()
    {
        return m_kGuildList;
    }

    /// <summary>
    /// The player's guild contribution (the resource donations earn); 0 outside a guild.
    /// </summary>
    public int GetDonateNum()
    {
        if (!IsInGuild() || null == m_kMemberInfo || null == m_kMemberInfo.member_self)
        {
            return 0;
        }
        return (int)m_kMemberInfo.member_self.contribution;
    }
    #endregion

    #region Request
    public void ReqAllGuildList()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GUILD_LIST);
    }

    public void ReqGuildBaseInfo()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GUILD_BASE_INIFO);
    }

    public void ReqMemberInfo()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GUILD_MEMBER_INFO);
    }

    /// <summary>
    /// Goes to the guild's scene, by day or by night as the server's clock says, and asks for
    /// the guild's current data on the way. Coming back from a guild war ends the war view.
    /// </summary>
    public void EnterGuildScene(bool bFromWar)
    {
        if (bFromWar)
        {
            // The war's scene closes with the guild war still the one on it.
            Singleton<SYSGuildAndGlobleInterface>.Instance().SetInBattleFlag(false);
            Singleton<SYSGuildAndGlobleInterface>.Instance().isInGuildBattle = false;
            Singleton<SYSGuildAndGlobleInterface>.Instance().m_bFighting = false;
        }

        ReqGuildBaseInfo();
        ReqMemberInfo();

        DateTime kNow = UT_TimeSystem.CTimeToDate(Singleton<UT_TimeSystem>.Instance().GetServerTime());
        ELevel eLevel = (kNow.Hour >= DayBeginHour && kNow.Hour < DayEndHour) ? ELevel.LVL_Guild_Day : ELevel.LVL_Guild_Night;
        Game.Instance().LoadScene(eLevel, true, false, 1);
    }
    #endregion

    /// <summary>
    /// Checks a text the player wrote (nType an EContentType): empty when it may be sent,
    /// otherwise the message telling what is wrong with it. A name follows the name rules; the
    /// other texts only need to be of a fitting length and free of sensitive words.
    /// </summary>
    public string OnCheckContent(string strContent, int nType)
    {
        if (null == strContent)
        {
            strContent = string.Empty;
        }

        if (nType == (int)EContentType.ECT_Name)
        {
            int nMin = SYSInfoSystem.Instance().GetNameLimit(0);
            int nMax = SYSInfoSystem.Instance().GetNameLimit(1);
            if (strContent.Trim().Length == 0)
            {
                return ConstString.UI_Guild_Msg_InvalidName;
            }
            if (strContent.Length < nMin || strContent.Length > nMax)
            {
                return string.Format(ConstString.UI_Guild_Msg_FormatName, nMin, nMax);
            }
            if (Singleton<SYSSensitiveWord>.Instance().CheckSensitiveWord(strContent))
            {
                return ConstString.UI_Guild_Msg_SensitiveName;
            }
            return SYSInfoSystem.Instance().CheckContent(strContent, nMin, nMax);
        }

        int nMaxLength = MaxMessageLength;
        if (nType == (int)EContentType.ECT_Desc)
        {
            nMaxLength = MaxDescLength;
        }
        else if (nType == (int)EContentType.ECT_Notice)
        {
            nMaxLength = MaxNoticeLength;
        }

        if (strContent.Trim().Length == 0 || strContent.Length > nMaxLength)
        {
            return string.Format(ConstString.UI_SystemNotice04, 1, nMaxLength);
        }
        if (Singleton<SYSSensitiveWord>.Instance().CheckSensitiveWord(strContent))
        {
            return ConstString.UI_SystemNotice03;
        }
        return string.Empty;
    }

    #region Receive
    private void OnRecGuildBaseInfo(int iMsgType, MemoryStream kStream)
    {
        SCGuildBaseInfo kMsg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGuildBaseInfo)) as SCGuildBaseInfo;
        if (null == kMsg)
        {
            return;
        }
        if (null == kMsg.guild_info)
        {
            kMsg.guild_info = new GuildInfo();
        }
        m_kBaseInfo = kMsg;
        // Out of a guild the member info means nothing any more.
        if (0 == kMsg.guild_info.id)
        {
            m_kMemberInfo = null;
        }
    }

    private void OnRecGuildMemberInfo(int iMsgType, MemoryStream kStream)
    {
        SCGuildMemberInfo kMsg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGuildMemberInfo)) as SCGuildMemberInfo;
        if (null == kMsg)
        {
            return;
        }
        m_kMemberInfo = kMsg;
    }

    private void OnRecGuildList(int iMsgType, MemoryStream kStream)
    {
        SCGuildList kMsg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGuildList)) as SCGuildList;
        if (null == kMsg)
        {
            return;
        }
        m_kGuildList = kMsg;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildList);
    }
    #endregion
}

using System.Collections.Generic;
using sanguoprotocol;

/// <summary>
/// The battle feed of a guild war round as last asked for: what happened, oldest first.
/// </summary>
public class T_SCBattleFeed
{
    public List<GlobalWarBattleFeed> m_kFeeds = new List<GlobalWarBattleFeed>();

    public T_SCBattleFeed(SCGlobalWarBattleFeed kMsg)
    {
        if (null != kMsg && null != kMsg.feeds)
        {
            m_kFeeds.AddRange(kMsg.feeds);
        }
    }
}

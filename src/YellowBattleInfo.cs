/*
 * Plain data holders that SYSActivityYellowBattle fills from server payloads: ranking rows, the
 * player's own guild summary, and the player's fatigue, rest and kill figures.
 */
using sanguoprotocol;
using ProtoBuf;

public class RewardPlayerInfo
{
    public string m_sName = string.Empty;
    public int m_nKilledWarriors = 0;        
}

public class RewardGuildInfo
{
    public int rank = 0;
    public string m_sName = string.Empty;
    public int m_nKilledWarriors = 0;
    public int m_nJoinCount = 0;
}

public class YellowBattlePlayerInfo
{
    public const int MaxFatigue = 100;
    public int m_nFatigue = 0;//疲劳值
    public int m_nLeftRestTime = 0;//剩余冷却时间
    public int m_nKillWarriors = 0;//杀敌数量
}

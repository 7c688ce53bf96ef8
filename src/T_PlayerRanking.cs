using System.Collections.Generic;
using sanguoprotocol;

/// <summary>
/// A guild war round's player ranking, best first, with the id of the player who asked.
/// </summary>
public class T_PlayerRanking
{
    public uint player_id;
    public List<T_PlayerScore> PlayerScores = new List<T_PlayerScore>();

    public T_PlayerRanking(SCGlobalWarPlayerRanking kMsg)
    {
        if (null == kMsg)
        {
            return;
        }
        player_id = kMsg.player_id;
        if (null != kMsg.player_scores)
        {
            foreach (GlobalWarPlayerScore kScore in kMsg.player_scores)
            {
                PlayerScores.Add(new T_PlayerScore(kScore));
            }
        }
    }
}

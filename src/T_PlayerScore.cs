/*
 * Copies one GlobalWarPlayerScore from the server into plain fields, as T_PlayerRanking builds its
 * rows; a null score leaves every field at its default, with an empty name.
 */
using sanguoprotocol;

/// <summary>
/// One row of a guild war round's player ranking.
/// </summary>
public class T_PlayerScore
{
    public uint player_id;
    public string player_name = string.Empty;
    public uint guild_id;
    public uint rank;
    public uint round_contribution;
    public uint round_win;

    public T_PlayerScore(GlobalWarPlayerScore kScore)
    {
        if (null == kScore)
        {
            return;
        }
        player_id = kScore.player_id;
        player_name = kScore.player_name;
        // Filled from the score's room_id.
        guild_id = kScore.room_id;
        rank = kScore.rank;
        round_contribution = kScore.round_contribution;
        round_win = kScore.round_win;
    }
}

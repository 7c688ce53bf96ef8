/// <summary>
/// Message numbers the chat screen waits for (ProtocolType numbers).
/// </summary>
public enum NetworkConstValue
{
    SC_REMOTE_PLAYER_DETAILED_INFO = (int)ProtocolType.SC_REMOTEPLAYER_DETAILEDINFO,
}

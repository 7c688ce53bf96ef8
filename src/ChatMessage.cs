/*
 * Holds a sanguoprotocol.ChatMsg; the empty constructor leaves that field null.
 */
#region

using sanguoprotocol;

#endregion

public class ChatMessage
{
    public sanguoprotocol.ChatMsg m_extraInfo;

    public ChatMessage()
    {
    }

    public ChatMessage(sanguoprotocol.ChatMsg m_extraInfo)
    {
        this.m_extraInfo = m_extraInfo;
    }
}

using System.Collections.Generic;
using sanguoprotocol;

/// <summary>
/// The player's data as the start's login sends it (stubs/GameServer/scenarios/start.json): the
/// card, troop and tech tests put it back when they have changed it, so that the next test finds
/// the player as the start left it.
/// </summary>
public static class PlayerStart
{
    /// <summary>
    /// The server sends again the login's message of this type (the cards, the troops, the tech,
    /// the cards' training, the reserved values, the assets), and the frames run until the client
    /// has taken it in.
    /// </summary>
    public static void Restore(GameRun kRun, ProtocolType eType)
    {
        foreach (ScenarioReply kReply in kRun.Scenario.m_kOn[(int)ProtocolType.N_CS_LOGIN])
        {
            if (kReply.m_nType == (int)eType)
            {
                Push(kRun, eType, kRun.Scenario.Build(kReply, null));
            }
        }
    }

    /// <summary>
    /// The server sends the player's data of this type (cards, troops, tech, training, reserved
    /// values or assets), and the frames run until the client has taken it in.
    /// </summary>
    public static void Push(GameRun kRun, ProtocolType eType, object kMessage)
    {
        DataTypeIndex eIndex = DataIndex(eType);
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(eIndex);
        kRun.Server.Push((int)eType, kMessage);
        kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(eIndex) != nFlag; });
        // the card and troop systems copy the data on their next update
        kRun.Frames(2);
    }

    static DataTypeIndex DataIndex(ProtocolType eType)
    {
        switch (eType)
        {
            case ProtocolType.SC_MYCARDS:
                return DataTypeIndex.DTI_Card;
            case ProtocolType.SC_TROOPS:
                return DataTypeIndex.DTI_Troops;
            case ProtocolType.SC_SOLDIRES:
                return DataTypeIndex.DTI_Tech;
            case ProtocolType.SC_TRANING_CARD_INFO:
                return DataTypeIndex.DTI_TrainingCardUpdate;
            case ProtocolType.SC_RESERVED_ASSET:
                return DataTypeIndex.DTI_User;
        }
        return DataTypeIndex.DTI_Base_Assets;
    }

    /// <summary>
    /// A card event as the server sends it (SC_GAME_EVENT of type GE_Card): the operation, the
    /// card's guid, table id, level and advance level, then a stone index and value.
    /// </summary>
    public static GameEvent CardEvent(ECardOperation eOperation, int nGuid, int nCsvId, int nLevel, int nAdvLevel, int nIndex, int nValue)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = (int)ProtocolType.SC_CARD_EVENT;
        kEvent.intparam = new List<int>(new int[] { (int)eOperation, nGuid, nCsvId, nLevel, nAdvLevel, nIndex, nValue });
        return kEvent;
    }

    /// <summary>
    /// One card as the server lists it.
    /// </summary>
    public static OneCard OneCard(int nGuid, int nCsvId, int nLevel, int nAdvLevel)
    {
        OneCard kCard = new OneCard();
        kCard.guid = nGuid;
        kCard.cardID = nCsvId;
        kCard.caredLevel = nLevel;
        kCard.cardAdvLevel = nAdvLevel;
        kCard.arrStoneLevel = new List<int>(new int[] { 0, 0, 0, 0 });
        kCard.arrStoneStar = new List<int>(new int[] { 0, 0, 0, 0 });
        kCard.juexingTalent = new List<int>();
        return kCard;
    }
}

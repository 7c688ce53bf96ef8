using System;
using System.Collections.Generic;
using sanguoprotocol;

/// <summary>
/// What the tests of the shops, activities, production and dispatch share: a game event the
/// server pushes and the notices the game queues for the player.
/// </summary>
public static class ServerEvents
{
    public static void Push(GameRun kRun, int nEventType, params int[] arrInts)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = nEventType;
        kEvent.intparam = new List<int>(arrInts);
        kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kEvent);
    }

    public static void Push(GameRun kRun, EGameEvent eType, params int[] arrInts)
    {
        Push(kRun, (int)eType, arrInts);
    }

    /// <summary>
    /// Takes a notice out of the player's queue (a queued notice waits for its message box, a
    /// prefab): tells whether it was there.
    /// </summary>
    public static bool TakeNotice(string strNotice)
    {
        return SYSInfoSystem.Instance().m_kMessageBoxStringList.Remove(strNotice);
    }
}

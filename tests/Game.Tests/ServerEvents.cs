using System;
using System.Collections.Generic;
using sanguoprotocol;

/// <summary>
/// What the tests of the shops, activities, production and dispatch jobs share: a game event the
/// server pushes, the server's clock, and the notices the game queues for the player.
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
    /// The server's clock now (seconds since 1970), as the server tells it after the login.
    /// </summary>
    public static long SetServerTimeNow(GameRun kRun)
    {
        long nNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = GameMessageType.EGameEvent_ServerTime;
        kEvent.int64param = new List<long>(new long[] { nNow });
        kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kEvent);
        kRun.RunUntil(delegate() { return Math.Abs((long)Singleton<UT_TimeSystem>.Instance().GetServerTime() - nNow) < 5; });
        return nNow;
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

/*
 * Routes team-battle activity events to the matching screen based on the guild team-battle
 * system's room state, and joins the activity by sending its ID to the server.
 */
using System.Collections.Generic;
using sanguoprotocol;
using ProtoBuf;

public class SYSActivityTeamBattle : SYSAcivityBase
{
    public override void OnAcivityEvent(sanguoprotocol.GameEvent kGameEvent)
    {
        SCNotifyGlobalRoomInfo info = Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamInfo();
        // With no room info yet, the main team-battle screen is shown and no state is read.
        if (info == null)
        {
            Singleton<UIManager>.Instance().ShowTeamBattleUI();
            return;
        }

        int iIsOpen = Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamInfoState();
        switch (iIsOpen)
        {
            case (int)TeamBattleState.TBS_Preparing:
                Singleton<UIManager>.Instance().ShowTeamBattleUI();
                break;
            case (int)TeamBattleState.TBS_Finished:
                Singleton<UIManager>.Instance().ShowTeamBattleUI();
                break;
            // While queuing, the waiting-time view is shown and started from the room's match
            // start time; if the view or its script is absent, nothing further happens.
            case (int)TeamBattleState.TBS_Queuing:
                {
                    UnityEngine.GameObject go = Singleton<UIManager>.Instance().ShowWaitingTime();
                    if (go == null)
                        return;

                    UITeamBattleWaitTime script = go.GetComponent<UITeamBattleWaitTime>();
                    if (script == null)
                        return;

                    script.SetData(info.start_match_time, 0);
                    script.gameObject.SetActive(true);
                }
                break;
            // During a game no screen is opened here; an empty GameEvent asks the server for the
            // global war info.
            case (int)TeamBattleState.TBS_Gaming:
                {
                    GameEvent _info = new GameEvent();
                    Game.Instance().GetNetMsgSender().Send(_info, ProtocolType.CS_REQ_GLOBAL_WAR_INFO);
                }
                break;
        }

    }

    public override bool JoinIn()
    {
        // The payload carries only this activity's ID as its single int parameter.
        GameEvent evt = new GameEvent();
        evt.intparam = new List<int>();
        evt.intparam.Add(m_iAcivityID);
        Game.Instance().GetNetMsgSender().Send(evt, ProtocolType.CS_ACTIVITY_EVENT);
        return true;
    }
}

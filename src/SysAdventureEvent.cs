/*
 * Sends the player's choice to complete an event to the server and caches the event-show
 * notification that comes back, raising the player-data dirty flag so readers fetch it through
 * OnGetDispatchEventShow. Init must run first to register the receive handler.
 */
using sanguoprotocol;
using System.IO;

public class SysAdventureEvent : Singleton<SysAdventureEvent>
{
    private SCNotifyEventShow kEventShow;

    public void Init()
    {
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_NOTIFY_EVENT_SHOW, OnRecCompleteDispatchEvent);
    }

    // 选择了完成事件
    public void OnReqCompleteDispatchEvent(int nGuid, int nEventId)
    {
        CSReqCompleteEvent data = new CSReqCompleteEvent();
        data.event_owner = (uint)nGuid;
        data.post_event = (uint)nEventId;

        // A zero owner only logs a warning; the request is still sent.
        if (nGuid == 0)
        {
            UnityEngine.Debug.LogWarning("EventCardId = 0");
        }

        Game.Instance().GetNetMsgSender().Send(data, ProtocolType.CS_REQ_COMPLETE_EVENT);

        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_NOTIFY_EVENT_SHOW, 0.1f);
    }

    // 完成出发的事件继续
    public void OnRecCompleteDispatchEvent(int iMsgType, MemoryStream kStream)
    {
        // Replaces the previously cached notification; it becomes null if the stream deserializes
        // to another type, because of the as cast.
        kEventShow = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCNotifyEventShow)) as SCNotifyEventShow;

        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_DispatchCompleteEvent);
    }

    // 得到完成的事件
    public SCNotifyEventShow OnGetDispatchEventShow()
    {
        return kEventShow;
    }
}

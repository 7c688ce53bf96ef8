/*
 * Registers game event 32 and shows the event's first string parameter, read from PlayerData, as a
 * scrolling notice.
 */
using UnityEngine;
using ProtoBuf;
using sanguoprotocol;

/*
    循环滚动公告协议文档：Doc/6主城系统/走马灯公告/走马灯功能.txt
*/
public class SYSNoticeSystem : Singleton<SYSNoticeSystem>
{
    public SYSNoticeSystem()
    { }

    public void Init()
    {
        MessageDispatcher.Instance().RegeditEventFunc(32, OnNotice);
    }

    //公告通知消息 selfserver
    private void OnNotice()
    {
        GameEvent message = PlayerData.Instance().GetGameEvent();
        string msg = message.strparam[0];

        Singleton<UIManager>.Instance().ShowNoticeUI(msg);
    }
}

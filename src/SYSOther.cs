/*
 * Handles two server signals during character naming. Event 34 shows an invalid-name notice.
 * Message 30 carries the character-creation result: a result of 0 sends a CS_CHAR_ACTIVE message
 * filled from SDK data, and any other value shows a name-taken notice.
 */
using System.IO;
using ProtoBuf;
using sanguoprotocol;
using UnityEngine;

public class SYSOther : Singleton<SYSOther>
{
    public SYSOther()
    { }

    public void Init()
    {
        MessageDispatcher.Instance().RegeditEventFunc(34, OnEventInvalidName);
        MessageDispatcher.Instance().RegeditMsgFunc(30, OnCharCreateResult);
    }

    public void Update()
    {}

    // SceneType_Main
    void OnEventInvalidName()
    {
        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.InvalidName);
    }

    // S -> C
    // SceneType_NewRoleName
    void OnCharCreateResult(int iMsgType, MemoryStream kStream)
    {
        // The as-cast yields null on a type mismatch, which is logged and ignored.
        SCCreateCharResult kResult = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCCreateCharResult)) as SCCreateCharResult;
        if (kResult == null)
        {
            Debug.LogWarning("SCCreateCharResult parse error");
            return;
        }

        // Only 0 counts as success; every other result is reported as a duplicate name.
        if (kResult.result == 0)
        {
            CSCharActive kMessage = new CSCharActive();
            // Each SDK field falls back to a fixed placeholder when it is null or empty, so the
            // activation message never carries an empty string in these fields.
            kMessage.strSdkUid = !string.IsNullOrEmpty(Singleton<SdkInterface>.Instance().Data.SdkUId) ? 
                                  Singleton<SdkInterface>.Instance().Data.SdkUId : "unknown";
            kMessage.iPlayerId = PlayerData.Instance().GetPlayerID();
            kMessage.strSdkIpv4 = !string.IsNullOrEmpty(Singleton<SdkInterface>.Instance().Data.SdkIpv4) ? 
                                   Singleton<SdkInterface>.Instance().Data.SdkIpv4 : "127.0.0.1";
            kMessage.strSdkUname = !string.IsNullOrEmpty(Singleton<SdkInterface>.Instance().Data.SdkUname) ? 
                                    Singleton<SdkInterface>.Instance().Data.SdkUname : "unknown";
            kMessage.strIsNew = !string.IsNullOrEmpty(Singleton<SdkInterface>.Instance().Data.SdkIsNewUser) ? 
                                 Singleton<SdkInterface>.Instance().Data.SdkIsNewUser : "unknown";
            
            Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CS_CHAR_ACTIVE);
        } else {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.PlayerNameExsit);
        }
    }
}

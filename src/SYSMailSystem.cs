/*
 * Keeps a client-side cache of mail records keyed by numeric mail ID, filled and edited by
 * handlers that Init registers: message 350 (mail list), 352 (detail of one mail), 321 (read) and
 * 322 (attachment claimed), plus game event 103 (removal). Each handler that touches the cache
 * increments m_nDirty, and the detail, read and claim handlers also increment m_nDetailDirty.
 * These counters only grow, so a reader can compare the current value with one it saw earlier to
 * detect a change. OnPlayerEnter empties the cache, while GetMailInfo and GetMailAttachmentById
 * turn cached records and CSV rows into display text and rewards.
 */
using System;
using System.Linq;
using System.IO;
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;

/*
    协议文档：Doc/system/mail/mailprotocol.txt
    附件类型表：CSVMailAttachment

    1.因为有些邮件是发给个人的,有的是发给全区的所以:
    Get* 不走服务器,直接读网络消息
    Del* 走服务器,服务器通过Event发消息过来

    私有消息:
        350：list<MailData> 当发送GameEvent EventType_MailAssets 请求后 收到的包
        352：MailData 当发送GameEvent EventType_MailSwitchByIndex 请求后 收到的详细包
        322：接受服务器返回 领取附件成功 MailEvent EventType_GetMailAttach
        321：接受 服务器返回 获取附件成功 MailEvent EventType_ReadMail


    公有消息:
        103：从服务器删除邮件 (intparam 为邮件ID列表, strparam 为邮件GUID)
*/

public class SYSMailSystem : Singleton<SYSMailSystem>
{
    public SYSMailSystem()
    { }

    /// <summary>
    /// Must run before server traffic arrives. Event 103 is registered on the event route with no
    /// stream, so its handler reads the event from PlayerData; the four messages are registered on
    /// the message route and each receives the raw stream.
    /// </summary>
    public void Init()
    {
        //公有的
        MessageDispatcher.Instance().RegeditEventFunc(103, OnMailRemove);

        //私有的
        MessageDispatcher.Instance().RegeditMsgFunc(350, OnMailAessetUpdate);
        MessageDispatcher.Instance().RegeditMsgFunc(352, OnMailDetailInfoUpdate);
        MessageDispatcher.Instance().RegeditMsgFunc(321, OnMailMailRead);
        MessageDispatcher.Instance().RegeditMsgFunc(322, OnMailMailGetAffix);
    }

    public void OnPlayerEnter()
    {
        // Only the cache is emptied; m_kSelect and both dirty counters keep their values across
        // player entry.
        m_kMailAsset.Clear();
    }

    //更新邮件列表
    public void OnMailAessetUpdate(int iMsgType, MemoryStream kStream)
    {
        Debug.Log("OnMailAessetUpdate");
        // The as-cast yields null when the deserializer returns anything other than a
        // MailDataList, which leads to the null branch below.
        MailDataList message = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(MailDataList)) as MailDataList;
        if (null != message && null != message.mail)
        {
            foreach (MailData iter in message.mail)
            {
                // This is an upsert by ID: entries in the packet overwrite cached ones, and cached
                // mails absent from the packet stay, so the list is merged, not replaced. If the
                // packet repeats an ID, the last one wins.
                m_kMailAsset[(int)iter.iMailID] = iter;
            }

            // Incremented once per packet, whatever the mail count, and not incremented for a null
            // packet.
            m_nDirty++;
            Debug.Log("OnMailAessetUpdate count:" + message.mail.Count);
        }
        else
        {
            Debug.Log("OnMailAessetUpdate null.");
        }
    }

    //若当前页面有邮件被选中，服务器会发回邮件详细信息
    public void OnMailDetailInfoUpdate(int iMsgType, MemoryStream kStream)
    {
        Debug.Log("OnMailDetailInfoUpdate");
        MailData message = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(MailData)) as MailData;
        if (null != message)
        {
            m_kMailAsset[(int)message.iMailID] = message;
            // The detail record is both the cache entry and the selection, so later flag edits
            // made through findMail are also visible through GetSelect.
            m_kSelect = message;

            m_nDetailDirty++;

            // The list counter is bumped as well because the detail record replaces the list
            // entry.
            m_nDirty++;

            Debug.Log("OnMailDetailInfoUpdate " + message.iMailID);
        }
        else
        {
            Debug.Log("OnMailDetailInfoUpdate null.");
        }
    }

    /// <summary>
    /// Linear scan over the cached values that returns the first mail with this GUID, or null.
    /// </summary>
    private MailData findMail(string guid)
    {
        foreach (MailData iter in m_kMailAsset.Values)
        {
            if (iter.strMailGUID == guid)
            {
                return iter;
            }
        }

        return null;
    }

    /// <summary>
    /// Resolves the GUID to its mail ID, then removes that key; does nothing when no mail matches.
    /// </summary>
    private void removeMailByGUID(string guid)
    {
        MailData iter = findMail(guid);
        if (null != iter)
        {
            m_kMailAsset.Remove((int)iter.iMailID);
        }
    }

    //打开一封邮件，读取附件，服务器标记该邮件
    public void OnMailMailRead(int iMsgType, MemoryStream kStream)
    {
        GameEvent message = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (null != message)
        {
            if (null != message.strparam && message.strparam.Count > 0)
            {
                // Only the first string parameter is used, as the mail GUID.
                MailData data = findMail(message.strparam[0]);
                if (null != data)
                {
                    data.iReadFlag = 1;
                }

                // Both counters are bumped even when the GUID matched no cached mail.
                m_nDetailDirty++;

                m_nDirty++;
            }
        }
    }

    //从一封邮件中 [领取附件] 服务器标记该邮件
    public void OnMailMailGetAffix(int iMsgType, MemoryStream kStream)
    {
        GameEvent message = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (null != message)
        {
            if ((null != message.strparam && message.strparam.Count > 0)
                && (null != message.intparam && message.intparam.Count > 0))
            {
                MailData data = findMail(message.strparam[0]);
                if (null != data)
                {
                    // The first int parameter is stored as the gain flag as received.
                    int flag = message.intparam[0];
                    data.iGainFlag = flag;
                }

                m_nDetailDirty++;

                m_nDirty++;
            }
        }
    }

    /* 其他系统发送的公共消息 */

    //删除一些邮件 selfServer
    public void OnMailRemove()
    {
        // The event comes from PlayerData rather than from a stream, matching the event route used
        // in Init.
        GameEvent message = PlayerData.Instance().GetGameEvent();
        if (null != message)
        {
            if (null != message.intparam)
            {
                foreach (int iter in message.intparam)
                {
                    // Each int parameter is a mail ID; Dictionary.Remove returns false and changes
                    // nothing for an ID that is not cached.
                    m_kMailAsset.Remove(iter);//把集合中使用特定键存储的值移除
                }
                // Bumped once whenever the ID list exists, even if it is empty.
                m_nDirty++;
            }

            if (null != message.strparam && message.strparam.Count > 0)
            {
                // Only the first GUID is removed; m_kSelect is left as it is.
                removeMailByGUID(message.strparam[0]);
                m_nDirty++;
            }
        }
    }


    private bool _isEmptyString(string str)
    {
        return null == str || 0 == str.Length;
    }

    //1.若邮件从服务器传回的数据中 发件人 和 邮件标题 和 邮件内容 三项为空，则显示传发件人表示和邮件模板表示的内容
    //2.若邮件从服务器传回的数据中 发件人 和 邮件标题 和 邮件内容 三项有 任何一项 不为空，则用传回的内容填充，
    //  除此之外，要把 “\n” 转化为 Enviroment.NewLine
    public bool GetMailInfo(int mailID, out string strSenderName, out string strTitle, out string strContent)
    {
        strSenderName = string.Empty;
        strTitle = string.Empty;
        strContent = string.Empty;

        MailData data = GetMail(mailID);
        if (null == data)
        {
            return false;
        }

        // The template is used only when all three fields are empty. If any one is set, all three
        // come from the server as is, so a mail with a title but no sender yields an empty sender.
        if (_isEmptyString(data.strFromName) && _isEmptyString(data.strTitle) && _isEmptyString(data.strText))
        {
            // iFormIndex is the CSVMail row key; when there is no row the method returns false
            // with all three outputs still empty.
            CSVMail.Item item = CSVMail.Instance().GetItem(data.iFormIndex);
            if (null == item)
            {
                return false;
            }
            strSenderName = item.strSendName;
            strTitle = item.strTitle;
            strContent = item.strText;
        }
        else
        {
            strSenderName = data.strFromName;
            strTitle = data.strTitle;
            strContent = data.strText;
            // Turns each literal two-character backslash-n sequence into the platform newline;
            // template text is not converted.
            strContent = strContent.Replace("\\n", Environment.NewLine);
        }

        return true;
    }

    public Dictionary<int, MailData> GetMails()
    {
        // Returns the cache dictionary itself, so any change the caller makes alters the cache.
        return m_kMailAsset;
    }

    public MailData GetMail(int id)
    {
        // Returns null for an unknown ID.
        if (m_kMailAsset.ContainsKey(id))
        {
            return m_kMailAsset[id];
        }
        return null;
    }

    public MailData GetSelect()
    {
        return m_kSelect;
    }

    public void SetSelect(MailData data)
    {
        m_kSelect = data;
    }

    //邮件列表的更新计数
    public int GetDirty()
    {
        return m_nDirty;
    }

    //详情界面的更新计数
    public int GetDetailDirty()
    {
        return m_nDetailDirty;
    }

    public List<ResData> GetMailAttachmentById(int nMailId)
    {
        List<ResData> kDatas = new List<ResData>();

        // The argument is used as a CSVMail row key, the same table GetMailInfo indexes with
        // iFormIndex, and an unknown key yields an empty list.
        CSVMail.Item csvMailItem = CSVMail.Instance().GetItem(nMailId);
        if (null == csvMailItem)
        {
            return kDatas;
        }

        int nType = csvMailItem.nAttachmentType;

        // Every attachment row whose nType equals the template's attachment type adds one reward,
        // in the dictionary's enumeration order.
        foreach (var kPair in CSVMailAttachment.Instance().m_kItems)
        {
            var kItem = kPair.Value;
            if (kItem.nType == nType)
            {
                // Each row is formatted into a reward string by SYSInfoSystem, then parsed back
                // into a ResData.
                string strFormatReward = SYSInfoSystem.Instance().FormatReward(kItem.nGoodsType.ToString(), kItem.nGoodsCount.ToString(), kItem.sParam);
                ResData kResData = SYSInfoSystem.Instance().FillResData(strFormatReward);
                kDatas.Add(kResData);
            }
        }

        return kDatas;
    }

    /// <summary>
    /// Keyed by iMailID cast to int.
    /// </summary>
    private Dictionary<int, sanguoprotocol.MailData> m_kMailAsset = new Dictionary<int, sanguoprotocol.MailData>();
    private int m_nDirty;
    private int m_nDetailDirty;
    private sanguoprotocol.MailData m_kSelect;                          //当前操作的邮件是哪个
} 

/*
 * Turns outgoing objects into framed messages for NetConnector: each object is serialized,
 * prefixed with the ten-byte header that NetReciever parses, and written in a single Send.
 * SetConnector must be called before any Send, and nothing is built while the connector reports no
 * link.
 */
using UnityEngine;
using System;
using System.Net;

public class NetSender
{
    NetConnector m_kConnector;

    sanguoSerializer m_kSerializer;

    public NetSender()
    {
        m_kSerializer = new sanguoSerializer();
    }

    public void SetConnector(NetConnector rConnector)
    {
        m_kConnector = rConnector;
    }

    public void Update()
    {

    }

    public void Send(object kObj, ProtocolType eType)
    {
        Send(kObj, (int)eType);
    }

    public void Send(object kObj, int eType)
    {
        if (!m_kConnector.IsConnected())
            return;

        System.IO.MemoryStream msSend = new System.IO.MemoryStream();
        m_kSerializer.Serialize(msSend, kObj);

        // The length counts header plus payload and is cast to 16 bits; e.g. a 30-byte payload
        // gives 40.
        Int16 l = IPAddress.HostToNetworkOrder((short)(msSend.Length + 10));
        byte[] len = System.BitConverter.GetBytes(l);
        //CRC
        Int16 crc = IPAddress.HostToNetworkOrder((short)eType);
        byte[] crc_b = System.BitConverter.GetBytes(crc);

        //UID
        int i = IPAddress.HostToNetworkOrder(Game.Instance().m_iUID);
        byte[] uid = System.BitConverter.GetBytes(i);

        byte[] sendBuf = new byte[10 + msSend.Length];
        len.CopyTo(sendBuf, 0);//2字节长度
        crc_b.CopyTo(sendBuf, 4);//2字节CRC
        uid.CopyTo(sendBuf, 4 + 2);//4字节，uid,indx 6
        // GetBuffer can return an array longer than the data, so only msSend.Length bytes are
        // copied.
        System.Array.Copy(msSend.GetBuffer(), 0, sendBuf, 10, msSend.Length);
        m_kConnector.Send(sendBuf, sendBuf.Length);
    }

    public void Send(string strMsg)
    {
        if (!m_kConnector.IsConnected())
            return;

        // Sends the raw text without a header, encoded with the platform's default encoding.
        byte[] sendBuf = System.Text.Encoding.Default.GetBytes(strMsg);
        m_kConnector.Send(sendBuf, sendBuf.Length);
    }

}

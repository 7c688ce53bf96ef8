/*
 * Maintains one TCP link to a server. ConnectHost opens it synchronously and starts a chain of
 * asynchronous reads. Their callback, DoRead, runs off the main thread and hands each chunk to the
 * attached NetReciever, while Send writes bytes synchronously. Update must be called each frame:
 * it sends a heartbeat frame when nothing has been sent for NetworkDef.ms_fHeartBeatTime seconds,
 * and it refreshes per-second, per-minute and total traffic figures shown through DebugOutput.
 * Disconnect and a lost link both close the socket and put a fresh TcpClient in its place.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// Pairs a byte array with the count of valid bytes at its front; m_nBytes, not the array length,
/// marks where the data ends.
/// </summary>
public class NetBuffer
{
    public int m_nBytes = 0;
    public byte[] m_bytes = new byte[NetworkDef.ms_nBufferSize];
}

public class NetConnector
{
    /// <summary>
    /// Reused by every read, so its contents last only until the next BeginRead; DoRead copies them
    /// into the receiver before that.
    /// </summary>
    NetBuffer m_kReadBuffer;
    TcpClient m_kSocket;
    NetReciever m_kReciever;
    public string m_strError = string.Empty;
    public bool m_bConnect = false;
    /// <summary>
    /// Set by Disconnect so that a close it caused does not report a lost connection; cleared by a
    /// successful ConnectHost.
    /// </summary>
    bool m_bPDisconnect = false;
    /// <summary>
    /// Stays -1 until the first successful Send, so no heartbeat goes out before the client has
    /// sent anything.
    /// </summary>
    float m_fLastMsgSendTime = -1f;

    
    /// <summary>
    /// Running byte totals, added to by DoRead and Send; the rate fields below are the differences
    /// between these totals and snapshots taken at the previous sample.
    /// </summary>
    int m_nRecTotalBytes = 0;
    int m_nSendTotalBytes = 0;

    float m_fPrelogTime = 0.0f;
    float m_fPrelogTimeMinute = 0.0f;

    int m_nRecBytePerSecond = 0;
    int m_nSendBytePerSecond = 0;
    int m_nRecPrelogByteSecond = 0;
    int m_nSendPrelogByteSecond = 0;

    int m_nRecBytePerMinute = 0;
    int m_nSendBytePerMinute = 0;
    int m_nRecPrelogByteMinute = 0;
    int m_nSendPrelogByteMinute = 0;

    string m_strSecondLog = string.Empty;
    string m_strMinuteLog = string.Empty;

    public NetConnector()
    {
        m_kReadBuffer = new NetBuffer();
        m_kSocket = new TcpClient();

        m_bConnect = false;
        m_fLastMsgSendTime = -1f;
    }

    public bool IsConnected()
    {
        return m_bConnect;
    }

    public void Disconnect()
    {
        m_bPDisconnect = true;
        m_bConnect = false;
        // Replacing the client means that a callback for a read started before this sees a
        // different socket and returns.
        m_kSocket.Close();
        m_kSocket = new TcpClient();
    }

    public bool ConnectHost(string strIP, int nPort)
    {
        // An already open link counts as success, and no second read chain is started.
        if (m_kSocket.Connected)
            return true;
        try
        {
            // Blocks the calling thread until the link is made or fails; any failure returns false
            // before the flags are touched.
            m_kSocket.Connect(strIP, nPort);
        }
        catch (Exception)
        {
            return false;
        }

        m_bConnect = true;
        m_bPDisconnect = false;
        // The socket itself is passed as the async state, which DoRead compares to tell reads on
        // this link from reads on an earlier one.
        m_kSocket.GetStream().BeginRead(m_kReadBuffer.m_bytes, 0, NetworkDef.ms_nBufferSize, new AsyncCallback(DoRead), m_kSocket);
        return true;
    }

    public void Update()
    {
        HeartBeat();
        rateLog();
    }

    void rateLog()
    {
        // Runs at most once per frame, once a second or more has passed since the last sample;
        // e.g. a receive total of 5120 against a snapshot of 4096 gives 1024 bytes, shown as
        // 1KB/s.
        if (m_fPrelogTime <= Time.realtimeSinceStartup - 1f)
        {
            secondSample();
            updateSecondLog();
            m_fPrelogTime = Time.realtimeSinceStartup;       
        }
       
            
        if (m_fPrelogTimeMinute <= Time.realtimeSinceStartup - 60f)
        {
            minuteSample();
            updateMinuteLog();
            m_fPrelogTimeMinute = Time.realtimeSinceStartup;
        }
        string totalLog = "total recieve: " + m_nRecTotalBytes / 1024f + "KB\n" + "total send: " + m_nSendTotalBytes / 1024f + "KB";
        // The combined text is rebuilt and posted on every call, even when neither sample ran.
        Singleton<DebugOutput>.Instance().MiniLog(m_strSecondLog + "\n" + m_strMinuteLog + "\n" + totalLog);
    }

    void secondSample()
    {
        m_nRecBytePerSecond = m_nRecTotalBytes - m_nRecPrelogByteSecond;
        m_nRecPrelogByteSecond = m_nRecTotalBytes;
        m_nSendBytePerSecond = m_nSendTotalBytes - m_nSendPrelogByteSecond;
        m_nSendPrelogByteSecond = m_nSendTotalBytes;
    }
    void updateSecondLog()
    {
        m_strSecondLog = "recieve:" + m_nRecBytePerSecond / 1024f + "KB/s" + "\n" + "send:" + m_nSendBytePerSecond / 1024f + "KB/s";
    }
    void minuteSample()
    {
        m_nRecBytePerMinute = m_nRecTotalBytes - m_nRecPrelogByteMinute;
        m_nRecPrelogByteMinute = m_nRecTotalBytes;
        m_nSendBytePerMinute = m_nSendTotalBytes - m_nSendPrelogByteMinute;
        m_nSendPrelogByteMinute = m_nSendTotalBytes;
    }
    void updateMinuteLog()
    {
        m_strMinuteLog = "recieve:" + m_nRecBytePerMinute / 1024f + "KB/m" + "\n" + "send:" + m_nSendBytePerMinute / 1024f + "KB/m";
    }

    public void Logout()
    {
        SYSServerSystem.Instance().LoginOutServer();
    }

    public void SetReciever(NetReciever rReciever)
    {
        m_kReciever = rReciever;
    }

    void DoRead(IAsyncResult ar)
    {
        // A read begun on a link since closed (Disconnect, then a new ConnectHost) is not this
        // link's: taking it as this link's end would drop the new link.
        if (ar.AsyncState != m_kSocket)
        {
            return;
        }

        try
        {
            int nBytesRead = m_kSocket.GetStream().EndRead(ar);
            // A read of zero bytes means the server closed its end.
            if (nBytesRead < 1)
            {
                OnDisconncet();
                return;
            }

            m_kReadBuffer.m_nBytes = nBytesRead;
            
            // Drains bytes already waiting on the stream synchronously, stopping when the buffer
            // is full, so one hand-off to the receiver can carry several arrivals.
            while (m_kReadBuffer.m_nBytes < NetworkDef.ms_nBufferSize && m_kSocket.GetStream().DataAvailable)
            {
                int nBytesRead_other = m_kSocket.GetStream().Read(m_kReadBuffer.m_bytes, m_kReadBuffer.m_nBytes, NetworkDef.ms_nBufferSize - m_kReadBuffer.m_nBytes);
                m_kReadBuffer.m_nBytes += nBytesRead_other;
            }

            m_nRecTotalBytes += m_kReadBuffer.m_nBytes;
            // Must happen before the next BeginRead, because that read writes into the same array.
            m_kReciever.CopyBuffer(m_kReadBuffer);
            
            m_kSocket.GetStream().BeginRead(m_kReadBuffer.m_bytes, 0, NetworkDef.ms_nBufferSize, new AsyncCallback(DoRead), m_kSocket);
        }
        catch
        {
            // Any failure while reading or handing off, including a closed stream, ends the link.
            m_strError = "Disconnected";
            OnDisconncet();
        }
    }

    public void Send(byte[] sendBuf, int iSize)
    {
        if (!m_bConnect)
            return;
        // A stream that cannot be written marks the link down but leaves the socket open.
        if (!m_kSocket.GetStream().CanWrite)
        {
            Debug.LogError("Can not send message. net close");
            m_bConnect = false;
            return;
        }
        try
        {
            m_kSocket.GetStream().Write(sendBuf, 0, iSize);
            m_kSocket.GetStream().Flush();
            // Resets the heartbeat timer, so heartbeats go out only while the client is otherwise
            // silent.
            m_fLastMsgSendTime = Time.realtimeSinceStartup;

            m_nSendTotalBytes += iSize;
        }
        catch (Exception)
        {
            // A failed write only clears the flag; the socket and read chain stay as they are, and
            // later Sends return early.
            m_bConnect = false;
        }
        
    }

    void OnDisconncet()
    {
        Debug.LogError("server closed");
        
        m_bConnect = false;
        m_kSocket.Close();
        m_kSocket = new TcpClient();
        // Only closes that Disconnect did not cause are reported to Game.
        if(!m_bPDisconnect)
            Game.Instance().OnConnectionLost();
    }

    void LogBin(byte[] sendBuf)
    {
        string strLog = string.Empty;
        for (int i = 0; i < sendBuf.Length; i++)
        {
            strLog += " "+BitConverter.ToString(sendBuf, i, 1);
        }
        Debug.Log("SendMsg Detail " + strLog);
    }

    void HeartBeat()
    {
        if (m_fLastMsgSendTime < 0f)
            return;
        // Because Send refreshes m_fLastMsgSendTime, each heartbeat sent here holds off the next
        // one for another full interval.
        if (Time.realtimeSinceStartup - m_fLastMsgSendTime > NetworkDef.ms_fHeartBeatTime)
        {
            // Builds the same ten-byte header that NetSender uses, with no payload, so the length
            // field of 10 covers the header alone.
            Int16 l = IPAddress.HostToNetworkOrder((short)10);
            byte[] len = BitConverter.GetBytes(l);
            //CRC
            short crc = IPAddress.HostToNetworkOrder((short)17);
            byte[] crc_b = BitConverter.GetBytes(crc);

            //UID
            int i = IPAddress.HostToNetworkOrder(Game.Instance().m_iUID);
            byte[] uid = BitConverter.GetBytes(i);

            // Bytes 2 and 3 stay zero, because the two-byte length fills only the front of a
            // four-byte slot.
            byte[] sendBuf = new byte[4 + 2 + 4];
            len.CopyTo(sendBuf, 0);
            crc_b.CopyTo(sendBuf, 4);
            uid.CopyTo(sendBuf, 4 + 2);
            Send(sendBuf, sendBuf.Length);
            
        }
       
    }
}

/*
 * Collects raw bytes handed over from the connector's read thread into one buffer that can grow.
 * When Update is called on the main thread, it splits those bytes into frames and passes each
 * payload stream, with its message type, to MessageDispatcher. The copy-in methods and the parser
 * take the same lock, so no bytes are appended while frames are being read out. A frame starts
 * with a ten-byte header: a big-endian 16-bit total length at offset 0, a 16-bit message type at
 * offset 4 and four more bytes, then the payload. An incomplete frame is kept at the front of the
 * buffer for a later Update.
 */
using UnityEngine;
using System;
using System.Net;
using System.IO;

public class NetReciever
{

    object m_kLock;
    public NetBuffer m_kBuffer;

    public NetReciever()
    {
        m_kLock = new object();
        m_kBuffer = new NetBuffer();
    }
    
    /// <summary>
    /// One serializer is shared by all callers of the static Deserialize; the result is null when
    /// the decoded object is not a T.
    /// </summary>
    public static sanguoSerializer m_kSerializer = new sanguoSerializer();
    public static void Deserialize<T>(System.IO.MemoryStream kStream, ref T protoObj) where T : class
    {
        protoObj = m_kSerializer.Deserialize(kStream, null, typeof(T)) as T;
    }

    public void Update()
    {
        GetMessage();
    }

    public void SetConnector(NetConnector rConnector)
    {
    }

    
    public void CopyBuffer(NetBuffer kResBuffer)
    {
        lock (m_kLock)
        {
            if (m_kBuffer.m_nBytes == 0)
            {
                // Copies the whole source array, not just its valid bytes; m_nBytes records only
                // the valid count.
                kResBuffer.m_bytes.CopyTo(m_kBuffer.m_bytes, 0);
                m_kBuffer.m_nBytes = kResBuffer.m_nBytes;
            }
            else if (kResBuffer.m_nBytes + m_kBuffer.m_nBytes > m_kBuffer.m_bytes.Length)
            {
                // Data that would overflow grows the buffer, so no bytes are lost from the
                // stream.
                Debug.Log("Reciever Buffer Full!");
                // Doubles the capacity or grows to exactly what is needed, whichever is larger: an
                // array of length 100 holding 80 bytes, with 50 incoming, grows to max(200, 130) =
                // 200.
                byte[] kGrown = new byte[Math.Max(m_kBuffer.m_bytes.Length * 2, kResBuffer.m_nBytes + m_kBuffer.m_nBytes)];
                Array.Copy(m_kBuffer.m_bytes, 0, kGrown, 0, m_kBuffer.m_nBytes);
                Array.Copy(kResBuffer.m_bytes, 0, kGrown, m_kBuffer.m_nBytes, kResBuffer.m_nBytes);
                m_kBuffer.m_bytes = kGrown;
                m_kBuffer.m_nBytes += kResBuffer.m_nBytes;
            }
            else
            {
                Array.Copy(kResBuffer.m_bytes, 0, m_kBuffer.m_bytes, m_kBuffer.m_nBytes, kResBuffer.m_nBytes);
                m_kBuffer.m_nBytes += kResBuffer.m_nBytes;
            }
        }
    }
    
    public void CopyBuffer( byte[] btArray, int nSize )
    {
        lock (m_kLock)
        {
            if (m_kBuffer.m_nBytes == 0)
            {
                btArray.CopyTo(m_kBuffer.m_bytes, 0);
                m_kBuffer.m_nBytes = nSize;
            }
            else if (nSize + m_kBuffer.m_nBytes > m_kBuffer.m_bytes.Length)
            {
                // Unlike the other overload, this one stores no overflowing data; it returns with
                // the buffer unchanged.
                Debug.Log("Reciever Buffer Full!");
                return;
            }
            else
            {
                Array.Copy(btArray, 0, m_kBuffer.m_bytes, m_kBuffer.m_nBytes, nSize);
                m_kBuffer.m_nBytes += nSize;
            }
        }
    }

    void GetMessage()
    {
        if (m_kBuffer == null || m_kBuffer.m_nBytes <= 0)
            return;
        lock (m_kLock)
        {
            ParseBytes();
        }
    }

    void ParseBytes()
    {
        int nCurrent = 0;
        while (nCurrent < m_kBuffer.m_nBytes)
        {
            int nRemainLength = m_kBuffer.m_nBytes - nCurrent;
            // Fewer than ten bytes cannot hold a header, so they wait for more data.
            if (nRemainLength < 10)
            {
                keepRemain(nCurrent);
                return;
            }

            Int16 nLength = BitConverter.ToInt16(m_kBuffer.m_bytes, nCurrent);
            nLength = IPAddress.NetworkToHostOrder(nLength);

            // The length is read as a signed value, so a frame over 32767 bytes comes out negative
            // and lands here, along with lengths below ten or above the buffer size; every
            // buffered byte is then dropped.
            if (nLength < 10 || nLength > m_kBuffer.m_bytes.Length)
            {
                Debug.LogError("Invalid message length:" + nLength);
                m_kBuffer.m_nBytes = 0;
                return;
            }

            // E.g. 25 buffered bytes holding a 15-byte frame and then a frame of length 20: after
            // the first frame 10 bytes remain, fewer than 20, so keepRemain(15) shifts them to the
            // front and m_nBytes becomes 10.
            if (nRemainLength < nLength)
            {
                keepRemain(nCurrent);
                return;
            }
          

            Int16 nCRC = BitConverter.ToInt16(m_kBuffer.m_bytes, nCurrent + 4);
            //把低位转置一下
            nCRC = IPAddress.NetworkToHostOrder(nCRC);

            // The stream shares the buffer array, so ProcessMsg must read it before anything moves
            // those bytes, and the lock ensures nothing does.
            MemoryStream kMs = new MemoryStream(m_kBuffer.m_bytes, nCurrent + 10, nLength - 10);//先传入nCurrent
            nCurrent += nLength;//nCurrent变更
            try
            {
                // A failing handler is logged, and parsing moves on to the next frame.
                ProcessMsg(kMs, nCRC);
            }
            catch (Exception err)
            {
                Debug.LogError("Msgtype:" + nCRC + " error:" + err);
            }

        }
        m_kBuffer.m_nBytes = 0;
    }

    void keepRemain(int nCurrent)
    {
        // With nothing consumed, the partial frame is already at the front.
        if (nCurrent != 0)
        {
            Array.Copy(m_kBuffer.m_bytes, nCurrent, m_kBuffer.m_bytes, 0, m_kBuffer.m_bytes.Length - nCurrent);
            m_kBuffer.m_nBytes -= nCurrent;
        }
    }

    void LogBin(int iIndex, int nMsgSize)
    {
        Debug.Log("Msg Detail Length" + nMsgSize);
        string strLog = string.Empty;
        for (int i = iIndex; i <= nMsgSize; i++)
        {
            strLog += " " + BitConverter.ToString(m_kBuffer.m_bytes, i, 1);
        }
        Debug.Log("Msg Detail " + strLog);
    }


    void ProcessMsg(System.IO.MemoryStream kStream, int eType)
    {
        MessageDispatcher.Instance().ProcessMsg(eType, kStream);
    }
}

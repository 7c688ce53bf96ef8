// Stand-in for the game server (not the server): the game port. It takes the client's frames as
// NetSender writes them (2-byte big-endian total length including the 10-byte header, 2 unused
// bytes, 2-byte big-endian type at +4, 4-byte uid at +6, protobuf body from +10), logs each with its
// type and decoded message, and sends back, in the same format, what the scenario says for the
// connection and for each type received.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class FrameServer
{
    const int HEADER_SIZE = 10;
    const int MAX_FRAME_SIZE = 32767;

    Scenario m_kScenario;
    TcpListener m_kListener;
    sanguoSerializer m_kSerializer = new sanguoSerializer();
    int m_nClients = 0;
    List<NetworkStream> m_kStreams = new List<NetworkStream>();
    List<KeyValuePair<int, object>> m_kReceived = new List<KeyValuePair<int, object>>();

    /// <summary>
    /// Every frame received so far: its type and its decoded message (null when it had no body or
    /// could not be read).
    /// </summary>
    public List<KeyValuePair<int, object>> Received()
    {
        lock (m_kReceived)
        {
            return new List<KeyValuePair<int, object>>(m_kReceived);
        }
    }

    /// <summary>
    /// Sends a message to every connected client, as the server does with what nobody asked for.
    /// </summary>
    public void Push(int nType, object kMessage)
    {
        List<NetworkStream> kStreams;
        lock (m_kStreams)
        {
            kStreams = new List<NetworkStream>(m_kStreams);
        }
        foreach (NetworkStream kStream in kStreams)
        {
            Write(kStream, 0, nType, Scenario.ProtocolName(nType), kMessage);
        }
    }

    public FrameServer(Scenario kScenario, int nPort)
    {
        m_kScenario = kScenario;
        m_kListener = new TcpListener(IPAddress.Loopback, nPort);
    }

    public void Start()
    {
        m_kListener.Start();
        Thread kThread = new Thread(AcceptLoop);
        kThread.IsBackground = true;
        kThread.Start();
    }

    public void Stop()
    {
        m_kListener.Stop();
    }

    void AcceptLoop()
    {
        while (true)
        {
            TcpClient kClient;
            try
            {
                kClient = m_kListener.AcceptTcpClient();
            }
            catch (SocketException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            int nClient = Interlocked.Increment(ref m_nClients);
            Thread kThread = new Thread(delegate() { Serve(kClient, nClient); });
            kThread.IsBackground = true;
            kThread.Start();
        }
    }

    void Serve(TcpClient kClient, int nClient)
    {
        Log.Write("game", "client " + nClient + " connected from " + kClient.Client.RemoteEndPoint);
        NetworkStream kStream = kClient.GetStream();
        lock (m_kStreams)
        {
            m_kStreams.Add(kStream);
        }
        try
        {
            foreach (ScenarioReply kReply in m_kScenario.m_kOnConnect)
            {
                Send(kStream, nClient, kReply, null);
            }

            byte[] kBuffer = new byte[2 * (MAX_FRAME_SIZE + 1)];
            int nBytes = 0;
            while (true)
            {
                int nRead = kStream.Read(kBuffer, nBytes, kBuffer.Length - nBytes);
                if (nRead <= 0)
                {
                    break;
                }
                nBytes += nRead;
                nBytes = TakeFrames(kStream, nClient, kBuffer, nBytes);
            }
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        lock (m_kStreams)
        {
            m_kStreams.Remove(kStream);
        }
        kClient.Close();
        Log.Write("game", "client " + nClient + " disconnected");
    }

    /// <summary>
    /// Handles every whole frame at the start of the buffer and moves the rest to its start;
    /// returns how many bytes are left.
    /// </summary>
    int TakeFrames(NetworkStream kStream, int nClient, byte[] kBuffer, int nBytes)
    {
        int nCurrent = 0;
        while (nBytes - nCurrent >= HEADER_SIZE)
        {
            int nLength = (kBuffer[nCurrent] << 8) | kBuffer[nCurrent + 1];
            if (nLength < HEADER_SIZE || nLength > MAX_FRAME_SIZE)
            {
                // Not a frame (the plain-text forward header some channels send first, or noise):
                // logged as text and dropped.
                Log.Write("game", "client " + nClient + " sent " + (nBytes - nCurrent) + " bytes that are no frame: "
                    + System.Text.Encoding.UTF8.GetString(kBuffer, nCurrent, Math.Min(nBytes - nCurrent, 80)).Replace("\r", "\\r").Replace("\n", "\\n"));
                return 0;
            }
            if (nBytes - nCurrent < nLength)
            {
                break;
            }
            int nType = (short)((kBuffer[nCurrent + 4] << 8) | kBuffer[nCurrent + 5]);
            int nUid = (kBuffer[nCurrent + 6] << 24) | (kBuffer[nCurrent + 7] << 16) | (kBuffer[nCurrent + 8] << 8) | kBuffer[nCurrent + 9];
            byte[] kBody = new byte[nLength - HEADER_SIZE];
            Array.Copy(kBuffer, nCurrent + HEADER_SIZE, kBody, 0, kBody.Length);
            nCurrent += nLength;
            OnFrame(kStream, nClient, nType, nUid, kBody);
        }
        Array.Copy(kBuffer, nCurrent, kBuffer, 0, nBytes - nCurrent);
        return nBytes - nCurrent;
    }

    void OnFrame(NetworkStream kStream, int nClient, int nType, int nUid, byte[] kBody)
    {
        object kMessage = Decode(nType, kBody);
        lock (m_kReceived)
        {
            m_kReceived.Add(new KeyValuePair<int, object>(nType, kMessage));
        }
        Log.Write("game", "client " + nClient + " <- " + nType + " " + Scenario.ProtocolName(nType) + " uid " + nUid
            + " (" + kBody.Length + " bytes) " + (kMessage != null ? m_kScenario.Describe(kMessage) : Hex(kBody)));

        List<ScenarioReply> kReplies;
        if (m_kScenario.m_kOn.TryGetValue(nType, out kReplies))
        {
            foreach (ScenarioReply kReply in kReplies)
            {
                if (m_kScenario.Matches(kReply, kMessage))
                {
                    Send(kStream, nClient, kReply, kMessage);
                }
            }
        }
    }

    /// <summary>
    /// Reads the body as the class the scenario names for its type, or as a GameEvent; null when
    /// the body is empty or is not that message.
    /// </summary>
    object Decode(int nType, byte[] kBody)
    {
        if (kBody.Length == 0)
        {
            return null;
        }
        Type kClass;
        if (!m_kScenario.m_kDecode.TryGetValue(nType, out kClass))
        {
            kClass = typeof(sanguoprotocol.GameEvent);
        }
        try
        {
            return m_kSerializer.Deserialize(new MemoryStream(kBody), null, kClass);
        }
        catch (Exception)
        {
            return null;
        }
    }

    void Send(NetworkStream kStream, int nClient, ScenarioReply kReply, object kRequest)
    {
        object kMessage;
        try
        {
            kMessage = m_kScenario.Build(kReply, kRequest);
        }
        catch (Exception e)
        {
            Log.Write("game", "client " + nClient + " reply " + kReply.m_strType + " (" + kReply.m_kClass.Name + ") could not be made from the scenario: " + e.Message);
            return;
        }
        Write(kStream, nClient, kReply.m_nType, kReply.m_strType, kMessage);
    }

    void Write(NetworkStream kStream, int nClient, int nType, string strType, object kMessage)
    {
        MemoryStream kBody = new MemoryStream();
        m_kSerializer.Serialize(kBody, kMessage);
        int nLength = (int)kBody.Length + HEADER_SIZE;
        if (nLength > MAX_FRAME_SIZE)
        {
            Log.Write("game", "client " + nClient + " reply " + strType + " is " + nLength + " bytes, more than a frame holds: not sent");
            return;
        }
        byte[] kFrame = new byte[nLength];
        kFrame[0] = (byte)(nLength >> 8);
        kFrame[1] = (byte)nLength;
        kFrame[4] = (byte)(nType >> 8);
        kFrame[5] = (byte)nType;
        kFrame[6] = (byte)(m_kScenario.m_nUid >> 24);
        kFrame[7] = (byte)(m_kScenario.m_nUid >> 16);
        kFrame[8] = (byte)(m_kScenario.m_nUid >> 8);
        kFrame[9] = (byte)m_kScenario.m_nUid;
        Array.Copy(kBody.GetBuffer(), 0, kFrame, HEADER_SIZE, kBody.Length);
        lock (kStream)
        {
            kStream.Write(kFrame, 0, kFrame.Length);
        }
        Log.Write("game", "client " + nClient + " -> " + nType + " " + strType + " (" + kBody.Length + " bytes) "
            + m_kScenario.Describe(kMessage));
    }

    static string Hex(byte[] kBytes)
    {
        return kBytes.Length == 0 ? "(no body)" : BitConverter.ToString(kBytes, 0, Math.Min(kBytes.Length, 64));
    }
}

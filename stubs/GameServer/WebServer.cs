// Stand-in for the game server (not the server): the web port. It answers the web endpoints the
// client calls (the server list, the version and announcement files, the resource lists, the
// character list, battle records) from the scenario's "http" section, by path, and logs each
// request with its body.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public class WebServer
{
    Scenario m_kScenario;
    HttpListener m_kListener;

    public WebServer(Scenario kScenario, int nPort)
    {
        m_kScenario = kScenario;
        m_kListener = new HttpListener();
        m_kListener.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
    }

    public void Start()
    {
        m_kListener.Start();
        Thread kThread = new Thread(Loop);
        kThread.IsBackground = true;
        kThread.Start();
    }

    public void Stop()
    {
        m_kListener.Stop();
    }

    void Loop()
    {
        while (true)
        {
            HttpListenerContext kContext;
            try
            {
                kContext = m_kListener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (InvalidOperationException)
            {
                return;
            }
            try
            {
                Answer(kContext);
            }
            catch (Exception e)
            {
                Log.Write("web", "error answering " + kContext.Request.Url + ": " + e.Message);
            }
        }
    }

    void Answer(HttpListenerContext kContext)
    {
        HttpListenerRequest kRequest = kContext.Request;
        string strBody = string.Empty;
        if (kRequest.HasEntityBody)
        {
            using (StreamReader kReader = new StreamReader(kRequest.InputStream, Encoding.UTF8))
            {
                strBody = kReader.ReadToEnd();
            }
        }

        string strPath = kRequest.Url.AbsolutePath;
        ScenarioWebAnswer kAnswer;
        byte[] kBytes;
        int nStatus = 200;
        string strContentType = "text/plain; charset=utf-8";
        if (m_kScenario.m_kHttp.TryGetValue(strPath, out kAnswer))
        {
            if (kAnswer.m_strFile != null)
            {
                try
                {
                    kBytes = File.ReadAllBytes(kAnswer.m_strFile);
                    strContentType = "application/octet-stream";
                }
                catch (Exception e)
                {
                    nStatus = 500;
                    kBytes = Encoding.UTF8.GetBytes("can't read " + kAnswer.m_strFile + ": " + e.Message);
                }
            }
            else
            {
                kBytes = Encoding.UTF8.GetBytes(m_kScenario.Fill(kAnswer.m_strText != null ? kAnswer.m_strText : string.Empty));
            }
            if (kAnswer.m_strContentType != null)
            {
                strContentType = kAnswer.m_strContentType;
            }
        }
        else
        {
            nStatus = 404;
            kBytes = Encoding.UTF8.GetBytes("not in the scenario: " + strPath);
        }

        Log.Write("web", kRequest.HttpMethod + " " + kRequest.Url.PathAndQuery
            + (strBody.Length > 0 ? " body " + strBody : string.Empty) + " -> " + nStatus + " (" + kBytes.Length + " bytes)");

        HttpListenerResponse kResponse = kContext.Response;
        kResponse.StatusCode = nStatus;
        kResponse.ContentType = strContentType;
        kResponse.ContentLength64 = kBytes.Length;
        kResponse.OutputStream.Write(kBytes, 0, kBytes.Length);
        kResponse.Close();
    }
}

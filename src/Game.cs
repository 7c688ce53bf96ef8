using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's root: added by GameCreate to the first scene's object and kept for the whole run.
/// It owns the network parts, runs the start (SDK, server list, versions, asset lists, texts,
/// tables, every system's Init) and drives the per-frame updates that are not MonoBehaviours.
/// </summary>
public partial class Game : MonoBehaviour
{
    /// <summary>
    /// Share of the loading bar given to the scene load; the scene's init objects take the rest.
    /// </summary>
    public const float LOAD_SCENE_RATIO = 0.5f;

    /// <summary>
    /// Set once the expansion file (OBB) check is through; the splash waits for it.
    /// </summary>
    public static bool _bOBBCheck = false;

    static Game ms_kInstance = null;

    public int m_iUID = 0;
    public int m_iUID_DEBUG = 0;
    public bool PrintLogInBegining = true;
    public string AnnouncementContent = string.Empty;

    NetConnector m_kConnector;
    NetSender m_kNetSender;
    NetReciever m_kNetReciever;
    /// <summary>
    /// Set from the socket's read thread, handled in Update on the main thread.
    /// </summary>
    volatile bool m_bConnectionLost = false;
    GameObject m_kUiCamera = null;

    public bool IsInitialized { get; private set; }
    public bool IsUTF8StringReady { get; private set; }
    public float InitializationPercentage { get; private set; }
    public string InitializationDesc { get; private set; }
    /// <summary>
    /// Below 0 while the current step has no percentage of its own.
    /// </summary>
    public float InitializationDescPercentage { get; private set; }
    public int LoadFileCount { get; private set; }

    public GameObject UiCamera
    {
        get
        {
            if (m_kUiCamera == null)
            {
                m_kUiCamera = GameObject.Find("UI_CAMERA_Prefab");
            }
            return m_kUiCamera;
        }
    }

    public static Game Instance()
    {
        return ms_kInstance;
    }

    void Awake()
    {
        if (ms_kInstance != null && ms_kInstance != this)
        {
            Destroy(this);
            return;
        }
        ms_kInstance = this;
        DontDestroyOnLoad(gameObject);

        InitializationDesc = string.Empty;
        InitializationDescPercentage = -1f;

        m_kConnector = new NetConnector();
        m_kNetSender = new NetSender();
        m_kNetReciever = new NetReciever();
        m_kNetSender.SetConnector(m_kConnector);
        m_kNetReciever.SetConnector(m_kConnector);
        m_kConnector.SetReciever(m_kNetReciever);

        // The native SDK answers by messages to this object.
        gameObject.AddComponent<SdkCallback>();
    }

    void OnDestroy()
    {
        if (ms_kInstance == this)
        {
            m_kConnector.Disconnect();
            ms_kInstance = null;
        }
    }

    IEnumerator Start()
    {
        Debug.Log("Game start: version " + Singleton<SdkInterface>.Instance().Version);
        yield return StartCoroutine(Initialise());
    }

    void Update()
    {
        m_kNetReciever.Update();
        m_kConnector.Update();
        m_kNetSender.Update();

        if (m_bConnectionLost)
        {
            m_bConnectionLost = false;
            OnConnectionLostInMainThread();
        }
        if (IsInitialized)
        {
            UpdateSystems();
            UpdateLogin();
        }
    }

    public NetSender GetNetMsgSender()
    {
        return m_kNetSender;
    }

    public NetConnector GetConnector()
    {
        return m_kConnector;
    }

    public void Disconnect()
    {
        m_kConnector.Disconnect();
    }

    /// <summary>
    /// Called by the connector's read thread when the server closes the link.
    /// </summary>
    public void OnConnectionLost()
    {
        m_bConnectionLost = true;
    }

    void OnConnectionLostInMainThread()
    {
        Debug.LogWarning("Connection to the game server lost");
        MessageHelper.Broadcast(MessageName.MN_DestroyLoading);
        LoadScene(ELevel.LVL_Disconnection, false, true);
    }

    public bool IsCAHsdktype()
    {
        return SYSInfoSystem.Instance().IsCAHsdktype();
    }

    /// <summary>
    /// The SDK has logged in: the list of this account's characters on each server is pulled.
    /// </summary>
    public void OnSdkResultPullCharDetail()
    {
        SYSServerSystem.Instance().GenServerCharDetailInfo();
    }

    public void OnRequestQuitGame()
    {
        m_kConnector.Disconnect();
        Application.Quit();
    }
}

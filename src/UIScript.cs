/*
 * Binds a GameObject to a Lua UI script under "Lua/UI/", which ScriptMgr either spawns for this
 * component or registers, depending on m_kNeedSpawn. Init obtains the adapter once. Awake then
 * records which handler functions the script defines, and the lifecycle methods plus OnReturn and
 * OnTitleReturn forward to those functions with the GameObject as first argument. OnDestroy
 * releases the script again.
 */
using UnityEngine;

public class UIScript : MonoBehaviour
{
    public UIScript()
    {
        // The returned instance is not kept; only the call is made.
        ScriptMgr inst = Singleton<ScriptMgr>.Instance();
    }
    
    public string m_kUiScriptFile;
    /// <summary>
    /// When true the script is obtained with Spawn and disposed on destroy; when false it comes
    /// from RegisterFile.
    /// </summary>
    public bool m_kNeedSpawn;
    private bool m_haveAwakeMethod;
    private bool m_haveStartMethod;
    private bool m_haveUpdateMethod;
    private bool m_haveOnDestroyMethod;
    private bool m_haveOnReturn;
    private bool m_haveOnTitleReturn;
    private bool m_haveOnEnable;
    private bool m_haveOnDisable;
    private bool m_bInitialized;
    private ScriptAdapter m_scriptAdapter = null;
    
    /// <summary>
    /// Extra arguments handed to the script's Start; they stay -1 unless SetParamData ran before
    /// Start.
    /// </summary>
    private int m_nParam1 = -1;
    private int m_nParam2 = -1;

    public void Init()
    {
        // Runs at most once. With no file name the component simply has no script, and a null
        // adapter below leaves m_bInitialized false, so the next call tries again.
        if (m_bInitialized || string.IsNullOrEmpty(m_kUiScriptFile))
        {
            return;
        }

        if (m_kNeedSpawn)
        {
            m_scriptAdapter = Singleton<ScriptMgr>.Instance().Spawn("Lua/UI/", m_kUiScriptFile);
        }
        else
        {
            m_scriptAdapter = Singleton<ScriptMgr>.Instance().RegisterFile("Lua/UI/", m_kUiScriptFile);
        }

        if (m_scriptAdapter == null)
        {
            Debug.LogError("null script adapter, forget to set the singleton mode?:" + m_kUiScriptFile);
            return;
        }

        m_bInitialized = true;
    }

    public void Awake()
    {
        Init();

        if (m_scriptAdapter == null)
        {
            return;
        }

        // The lookups happen once here so Update and the other hooks only test a flag. If the
        // adapter was null above, every flag stays false and no hook is ever forwarded.
        m_haveAwakeMethod = m_scriptAdapter.HaveMethod("Awake");
        m_haveStartMethod = m_scriptAdapter.HaveMethod("Start");
        m_haveUpdateMethod = m_scriptAdapter.HaveMethod("Update");
        m_haveOnDestroyMethod = m_scriptAdapter.HaveMethod("OnDestroy");
        m_haveOnTitleReturn = m_scriptAdapter.HaveMethod("OnTitleReturn");
        m_haveOnReturn = m_scriptAdapter.HaveMethod("OnReturn");
        m_haveOnEnable = m_scriptAdapter.HaveMethod("OnEnable");
        m_haveOnDisable = m_scriptAdapter.HaveMethod("OnDisable");

        if (m_haveAwakeMethod)
        {
            CallMethod("Awake", gameObject);
        }
            
    }

    public void Start()
    {
        if (m_haveStartMethod)
        {
            CallMethod("Start", gameObject, m_nParam1, m_nParam2);
        }
    }

    public void Update()
    {
        if (m_haveUpdateMethod)
        {
            CallMethod("Update", gameObject);
        }
    }

    public void OnEnable()
    {
        if(m_haveOnEnable)
        {
            CallMethod("OnEnable", gameObject);
        }
    }

    public void OnDisable()
    {
        if(m_haveOnDisable)
        {
            CallMethod("OnDisable", gameObject);
        }
    }

    public void OnDestroy()
    {
        if (m_haveOnDestroyMethod)
        {
            CallMethod("OnDestroy", gameObject);
        }

        // A spawned adapter is disposed and nulled before ScriptMgr is asked to drop the file.
        if (m_kNeedSpawn)
            ForceDispose();

        if (m_kNeedSpawn)
        {
            // The file is unregistered only when Kill returns 0.
            if (Singleton<ScriptMgr>.Instance().Kill(m_kUiScriptFile) == 0)
                Singleton<ScriptMgr>.Instance().UnregisterFile(m_kUiScriptFile);
        }
        else
        {
            Singleton<ScriptMgr>.Instance().UnregisterFile(m_kUiScriptFile);
        }

    }

    public void OnTitleReturn()
    {
        if (m_haveOnTitleReturn)
        {
            CallMethod("OnTitleReturn", gameObject);
        }
    }

    public void OnReturn()
    {
        if (m_haveOnReturn)
        {
            CallMethod("OnReturn", gameObject);
        }
    }

    public object[] CallMethod(string methodName, params object[] args)
    {
        // Calling Init here lets callers reach the script even before Awake has run; null comes
        // back when no adapter could be obtained.
        Init();

        if (m_scriptAdapter == null)
        {
            return null;
        }

        return m_scriptAdapter.CallMethod(methodName, args);
    }

    public void ForceDispose()
    {
        if (m_scriptAdapter == null)
        {
            return;
        }

        // Only spawned adapters are disposed; a registered one is kept.
        if (m_kNeedSpawn)
        {
            m_scriptAdapter.Dispose();
            m_scriptAdapter = null;
        }
    }

    public ScriptAdapter GetScript()
    {
        return m_scriptAdapter;
    }

    public void SetParamData(int nParam1 = -1, int nParam2 = -1)
    {
        m_nParam1 = nParam1;
        m_nParam2 = nParam2;
    }
}

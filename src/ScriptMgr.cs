/*
 * Bridges the game's C# code and one Lua runtime, with the Lua side driven through the public
 * methods here. Init creates the LuaState, picks the two assemblies used for name-based
 * reflection, then loads and starts bootstrap.lua, passing it this manager; Update and level-load
 * events are then forwarded to that bootstrap script. Loaded scripts are cached in a pool keyed by
 * file name only, and Spawn makes per-use copies of a pooled script through the Lua function
 * newInstance while counting them per name. Most other methods are thin helpers that let Lua reach
 * Unity objects, CSV tables, network messages, UI widgets, timers and HTTP requests. Every method
 * that touches m_scriptState needs Init to have run first.
 */
#region using

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using ProtoBuf;
using LuaInterface;
using sanguoprotocol;

#endregion

public class ScriptMgr : Singleton<ScriptMgr>
{
    /// <summary>
    /// Null until Init runs; Init uses this to refuse a second initialization.
    /// </summary>
    private LuaState m_scriptState;                                                    // The lua runtime
    /// <summary>
    /// Set in InitEnv; used to resolve network message types by name in CreateInstance and
    /// RegeditMsgScriptFunc.
    /// </summary>
    private Assembly m_dllAss;                                                         // The assembly contains net proto object
    /// <summary>
    /// Set in InitEnv; FindCsvItem and FindCsvList resolve CSV table types by name from this
    /// assembly.
    /// </summary>
    private Assembly m_dllCsv;                                                         // The assembly contains csv data
    /// <summary>
    /// Null until InitEnv loads bootstrap.lua successfully; Update and OnLevelWasLoadedCall do
    /// nothing while it is null.
    /// </summary>
    private ScriptAdapter m_bootstrap;                                                     // The script object which started first
    /// <summary>
    /// Keyed by script file name alone, without the path, so two files with the same name in
    /// different folders share one entry.
    /// </summary>
    private Dictionary<string, ScriptAdapter> m_scriptPool = new Dictionary<string, ScriptAdapter>();     // The script pool stores the script instance
    /// <summary>
    /// Incremented by Spawn and decremented by Kill; a name gets an entry on its first spawn.
    /// </summary>
    private Dictionary<string, int> m_scriptSpawnCnt = new Dictionary<string, int>();       // The script spawn count    
    /// <summary>
    /// Raw script text keyed by name, filled by AddScriptContent; kept apart from the pool of
    /// loaded scripts.
    /// </summary>
    private Dictionary<string, string> m_scriptContent = new Dictionary<string, string>();  // The script content

    public ScriptMgr()
    {

    }

    /// <summary>
    /// Returns the pooled adapter for an exact file name such as "bootstrap.lua", or null; it never
    /// loads anything.
    /// </summary>
    private ScriptAdapter FindLuaScript(string name)
    {
        if (m_scriptPool.ContainsKey(name))
        {
            return m_scriptPool[name];
        }
        return null;
    }

    /// <summary>
    /// Rejects an empty name, empty content or a name already stored, logging and returning false;
    /// an existing entry is never overwritten.
    /// </summary>
    public bool AddScriptContent(string scriptName, string scriptContent)
    {
        if (scriptName == string.Empty || scriptContent == string.Empty || m_scriptContent.ContainsKey(scriptName))
        {
            UnityEngine.Debug.LogError("AddScriptContent Error  Key:" + scriptName + "Value" + scriptContent);
            return false;
        }
        m_scriptContent.Add(scriptName, scriptContent);
        return true;
    }

    /// <summary>
    /// An empty name gives an empty string, while an unknown name gives null because TryGetValue
    /// resets the out value to its default.
    /// </summary>
    public string GetScriptContent(string scriptName)
    {
        if(scriptName == string.Empty)
        {
            return string.Empty;
        }
        string szBuffer = string.Empty;
        m_scriptContent.TryGetValue(scriptName, out szBuffer);
        return szBuffer;
    }

    /// <summary>
    /// Resolves the CSV table type by name, gets its singleton through a public static Instance
    /// method (FlattenHierarchy also finds one declared on a base class), then calls GetItem(id) on
    /// it.
    /// </summary>
    public object FindCsvItem(string csvName, int id)
    {
        Type type = m_dllCsv.GetType(csvName);
        object csvIns = type.GetMethod("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Invoke(null, null);
        if (csvIns == null)
        {
            return null;
        }
        return type.GetMethod("GetItem").Invoke(csvIns, new object[] { id });
    }

    /// <summary>
    /// Same singleton lookup as FindCsvItem, but returns the whole public m_kItems field instead of
    /// one row.
    /// </summary>
    public object FindCsvList(string csvName)
    {
        Type type = m_dllCsv.GetType(csvName);
        object csvIns = type.GetMethod("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Invoke(null, null);
        if (csvIns == null)
        {
            return null;
        }
        FieldInfo field = type.GetField("m_kItems");
        return field.GetValue(csvIns);
    }

    // Call the update function defined in the boostrap.lua file
    public void Update()
    {
        if (m_bootstrap != null)
        {
            m_bootstrap.CallMethod("Update");
        }
    }

    #region	LevelCallback

    /// <summary>
    /// Forwards Unity's level index to the bootstrap script's OnLevelWasLoaded; does nothing before
    /// bootstrap has loaded.
    /// </summary>
    public void OnLevelWasLoadedCall(int level)
    {
        if (m_bootstrap != null)
        {
            UnityEngine.Debug.Log("Call script OnLevelWasLoadedCall");
            m_bootstrap.CallMethod("OnLevelWasLoaded", level);
        }
    }
    #endregion

    #region app interface

    /// <summary>
    /// Copies the values of the table's m_kItems dictionary into a new list, in dictionary
    /// enumeration order.
    /// </summary>
    public List<CSVGiftPackageUIType.Item> GetItems_CSVGiftPackageUIType()
    {
        List<CSVGiftPackageUIType.Item> ret = new List<CSVGiftPackageUIType.Item>();
        foreach (var pair in CSVGiftPackageUIType.Instance().m_kItems)
        {
            ret.Add(pair.Value);
        }
        return ret;
    }

    public List<CSVGiftPackage.Item> GetItems_CSVGiftPackage()
    {
        List<CSVGiftPackage.Item> ret = new List<CSVGiftPackage.Item>();
        foreach (var pair in CSVGiftPackage.Instance().m_kItems)
        {
            ret.Add(pair.Value);
        }
        return ret;
    }

    /// <summary>
    /// Collects the ids of conversation rows whose group id equals npcID into a Lua array; each
    /// write goes to Count + 1, so indices run 1, 2, 3 as Lua expects.
    /// </summary>
    public LuaTable GetNpcFunctions(int npcID)
    {
        LuaTable result = m_scriptState.NewTable();

        foreach (CSVConversationLogic.Item item in CSVConversationLogic.Instance().m_kItems.Values)
        {
            if (item.nGroupID == npcID)
                result[result.Values.Count + 1] = item.id;
        }
        return result;

    }

    /// <summary>
    /// status is cast straight to UIWidget.Pivot, so Lua passes the enum's numeric value; objects
    /// without a UITexture are left alone.
    /// </summary>
    public void setTexPivot(GameObject go, int status)
    {
        UITexture t = go.GetComponent<UITexture>();
        if (t == null)
            return;
        t.pivot = (UIWidget.Pivot)status;
    }

    public int GetCurScene()
    {
        return (int)Game.Instance().GetCurScene();
    }

    /// <summary>
    /// The find-path flag and the current NPC id are set before the broadcast, so any listener that
    /// runs synchronously already sees them.
    /// </summary>
    public void NavToNPC(int iNPCID)
    {
        CSVNPC.Item item = CSVNPC.Instance().GetItem(iNPCID);
        Singleton<GameGlobalData>.Instance().SetFindPathState(true);
        CityPlayer.SetCurConvNPCID(iNPCID);
        MessageHelper.Broadcast(MessageName.MN_PlayerGoto, item);
    }
    #endregion

    #region  Interface for lua invoke

    /// <summary>
    /// Returns false without doing anything if a LuaState already exists, so repeated calls cannot
    /// replace the runtime or rerun bootstrap.
    /// </summary>
    public bool Init()
    {
        if (m_scriptState != null)
        {
            return false;
        }
        m_scriptState = new LuaState();

        // Init all things
        InitEnv(m_scriptState);
        return true;
    }

    // Init all things which will been used by C# and Lua
    private void InitEnv(LuaState lua)
    {
        // Both assemblies are set before bootstrap.lua runs because its Init may immediately call
        // CreateInstance or the CSV lookups.
        m_dllAss = typeof(SCTransferCardToBlood).Assembly;
        m_dllCsv = typeof(CSVCard).Assembly;

        // Start the first script
        m_bootstrap = this.RegisterFile("Lua/", "bootstrap.lua");

        if (m_bootstrap == null)
        {
            UnityEngine.Debug.LogError("Fail to bootstrap!");
            return;
        }
        // The bootstrap Init receives this manager, which is how Lua code gets access to every
        // public method here.
        m_bootstrap.CallMethod("Init", this);
    }

    public Vector3 Vector3_Multiplication(Vector3 vec, float coefficient)
    {
        return vec * coefficient;
    }

    public Vector3 Vector3_Addition(Vector3 vec1, Vector3 vec2)
    {
        return vec1 + vec2;
    }

    public bool GameObject_Equal(GameObject go1, GameObject go2)
    {
        return go1 == go2;
    }

    /// <summary>
    /// Destroys every direct child except the one or two excluded objects; Unity defers Destroy to
    /// the end of the frame, so childCount stays the same while the loop runs.
    /// </summary>
    public void ClearChild(GameObject parent, GameObject exclude1, GameObject exclude2 = null)
    {
        List<GameObject> children = new List<GameObject>();
        children.Add(exclude1);
        children.Add(exclude2);

        for (int i = 0; i < parent.transform.childCount; ++i)
        {
            GameObject child = parent.transform.GetChild(i).gameObject;
            if (!children.Contains(child))
                GameObject.Destroy(child);
        }
    }

    /// <summary>
    /// Same as ClearChild, but both exclusions must be passed.
    /// </summary>
    public void ClearChild2(GameObject parent, GameObject exclude1, GameObject exclude2)
    {
        List<GameObject> children = new List<GameObject>();
        children.Add(exclude1);
        children.Add(exclude2);

        for (int i = 0; i < parent.transform.childCount; ++i)
        {
            GameObject child = parent.transform.GetChild(i).gameObject;
            if (!children.Contains(child))
                GameObject.Destroy(child);
        }
    }

    public string Replace(string ori, string pattern, string replace)
    {
        return ori.Replace(pattern, replace);
    }

    public void LoadUITexture(UITexture tex, string resurce)
    {
        RenderUtility.LoadUITexture(tex, resurce, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
    }

    // Create an instance from the boostrap assembly
    public object CreateInstance(string className)
    {
        Type type = GetType(className);
        if (type == null)
        {
            type = m_dllAss.GetType(className);
        }
        if (type == null)
        {
            return null;
        }
        MethodInfo method = type.GetMethod("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
        if (method != null)
        {
            object ret = method.Invoke(null, null);
            return ret;
        }
        else
        {
            UnityEngine.Debug.LogError("Fail to create the instance:" + className);
        }
        return null;
    }

    // Create an list instance from bootstrap assembly
    public object CreateList(string listType)
    {
        Type generic = typeof(List<>);
        return Activator.CreateInstance(generic.MakeGenericType(GetType(listType)));
    }

    /// <summary>
    /// The element is run through Convert.ChangeType to the list's generic argument first, so for
    /// example a double 3.0 becomes int 3 for a List&lt;int&gt;; any failure is logged and the item
    /// is not added.
    /// </summary>
    public void AddToList(object list, object ele)
    {
        try
        {
            MethodInfo method = list.GetType().GetMethod("Add");
            Type target = list.GetType().GetGenericArguments()[0];
            method.Invoke(list, new object[] { Convert.ChangeType(ele, target) });
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogError(ex);
        }
    }

    public int GetDataDirtyFlag(int flagType)
    {
        return PlayerData.Instance().GetDataDirtyFlag((DataTypeIndex)flagType);
    }

    public void IncreaseDirtyFlag(int flagType)
    {
        PlayerData.Instance().IncreaseDirtyFlag((DataTypeIndex)flagType);
    }

    #endregion

    #region  Interface for C# invoke

    /// <summary>
    /// Returns the script's Lua table, or null when the file fails to load.
    /// </summary>
    public LuaTable LoadFile(string path, string name)
    {
        ScriptAdapter adapter = RegisterFile(path, name);
        if (adapter == null) return null;
        return adapter.GetLuaTable();
    }

    // Used by C#
    public ScriptAdapter RegisterFile(string path, string name)
    {
        if (m_scriptPool.ContainsKey(name))
        {
            return m_scriptPool[name];
        }
        ScriptAdapter adapter = new ScriptAdapter();
        if (adapter.LoadFile(m_scriptState, path, name))
        {
            UnityEngine.Debug.Log("Register the script file:" + name);
            m_scriptPool.Add(name, adapter);
            return adapter;
        }
        return null;
    }

    // Used by C#
    public void UnregisterFile(string name)
    {
        ScriptAdapter adapter = new ScriptAdapter();
        if (!m_scriptPool.ContainsKey(name))
        {
            return;
        }
        adapter = m_scriptPool[name];
        adapter.Dispose();
        m_scriptPool.Remove(name);
        UnityEngine.Debug.Log("Unregister the script file:" + name);
    }

    /// <summary>
    /// Registers the script if needed, then passes its table to the global Lua function newInstance
    /// and wraps the returned table in a new adapter. That copy is not pooled, so CallFunc by name
    /// still reaches the pooled original, not the spawned copy.
    /// </summary>
    public ScriptAdapter Spawn(string path, string name)
    {
        ScriptAdapter adapter;
        if (!m_scriptPool.ContainsKey(name))
        {
            adapter = RegisterFile(path, name);
        }
        else
        {
            adapter = m_scriptPool[name];
        }

        if (adapter != null)
        {
            // Call the lua function newInstance() to "Instance" the adapter
            LuaFunction func = m_scriptState["newInstance"] as LuaFunction;
            object[] objs = func.Call(adapter.GetLuaTable());
            LuaTable copyTable = objs[0] as LuaTable;
            if (m_scriptSpawnCnt.ContainsKey(name))
            {
                ++m_scriptSpawnCnt[name];
            }
            else
            {
                m_scriptSpawnCnt[name] = 1;
            }
            return new ScriptAdapter(copyTable);
        }
        return null;
    }

    //Only for the object generate by the Spawn
    public int Kill(string name)
    {
        if (m_scriptSpawnCnt.ContainsKey(name))
        {
            --m_scriptSpawnCnt[name];
            return m_scriptSpawnCnt[name];
        }
        return 0;
    }

    //destory the LuaState
    public void Dispose()
    {
        m_scriptState.Dispose();
    }

    public string Lan(string key)
    {
        return ConstString.Lan(key);
    }

    /// <summary>
    /// The first argument is a localisation key and the rest are format arguments, e.g. ("key", 5)
    /// looks up "key" and fills {0} with 5; with no arguments it returns null, and with one it
    /// returns the localised text unformatted.
    /// </summary>
    public string LanFormat(params object[] args)
    {
        if (args.Length == 0) return null;
        string str = args[0] as string;
        str = Lan(str);
        if (args.Length == 1) return str;

        object[] arr = new object[args.Length - 1];
        Array.Copy(args, 1, arr, 0, args.Length - 1);
        return string.Format(str, arr);
    }

    // Invoke the function defined in the lua
    public object[] CallFunc(string scriptName, string functionName, params object[] pArgs)
    {
        ScriptAdapter script = FindLuaScript(scriptName);
        if (script == null) return null;
        return script.CallMethod(functionName, pArgs);
    }

    // Invoke the function defined in the Lua
    public object[] CallStaticFunc(string scriptName, string functionName, params object[] pArgs)
    {
        ScriptAdapter script = FindLuaScript(scriptName);
        if (script == null) return null;
        return script.CallStaticMethod(functionName, pArgs);
    }

    /// <summary>
    /// Calls through the object's UIScript component, or returns null when there is none.
    /// </summary>
    public object[] CallScript(GameObject go, string methodName, params object[] pArgs)
    {
        UIScript us = go.GetComponent<UIScript>();
        if (us != null)
        {
            return us.CallMethod(methodName, pArgs);
        }
        return null;
    }

    /// <summary>
    /// Returns the Lua table behind the object's UIScript, or null if either the component or its
    /// script is missing.
    /// </summary>
    public object GetLuaScript(GameObject go)
    {
        UIScript us = go.GetComponent<UIScript>();
        if (us == null || us.GetScript() == null)
        {
            return null;
        }
        return us.GetScript().GetLuaTable();
    }

    /// <summary>
    /// The Lua function is called with lt as its first argument, the self of a colon-style method,
    /// followed by the current game event read from PlayerData when the event fires.
    /// </summary>
    public void RegeditEventScriptFunc(int iMsgType, LuaTable lt, LuaFunction lf)
    {
        MessageDispatcher.Instance().RegeditEventFunc(iMsgType, ()=>
            {
                var localLt = lt;   var localLf = lf;
                GameEvent ev = PlayerData.Instance().GetGameEvent();
                localLf.Call(localLt, ev);
            }
        );
    }

    /// <summary>
    /// The message type is looked up by name in the protocol assembly each time a message arrives;
    /// the stream is deserialized with the receiver's protobuf serializer and passed to the Lua
    /// function after lt.
    /// </summary>
    public void RegeditMsgScriptFunc(int iMsgType, LuaTable lt, LuaFunction lf, string typeName)
    {
        MessageDispatcher.Instance().RegeditMsgFunc(iMsgType, (int msgT, MemoryStream kStream) =>
            {
                var localLt = lt;   var localLf = lf;
                Type type = m_dllAss.GetType(typeName);
                localLf.Call(localLt, NetReciever.m_kSerializer.Deserialize(kStream, null, type));
                return;
            }
        );
    }

    /// <summary>
    /// Unlike RegeditMsgScriptFunc, this resolves the type through GetType rather than the protocol
    /// assembly.
    /// </summary>
    public object Deserialize(MemoryStream kStream, string typeName)
    {
        Type type = GetType(typeName);
        return NetReciever.m_kSerializer.Deserialize(kStream, null, type);
    }

    public void Send(object kEvent, int iMsgType)
    {
        Game.Instance().GetNetMsgSender().Send(kEvent, iMsgType);
    }

    /// <summary>
    /// Splits the path on both '/' and '.', so "Panel/Button.Label" walks Panel, then Button, then
    /// Label; any missing step returns null.
    /// </summary>
    public GameObject Find(GameObject go, string path)
    {
        if (go == null || path == null)
        {
            return null;
        }
        string[] names = path.Split(new char[] { '/', '.' });
        GameObject ret = go;
        foreach (string name in names)
        {
            if (ret.transform.Find(name) == null)
            {
                return null;
            }
            ret = ret.transform.Find(name).gameObject;
        }
        return ret;
    }

    public GameObject LoadResources(string path)
    {
        return ResourceMgr.LoadResources(path);
    }

    public GameObject LoadUIResource(string path)
    {
        return ResourceMgr.LoadUIResources(path);
    }

    /// <summary>
    /// Depth-first search: a direct child with the name wins first, otherwise each child subtree is
    /// searched in order and the first match is returned, or null.
    /// </summary>
    public GameObject FindRecursive(GameObject go, string name)
    {
        Transform targetTsfm = go.transform.Find(name);
        if (targetTsfm != null)
        {
            return targetTsfm.gameObject;
        }
        else
        {
            GameObject ret = null;
            for (int i = 0; i < go.transform.childCount; ++i)
            {
                Transform tsfm = go.transform.GetChild(i);
                ret = FindRecursive(tsfm.gameObject, name);
                if (ret != null)
                {
                    break;
                }

            }
            return ret;
        }
    }

    public int GetResourceNum(int iType, int iSubType = 0)
    {
        return SYSInfoSystem.Instance().GetResourceNum((ERewardType)iType, iSubType);
    }

    public string GetResourceTextureName(int iType, int iSubType = 0)
    {
        return SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)iType, iSubType);
    }

    // Used by C# and lua
    public GameObject CloneUi(GameObject dragable, GameObject srcGo)
    {
        GameObject newNGo = NGUITools.AddChild(dragable, srcGo);
        UIScript us = newNGo.GetComponent<UIScript>();
        if (us != null)
        {
            us.Init();
        }
        return newNGo;
    }

    /// <summary>
    /// Maps a module path to a pool key by adding ".lua", e.g. "ui/main" finds "ui/main.lua"; only
    /// scripts already registered are found, and nothing is loaded.
    /// </summary>
    public object Require(string path)
    {
        ScriptAdapter sa = this.FindLuaScript(path + ".lua");
        if (sa != null)
        {
            return sa.GetLuaTable();
        }
        return null;
    }

    /// <summary>
    /// Same as CloneUi, but parenting goes through UIManager.AddChild.
    /// </summary>
    public GameObject AddChild(GameObject parent, GameObject child)
    {
        GameObject newNGo = UIManager.AddChild(parent, child);
        UIScript us = newNGo.GetComponent<UIScript>();
        if (us != null)
        {
            us.Init();
        }
        return newNGo;
    }

    /// <summary>
    /// Appends a handler, keeping existing ones; when luaTable is given it is passed first as self,
    /// followed by the clicked object.
    /// </summary>
    public void AddClick(GameObject go, object luaTable, object luaFunction)
    {
        if (go == null || luaFunction == null)
        {
            return;
        }
        UIEventListener.Get(go).onClick += delegate(GameObject o)
        {
            LuaFunction lf = (LuaFunction)luaFunction;
            if (luaTable != null)
            {
                lf.Call(luaTable, go);
            }
            else
            {
                lf.Call(go);
            }
        };
    }

    /// <summary>
    /// Assigns rather than appends, so this replaces every click handler already on the object.
    /// </summary>
    public void SetClick(GameObject go, object luaTable, object luaFunction)
    {
        if (go == null || luaFunction == null)
        {
            return;
        }
        UIEventListener.Get(go).onClick = delegate(GameObject o)
        {
            LuaFunction lf = (LuaFunction)luaFunction;
            if (luaTable != null)
            {
                lf.Call(luaTable, go);
            }
            else
            {
                lf.Call(go);
            }
        };
    }

    public int getIntConfigValue(string section, string key, int defaultValue)
    {
        return UT_IniConfigSystem.Instance().GetIntValue(section, key, defaultValue);
    }

    /// <summary>
    /// A plain string shows a simple message box. A Lua table supplies content, an optional btn
    /// label, and optional confirm and cancel functions; btnType is 1 without btn and 2 with it.
    /// When lt is present, the callbacks receive it as self. Arguments of any other type are
    /// ignored.
    /// </summary>
    public void ShowConfirmBox(object args)
    {
        if (args.GetType() == typeof(string))
        {
            UIManager.Instance().ShowMessageUI(args as string);
        }
        else if (args.GetType() == typeof(LuaTable))
        {
            LuaTable lt = args as LuaTable;
            object content = lt["content"];
            object btn = lt["btn"];
            object type = lt["type"];
            object _lt = lt["lt"];
            object _confirm = lt["confirm"];
            object _cancel = lt["cancel"];

            GameObject uiBox = UIManager.Instance().ShowConfirmAskUI();
            int btnType = btn == null ? 1 : 2;
            uiBox.GetComponent<UIMessageBoxConfirm>().Init(content as string, btn == null ? "" : btn as string, btnType);

            if (_confirm != null)
                uiBox.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += delegate {
                    if (_lt == null)
                        (_confirm as LuaFunction).Call();
                    else
                        (_confirm as LuaFunction).Call(_lt);
                };
            if (_cancel != null)
                uiBox.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += delegate {
                    if (_lt == null)
                        (_cancel as LuaFunction).Call();
                    else
                        (_cancel as LuaFunction).Call(_lt);
                };
        }
    }

    /// <summary>
    /// Tries Type.GetType first, then treats the dots as nesting, e.g. "Outer.Inner" resolves Outer
    /// and then its nested type Inner; this means the first segment must resolve by itself, so it
    /// only works for types outside a namespace.
    /// </summary>
    public Type GetType(string fullName)
    {
        Type type = Type.GetType(fullName);
        if (type != null)
        {
            return type;
        }
        string[] parts = fullName.Split(new char[] { '.' });
        if (parts == null || parts.Length == 0)
        {
            return null;
        }
        type = Type.GetType(parts[0]);
        for (int i = 1; i < parts.Length; ++i)
        {
            if (type == null)
            {
                UnityEngine.Debug.LogError("Fail to find type:" + fullName);
                return null;
            }
            type = type.GetNestedType(parts[i]);
        }
        return type;
    }

    /// <summary>
    /// Writes the value under the dotted Lua path Globals.key, i.e. into the Globals table rather
    /// than the Lua global namespace.
    /// </summary>
    public void RegisterGlobalValue(string key, object value)
    {
        m_scriptState["Globals." + key] = value;
    }

    /// <summary>
    /// Creates a Lua table named after the enum and stores each boxed enum value under its string
    /// form, so Lua receives enum objects rather than numbers.
    /// </summary>
    public void Enumeration(string typeName)
    {
        Type type = this.GetType(typeName);
        if (type == null || !type.IsEnum)
        {
            UnityEngine.Debug.LogError("The type must be an enumeration!" + typeName);
            return;
        }

        string[] names = Enum.GetNames(type);
        Array values = Enum.GetValues(type);

        m_scriptState.NewTable(type.Name);
        for (int i = 0; i < names.Length; ++i)
        {
            string path = type.Name + "." + values.GetValue(i);
            m_scriptState[path] = values.GetValue(i);
        }
    }

    /// <summary>
    /// Like Enumeration, but stores plain ints, e.g. a member Red = 1 of enum Color gives Lua
    /// Color.Red == 1.
    /// </summary>
    public void EnumerationAsInt(string typeName)
    {
        Type type = this.GetType(typeName);
        if (type == null || !type.IsEnum)
        {
            UnityEngine.Debug.LogError("The type must be an enumeration!" + typeName);
            return;
        }

        string[] names = Enum.GetNames(type);
        Array values = Enum.GetValues(type);

        m_scriptState.NewTable(type.Name);
        for (int i = 0; i < names.Length; ++i)
        {
            string path = type.Name + "." + names[i];
            m_scriptState[path] = ((IConvertible)values.GetValue(i)).ToInt32(null);
        }
    }

    public int GetLocalServerTime()
    {
        return (int)UT_TimeSystem.Instance().GetServerTime();
    }
    /// <summary>
    /// Returns the formatted remaining time until time, clamped at 0, e.g. server time 100 and time
    /// 160 formats 60; a past time formats 0. The unsigned subtraction only runs after this check,
    /// so it cannot wrap.
    /// </summary>
    public string GetDiffTime(ulong time)
    {
        if (time <= UT_TimeSystem.Instance().GetServerTime())
        {
            return UT_TimeSystem.GetFormatTime(0);
        }
        return UT_TimeSystem.GetFormatTime(time - UT_TimeSystem.Instance().GetServerTime());
    }

    /// <summary>
    /// Same clamp as GetDiffTime, but returns the raw difference as an int.
    /// </summary>
    public int GetServerDeltaTime(ulong time)
    {
        if (time <= UT_TimeSystem.Instance().GetServerTime())
        {
            return 0;
        }
        return (int)(time - UT_TimeSystem.Instance().GetServerTime());
    }

    /// <summary>
    /// 0 selects Time.deltaTime, and 1 or any other value selects Time.time.
    /// </summary>
    public float GetTime(int type)
    {
        switch (type)
        {
            case 0:
                return Time.deltaTime;
            case 1:
                return Time.time;
        }
        return Time.time;
    }

    public string GetTopteamURL()
    {
        return Singleton<SdkInterface>.Instance().Data.TopTeamUrl;
    }

    public string GetGBattleTroopURL()
    {
        return Singleton<SdkInterface>.Instance().Data.GBattleRecordUrl;
    }

    // Used for the global COM object
    public Component AddComponent(object go, string name)
    {
        Component com = null;
        if (go is GameObject)
        {
            com = (go as GameObject).AddComponent(name);
        }
        return com;
    }

    /// <summary>
    /// Accepts either a GameObject or a Component and looks the component up by type name; any
    /// other object gives null.
    /// </summary>
    public Component GetComponent(object go, string name)
    {
        Component com = null;
        if (go is GameObject)
        {
            com = (go as GameObject).GetComponent(name);
        }
        else if (go is Component)
        {
            com = (go as Component).GetComponent(name);
        }
        return com;
    }

    public bool SetTrigger(Animator ani, string pose)
    {
        if (ani != null)
        {
            ani.SetTrigger(pose);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads the material from Resources; if it does not load, the renderer keeps its current
    /// material.
    /// </summary>
    public void SetMatrial(GameObject go, string materialPath)
    {
        Material mat = Resources.Load(materialPath) as Material;
        if (mat != null)
        {
            go.renderer.material = mat;
        }
    }

    /// <summary>
    /// Calls SetActive only when the state differs, and returns the requested state rather than
    /// reading it back; a null object returns false.
    /// </summary>
    public bool SetActive(GameObject go, bool active)
    {
        if (go == null)
        {
            return false;
        }
        if (go.activeSelf != active)
        {
            go.SetActive(active);
        }
        return active;
    }

    public bool GetActive(GameObject go)
    {
        if (go == null)
        {
            return false;
        }
        return go.activeSelf;
    }

    /// <summary>
    /// Reads a public instance field of the object's runtime type by name, or returns null if no
    /// such field exists.
    /// </summary>
    public object GetField(object go, string fieldName)
    {
        FieldInfo fi = go.GetType().GetField(fieldName);
        if (fi != null)
        {
            return fi.GetValue(go);
        }
        return null;
    }

    /// <summary>
    /// Returns false when no public field of that name exists on the runtime type.
    /// </summary>
    public bool SetField(GameObject go, string fieldName, object value)
    {
        FieldInfo fi = go.GetType().GetField(fieldName);
        if (fi != null)
        {
            fi.SetValue(go, value);
            return true;
        }
        return false;
    }

    public void Destroy(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        GameObject.Destroy(go);
    }

    /// <summary>
    /// Relies on Unity's overloaded == operator, which also treats a destroyed object as null.
    /// </summary>
    public bool IsDestroyed(GameObject go)
    {
        return go == null;
    }

    public string GetRgbaTextStr(string content, int[] colorRGBA, bool rgb)
    {
        return StringHelper.GetRgbaTextStr(content, colorRGBA, rgb);
    }

    public string NumberShorthand(System.Int64 number)
    {
        return StringHelper.NumberShorthand(number);
    }

    /// <summary>
    /// Sets the component's enabled flag and returns the requested value; a null component gives
    /// false.
    /// </summary>
    public bool SetComponentActive(UIScript us, bool active)
    {
        if (us == null)
        {
            return false;
        }
        us.enabled = active;
        return active;
    }

    /// <summary>
    /// The request runs as a coroutine on the Game instance, so this returns before any response
    /// arrives.
    /// </summary>
    public void HttpRequest(string url, string postString, LuaTable self, LuaFunction lf)
    {
        using (HttpDownloader hd = new HttpDownloader())
        {
            Game.Instance().StartCoroutine(hd.Request(url, postString, self, lf));
        }
    }

    public void HttpRequestForm(string url, LuaTable formTable, LuaTable self, LuaFunction lf)
    {
        using (HttpDownloader hd = new HttpDownloader())
        {
            Game.Instance().StartCoroutine(hd.RequestForm(url, formTable, self, lf));
        }
    }

    public void WatchBattle(string battleId)
    {
        using (HttpDownloader hd = new HttpDownloader())
        {
            Game.Instance().StartCoroutine(hd.GetBattleData(battleId));
        }
    }

    #endregion

    #region classes

    private class LuaScriptCallback
    {
        public int m_iEventType;
    }

    #endregion
}

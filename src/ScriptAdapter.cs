/*
 * Wraps one Lua table produced by a script chunk and calls the functions stored in it. LoadFile
 * finds the script text through the bundle cache and the script manager, falls back to
 * Resources.Load, and hands the text to LoadScript. LoadScript runs the text and keeps the table
 * the chunk returns. The lookup and call methods all read that shared m_scriptTable, so a table
 * must be set by the constructor or by a load before any of them returns a result. Dispose
 * releases the table.
 */
using LuaInterface;
using UnityEngine;

using System;
/// <summary>
/// 脚本加载器
/// </summary>
public class ScriptAdapter
{
    private LuaTable m_scriptTable; //脚本table

    /// <summary>
    /// Wraps an existing table directly, so method lookups work without loading a script.
    /// </summary>
    public ScriptAdapter( LuaTable lt )
    {
        m_scriptTable = lt;
    }

    /// <summary>
    /// Construct a ScriptAdapter instance.
    /// </summary>
    public ScriptAdapter()
    {

    }

    public LuaTable GetLuaTable()
    {
        return m_scriptTable;
    }

    //加载脚本文件
    public bool LoadFile( LuaState lState, string path, string name )
    {
        if ( lState == null )
        {
            return false;
        }

        // The path and name are joined with no separator, so "Lua/" + "main" gives "Lua/main". The
        // joined key is resolved through the bundle cache before the script manager reads it.
        string path2 = Singleton<UabManager>.Instance().GetCachedUabsPath(path + name);


		string chunk = Singleton<ScriptMgr>.Instance().GetScriptContent(path2);
		TextAsset asset = null;

        // If the script manager returns empty content, the load falls back to Resources.Load with
        // the plain path + name.
        if (chunk == string.Empty)
        {
            asset = (TextAsset)Resources.Load( path + name );
            
            if (asset != null )
            {
                chunk = asset.text;
            }

            Debug.Log("Script LoadFile Load File" + path + name);
        }
        else
        {
            Debug.Log("Script LoadFile Load Uab" + path + name + " uab :" + path2);
        }
     
        // If no text is found after the fallback either, the method logs an error and returns
        // false without running anything.
        if ( chunk == string.Empty )
        {
            Debug.LogError( "file is missing, since it is null when IsAssetPreloaded! " + path + name );
            return false;
        }

        bool bResult = LoadScript( lState, chunk );
        
        // The asset is unloaded only after LoadScript, because chunk holds its text. Content from
        // the script manager leaves asset null, so this step is skipped.
        if ( asset != null )
        {
            Resources.UnloadAsset(asset);
        }
        
        return bResult;
    }

    //加载脚本
    public bool LoadScript( LuaState lState, string chunk )
    {
        if ( lState == null || chunk == null )
        {
            return false;
        }

        // Only a LuaTable in the first return slot replaces m_scriptTable. A chunk that returns
        // nothing or a non-table leaves any earlier table in place, and the method still returns
        // true.
        object[] returnTable = lState.DoString( chunk );

        if ( returnTable != null && returnTable.Length > 0 
            && returnTable[0].GetType() == typeof( LuaTable ) )
        {
            m_scriptTable = (LuaTable)returnTable[0];
        }
	 return true;
    }

    //脚本中是否有此方法
    public bool HaveMethod( string functionName )
    {
        if ( m_scriptTable == null )
        {
            return false;
        }
        
        // A key whose value is not a LuaFunction, such as a number, counts as missing.
        if ( m_scriptTable[functionName] == null
            || m_scriptTable[functionName].GetType() != typeof( LuaFunction ) )
        {
            return false;
        }

        return true;
    }

    //获取方法
    public LuaFunction GetMethod( string functionName )
    {
        if ( m_scriptTable == null )
        {
            return null;
        }

        if ( m_scriptTable[functionName] == null
                || m_scriptTable[functionName].GetType() != typeof( LuaFunction ) )
        {
            return null;
        }

        return (LuaFunction)m_scriptTable[functionName];
    }
    
    //调用方法
    public object[] CallMethod( string functionName, params object[] pArgs )
    {
        // GetMethod returns null for a missing function, and then nothing is called.
        LuaFunction func = GetMethod( functionName );
        if ( func == null )
        {
            return null;
        }

        // The table is prepended as the first argument, matching a Lua colon call:
        // CallMethod("Tick", 5) calls the function with (m_scriptTable, 5).
        object[] pArgs2 = new object[pArgs.Length + 1];
        pArgs2[0] = m_scriptTable;
        pArgs.CopyTo( pArgs2, 1 );

        return func.Call( pArgs2 );
    }

    //调用静态方法
    public object[] CallStaticMethod( string functionName, params object[] pArgs )
    {
        LuaFunction func = GetMethod( functionName );
        if ( func == null )
        {
            return null;
        }
        // The arguments pass through unchanged with no table in front, which suits functions
        // defined without self.
        object[] returnTable = func.Call( pArgs );
        return returnTable;
    }

    //释放
    public void Dispose()
    {
        if ( m_scriptTable != null )
        {
            m_scriptTable.Dispose();
            // Clearing the field makes later HaveMethod and GetMethod calls report no method, and
            // makes a second Dispose do nothing.
            m_scriptTable = null;
        }
    }
}

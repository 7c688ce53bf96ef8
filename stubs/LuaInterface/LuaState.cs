// Replacement for the LuaInterface library (not the library): the Lua interpreter is NLua's (real
// Lua 5.4 through KeraLua), with luanet (load_assembly, import_type) loading CLR types as NLua does.
// Only the members the game calls that NLua names or types otherwise are written here; DoString,
// the path indexer (lua["a.b"]), NewTable(name) and Dispose are NLua's own.
//
// Tables and functions reach the game as NLua.LuaTable and NLua.LuaFunction themselves (LuaNames.cs
// names them LuaTable and LuaFunction for the game's files), so a Lua table or function that a
// script passes into a game method fits its LuaTable/LuaFunction parameter, and the game's
// GetType() == typeof(LuaTable) checks hold for what Lua hands back.
using KeraLua;

namespace LuaInterface
{
    public class LuaState : NLua.Lua
    {
        public LuaState()
        {
        }

        /// <summary>
        /// A new empty table, not bound to any global.
        /// </summary>
        public NLua.LuaTable NewTable()
        {
            State.NewTable();
            return (NLua.LuaTable)Pop();
        }

        /// <summary>
        /// The function at the global path, as this library's LuaFunction (null when the path holds
        /// no function).
        /// </summary>
        public new LuaFunction GetFunction(string fullPath)
        {
            NLua.LuaFunction kFunc = this[fullPath] as NLua.LuaFunction;
            if (kFunc == null)
            {
                return null;
            }
            Push(kFunc);
            int nRef = State.Ref(LuaRegistry.Index);
            kFunc.Dispose();
            return new LuaFunction(nRef, this);
        }
    }

    /// <summary>
    /// A Lua function held by reference; it is an NLua function, so it calls and passes on as one.
    /// </summary>
    public class LuaFunction : NLua.LuaFunction
    {
        public LuaFunction(int reference, NLua.Lua interpreter) : base(reference, interpreter)
        {
        }
    }
}

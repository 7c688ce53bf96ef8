// Replacement for the LuaInterface library (not the library): a Lua coroutine over a function,
// run by Lua's own coroutine library inside NLua's interpreter.
namespace LuaInterface
{
    public class LuaThread
    {
        private NLua.LuaFunction m_kResume;
        private NLua.LuaFunction m_kStatus;
        private object m_kCoroutine;

        public LuaThread(LuaState lua, NLua.LuaFunction func)
        {
            m_kResume = (NLua.LuaFunction)lua["coroutine.resume"];
            m_kStatus = (NLua.LuaFunction)lua["coroutine.status"];
            NLua.LuaFunction kCreate = (NLua.LuaFunction)lua["coroutine.create"];
            m_kCoroutine = kCreate.Call(func)[0];
        }

        /// <summary>
        /// Runs the function from its start up to its first yield (the first resume).
        /// </summary>
        public int Start()
        {
            return Resume();
        }

        /// <summary>
        /// Runs on to the next yield or the end: 0 when it ended, 1 (LUA_YIELD) when it yielded.
        /// An error inside the coroutine is thrown as a Lua script error.
        /// </summary>
        public int Resume()
        {
            object[] kResult = m_kResume.Call(m_kCoroutine);
            if (kResult == null || kResult.Length == 0 || !(kResult[0] is bool) || !(bool)kResult[0])
            {
                string strError = kResult != null && kResult.Length > 1 && kResult[1] != null ? kResult[1].ToString() : "coroutine failed";
                throw new NLua.Exceptions.LuaScriptException(strError, string.Empty);
            }
            return IsDead() ? 0 : 1;
        }

        public bool IsDead()
        {
            return (string)m_kStatus.Call(m_kCoroutine)[0] == "dead";
        }
    }
}

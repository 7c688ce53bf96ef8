/*
 * Callback delegates over a raw Lua state pointer; the chunk reader also receives a ReaderInfo and
 * a size by reference.
 */
namespace LuaInterface
{
    public delegate int LuaCSFunction(System.IntPtr luaState);
    public delegate string LuaChunkReader(System.IntPtr luaState, ref ReaderInfo data, ref uint size);
    public delegate int LuaFunctionCallback(System.IntPtr luaState);
}

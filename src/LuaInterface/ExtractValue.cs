/*
 * Delegate that reads the value at a stack position of a raw Lua state and returns it as an
 * object.
 */
namespace LuaInterface
{
    internal delegate object ExtractValue(System.IntPtr luaState, int stackPos);
}

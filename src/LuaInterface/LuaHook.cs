/*
 * Lua debug hook callback type, receiving the Lua state and activation record.
 */
using System;

namespace LuaInterface {
    public delegate void LuaHook(IntPtr L, ref Lua_Debug ar);
}

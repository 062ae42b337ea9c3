/*
 * Declares the debug hook callback, which receives the state pointer and a debug record by
 * reference.
 */
using System;

namespace LuaInterface
{
    public delegate void LuaHookFunc(IntPtr L, ref Lua_Debug ar);
}

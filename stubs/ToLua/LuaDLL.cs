// Stand-in for ToLua's LuaDLL: the standard Lua 5.1 C API through P/Invoke to Debian's liblua5.1.so.0,
// and the tolua_*/toluaL_* extension calls written in C# over it.
// int64: a Lua number (double); tolua_checkint64 also takes a decimal string for values past 2^53.
// Errors: a C# callback never raises a Lua error itself (a longjmp would cross managed frames).
// luaL_throw/toluaL_exception keep the message; the trampoline of LuaState.RegFunction hands it to
// a Lua wrapper that raises it (see LuaState.Boot).
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Lua_Debug
    {
        public int eventcode;
        public IntPtr name, namewhat, what, source;
        public int currentline, nups, linedefined, lastlinedefined;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)] public byte[] short_src;
        public int i_ci;
    }

    public static class LuaDLL
    {
        const string LUADLL = "liblua5.1.so.0";
        public const int LUA_REGISTRYINDEX = -10000;
        public const int LUA_GLOBALSINDEX = -10002;
        public const int LUA_MULTRET = -1;
        public const int LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TNUMBER = 3,
            LUA_TSTRING = 4, LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7;

        [ThreadStatic] internal static string pendingError;

        [DllImport(LUADLL)] public static extern IntPtr luaL_newstate();
        [DllImport(LUADLL)] public static extern void luaL_openlibs(IntPtr L);
        [DllImport(LUADLL)] public static extern void lua_close(IntPtr L);
        [DllImport(LUADLL)] public static extern int lua_gettop(IntPtr L);
        [DllImport(LUADLL)] public static extern void lua_settop(IntPtr L, int idx);
        [DllImport(LUADLL)] public static extern int lua_checkstack(IntPtr L, int sz);
        [DllImport(LUADLL)] public static extern void lua_pushvalue(IntPtr L, int idx);
        [DllImport(LUADLL)] public static extern void lua_remove(IntPtr L, int idx);
        [DllImport(LUADLL)] public static extern void lua_insert(IntPtr L, int idx);
        [DllImport(LUADLL)] public static extern int lua_type(IntPtr L, int idx);
        [DllImport(LUADLL)] static extern IntPtr lua_typename(IntPtr L, int t);
        [DllImport(LUADLL)] static extern int lua_isnumber(IntPtr L, int idx);
        [DllImport(LUADLL)] public static extern double lua_tonumber(IntPtr L, int idx);
        [DllImport(LUADLL, EntryPoint = "lua_toboolean")] static extern int lua_toboolean_(IntPtr L, int idx);
        [DllImport(LUADLL)] public static extern IntPtr lua_tolstring(IntPtr L, int idx, out IntPtr len);
        [DllImport(LUADLL)] public static extern IntPtr lua_touserdata(IntPtr L, int idx);
        [DllImport(LUADLL)] public static extern IntPtr lua_topointer(IntPtr L, int idx);
        [DllImport(LUADLL)] public static extern int lua_rawequal(IntPtr L, int idx1, int idx2);
        [DllImport(LUADLL)] public static extern void lua_pushnil(IntPtr L);
        [DllImport(LUADLL)] public static extern void lua_pushnumber(IntPtr L, double n);
        [DllImport(LUADLL)] public static extern void lua_pushinteger(IntPtr L, long n);
        [DllImport(LUADLL, EntryPoint = "lua_pushlstring")] static extern void lua_pushlstring_(IntPtr L, byte[] s, UIntPtr len);
        [DllImport(LUADLL)] public static extern void lua_pushcclosure(IntPtr L, IntPtr fn, int n);
        [DllImport(LUADLL, EntryPoint = "lua_pushboolean")] static extern void lua_pushboolean_(IntPtr L, int b);
        [DllImport(LUADLL)] public static extern void lua_rawget(IntPtr L, int idx);
        [DllImport(LUADLL)] public static extern void lua_rawgeti(IntPtr L, int idx, int n);
        [DllImport(LUADLL)] public static extern void lua_createtable(IntPtr L, int narr, int nrec);
        [DllImport(LUADLL)] public static extern IntPtr lua_newuserdata(IntPtr L, UIntPtr size);
        [DllImport(LUADLL)] public static extern void lua_rawset(IntPtr L, int idx);
        [DllImport(LUADLL)] public static extern void lua_rawseti(IntPtr L, int idx, int n);
        [DllImport(LUADLL)] public static extern int lua_setmetatable(IntPtr L, int idx);
        [DllImport(LUADLL)] public static extern int lua_pcall(IntPtr L, int nargs, int nresults, int errfunc);
        [DllImport(LUADLL)] public static extern int luaL_ref(IntPtr L, int t);
        [DllImport(LUADLL)] public static extern void luaL_unref(IntPtr L, int t, int r);
        [DllImport(LUADLL)] public static extern int luaL_loadbuffer(IntPtr L, byte[] buff, UIntPtr sz, string name);

        public static void lua_pop(IntPtr L, int n) { lua_settop(L, -n - 1); }
        /// <summary>
        /// A type of LUA_TNONE (an index past the top) counts as nil here too, while Lua's own
        /// lua_isnil macro is true only for LUA_TNIL.
        /// </summary>
        public static bool lua_isnil(IntPtr L, int idx) { return lua_type(L, idx) <= LUA_TNIL; }
        public static bool lua_toboolean(IntPtr L, int idx) { return lua_toboolean_(L, idx) != 0; }
        public static void lua_pushboolean(IntPtr L, bool b) { lua_pushboolean_(L, b ? 1 : 0); }
        public static void lua_pushlstring(IntPtr L, byte[] s, int len) { lua_pushlstring_(L, s, (UIntPtr)len); }
        public static string luaL_typename(IntPtr L, int idx) { return Marshal.PtrToStringAnsi(lua_typename(L, lua_type(L, idx))); }

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null) { lua_pushnil(L); return; }
            byte[] b = Encoding.UTF8.GetBytes(s);
            lua_pushlstring_(L, b, (UIntPtr)b.Length);
        }

        public static string lua_tostring(IntPtr L, int idx)
        {
            IntPtr len;
            IntPtr p = lua_tolstring(L, idx, out len);
            return p == IntPtr.Zero ? null : Marshal.PtrToStringUTF8(p, (int)len);
        }

        public static IntPtr tolua_tolstring(IntPtr L, int idx, out int len)
        {
            IntPtr l;
            IntPtr p = lua_tolstring(L, idx, out l);
            len = (int)l;
            return p;
        }

        public static void lua_getref(IntPtr L, int reference) { lua_rawgeti(L, LUA_REGISTRYINDEX, reference); }

        public static double luaL_checknumber(IntPtr L, int idx)
        {
            // This throws a C# LuaException for the trampoline to report, whereas luaL_checknumber
            // in Lua's C API raises the Lua error itself; the message also lacks the "to 'name'"
            // part that Lua puts in.
            if (lua_isnumber(L, idx) == 0) throw ArgError(L, idx, "number");
            return lua_tonumber(L, idx);
        }

        public static bool luaL_checkboolean(IntPtr L, int idx)
        {
            if (lua_type(L, idx) != LUA_TBOOLEAN) throw ArgError(L, idx, "boolean");
            return lua_toboolean(L, idx);
        }

        public static long tolua_toint64(IntPtr L, int idx)
        {
            long v;
            if (lua_type(L, idx) == LUA_TSTRING && long.TryParse(lua_tostring(L, idx), out v)) return v;
            return (long)lua_tonumber(L, idx);
        }

        public static long tolua_checkint64(IntPtr L, int idx)
        {
            long v;
            int t = lua_type(L, idx);
            if (t == LUA_TNUMBER) return (long)lua_tonumber(L, idx);
            if (t == LUA_TSTRING && long.TryParse(lua_tostring(L, idx), out v)) return v;
            throw ArgError(L, idx, "int64");
        }

        public static void tolua_pushint64(IntPtr L, long n) { lua_pushnumber(L, n); }

        internal static LuaException ArgError(IntPtr L, int idx, string expected)
        {
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", idx, expected, luaL_typename(L, idx)));
        }

        // Keeps msg as the error of the running C# callback; the caller returns what this returns.
        public static int luaL_throw(IntPtr L, string msg)
        {
            // The error is only recorded: this returns 0 and the callback runs on to its own
            // return, unlike lua_error in Lua's C API, which never returns.
            pendingError = msg ?? "error";
            return 0;
        }

        public static int toluaL_exception(IntPtr L, Exception e)
        {
            return luaL_throw(L, e is LuaException || e.InnerException == null ? e.Message : e.InnerException.Message);
        }

        public static int toluaL_exception(IntPtr L, Exception e, string msg)
        {
            return msg == null ? toluaL_exception(L, e) : luaL_throw(L, msg);
        }

        public static int toluaL_exception(IntPtr L, Exception e, object obj, string msg)
        {
            return obj == null ? luaL_throw(L, msg) : toluaL_exception(L, e);
        }
    }
}

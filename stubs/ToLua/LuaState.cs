// Stand-in for ToLua's LuaState: one Lua 5.1 state, the registration API the wraps call (modules,
// classes, static libs, functions, variables), running files from the Lua root and looking up
// functions and tables by dotted name. C# objects live in Lua as userdata holding an index into
// this state's object list; the userdata's metatable is the class table of its registered type.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        // Lua side of the runtime: the error-raising wrapper around C# functions, the class
        // __index/__newindex (methods, then ".get"/".set" properties, then ".base"), the traceback
        // handler, print to the C# log and require from the Lua root.
        const string Boot = @"
local log, loader = ...
local function chk(ok, ...)
  if not ok then error((...), 3) end
  return ...
end
local function wrap(f) return function(...) return chk(f(...)) end end
local function index(o, k)
  local c = getmetatable(o)
  while c do
    local v = rawget(c, k)
    if v ~= nil then return v end
    local g = rawget(c, '.get')
    v = g and g[k]
    if v then return v(o) end
    c = rawget(c, '.base')
  end
end
local function newindex(o, k, v)
  local c = getmetatable(o)
  while c do
    local s = rawget(c, '.set')
    local f = s and s[k]
    if f then return f(o, v) end
    c = rawget(c, '.base')
  end
  if type(o) ~= 'table' then error('field or property ' .. tostring(k) .. ' does not exist', 2) end
  rawset(o, k, v)
end
log = wrap(log)
function print(...)
  local t = {}
  for i = 1, select('#', ...) do t[i] = tostring((select(i, ...))) end
  log(table.concat(t, '\t'))
end
table.insert(package.loaders, 2, wrap(loader))
local function traceback(e) return debug.traceback(tostring(e), 2) end
return wrap, setmetatable({}, {__mode = 'v'}), traceback, index, newindex
";

        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        static readonly LuaCSFunction gcFunction = CollectObject;
        static readonly IntPtr gcPointer = Marshal.GetFunctionPointerForDelegate(gcFunction);

        public IntPtr L;
        internal int wrapRef, uboxRef, tracebackRef, indexRef, newindexRef;
        readonly List<LuaCSFunction> keep = new List<LuaCSFunction>();
        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeIds = new Stack<int>();
        readonly Dictionary<object, int> objectIds = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<Type, int> metaMap = new Dictionary<Type, int>();
        readonly Dictionary<Type, Type> baseMap = new Dictionary<Type, Type>();
        readonly Dictionary<Type, int> metaCache = new Dictionary<Type, int>();
        readonly Dictionary<object, WeakReference<LuaDelegate>> delegates = new Dictionary<object, WeakReference<LuaDelegate>>();
        readonly List<LuaBaseRef> disposeQueue = new List<LuaBaseRef>();

        public LuaState()
        {
            L = LuaDLL.luaL_newstate();
            LuaDLL.luaL_openlibs(L);
            lock (states) { states[L] = this; }
            LuaDLL.lua_pushstring(L, "tolua.state");
            LuaDLL.lua_pushnumber(L, (long)L);
            LuaDLL.lua_rawset(L, LuaDLL.LUA_REGISTRYINDEX);
            byte[] code = Encoding.UTF8.GetBytes(Boot);
            LuaDLL.luaL_loadbuffer(L, code, (UIntPtr)code.Length, "=tolua");
            PushRaw(LogFunction);
            PushRaw(Loader);
            if (LuaDLL.lua_pcall(L, 2, 5, 0) != 0) throw new LuaException(LuaDLL.lua_tostring(L, -1));
            newindexRef = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            indexRef = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            tracebackRef = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            uboxRef = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            wrapRef = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            LuaDLL.lua_createtable(L, 0, 0);
            BeginClass(typeof(object), null);
            RegFunction("__tostring", ToLua.op_ToString);
            EndClass();
            BeginClass(typeof(Delegate), typeof(object));
            RegFunction("__call", ToLua.op_CallDelegate);
            RegFunction("__tostring", ToLua.op_ToString);
            EndClass();
            LuaDLL.lua_pop(L, 1);
        }

        // L may be a coroutine of the state: its registry names the main thread.
        public static LuaState Get(IntPtr L)
        {
            LuaState state;
            lock (states) { if (states.TryGetValue(L, out state)) return state; }
            LuaDLL.lua_pushstring(L, "tolua.state");
            LuaDLL.lua_rawget(L, LuaDLL.LUA_REGISTRYINDEX);
            IntPtr main = (IntPtr)(long)LuaDLL.lua_tonumber(L, -1);
            LuaDLL.lua_pop(L, 1);
            lock (states) { return states.TryGetValue(main, out state) ? state : null; }
        }

        internal static void Log(string msg) { UnityEngine.Debug.Log(msg); }

        /// <summary>
        /// Lua's print lands here with its arguments already joined by tabs, and it is logged
        /// without the source file and line that ToLua's print puts in front.
        /// </summary>
        static int LogFunction(IntPtr L)
        {
            Log(LuaDLL.lua_tostring(L, 1));
            return 0;
        }

        static int Loader(IntPtr L)
        {
            string name = ToLua.CheckString(L, 1);
            byte[] code = LuaFileUtils.Instance.ReadFile(name.Replace('.', '/'));
            if (code == null)
            {
                LuaDLL.lua_pushstring(L, "\n\tno file '" + name + "' in the Lua root");
                return 1;
            }
            if (LuaDLL.luaL_loadbuffer(L, code, (UIntPtr)code.Length, "@" + name) != 0)
            {
                return LuaDLL.luaL_throw(L, LuaDLL.lua_tostring(L, -1));
            }
            return 1;
        }

        // A callback whose LuaDLL.luaL_throw/toluaL_exception was called returns (false, message);
        // otherwise true before its results. The Lua wrapper (Boot: wrap) turns false into error().
        static int Trampoline(LuaCSFunction fn, IntPtr L)
        {
            int n;
            try { n = fn(L); }
            catch (Exception e) { n = LuaDLL.toluaL_exception(L, e); }
            string err = LuaDLL.pendingError;
            if (err != null)
            {
                LuaDLL.pendingError = null;
                LuaDLL.lua_settop(L, 0);
                LuaDLL.lua_pushboolean(L, false);
                LuaDLL.lua_pushstring(L, err);
                return 2;
            }
            LuaDLL.lua_pushboolean(L, true);
            LuaDLL.lua_insert(L, -n - 1);
            return n + 1;
        }

        void PushRaw(LuaCSFunction fn)
        {
            LuaCSFunction t = p => Trampoline(fn, p);
            keep.Add(t);
            LuaDLL.lua_pushcclosure(L, Marshal.GetFunctionPointerForDelegate(t), 0);
        }

        // Pushes fn as a Lua function that raises the error its callback reports.
        public void PushCSFunction(LuaCSFunction fn)
        {
            LuaDLL.lua_getref(L, wrapRef);
            PushRaw(fn);
            LuaDLL.lua_pcall(L, 1, 1, 0);
        }

        public void BeginModule(string name)
        {
            if (name == null)
            {
                LuaDLL.lua_pushvalue(L, LuaDLL.LUA_GLOBALSINDEX);
                return;
            }
            PushSubTable(name);
        }

        // Pushes the table field `name` of the table on top, creating it when missing.
        void PushSubTable(string name)
        {
            LuaDLL.lua_pushstring(L, name);
            LuaDLL.lua_rawget(L, -2);
            if (LuaDLL.lua_isnil(L, -1))
            {
                LuaDLL.lua_pop(L, 1);
                LuaDLL.lua_createtable(L, 0, 0);
                LuaDLL.lua_pushstring(L, name);
                LuaDLL.lua_pushvalue(L, -2);
                LuaDLL.lua_rawset(L, -4);
            }
        }

        public void EndModule()
        {
            LuaDLL.lua_pop(L, 1);
            FixBases();
        }

        public void BeginClass(Type t, Type baseType, string name = null)
        {
            if (name == null)
            {
                name = t.Name;
                int tick = name.IndexOf('`');
                if (tick > 0) name = name.Substring(0, tick);
            }
            BeginStaticLibs(name);
            LuaDLL.lua_pushstring(L, "__gc");
            LuaDLL.lua_pushcclosure(L, gcPointer, 0);
            LuaDLL.lua_rawset(L, -3);
            LuaDLL.lua_pushvalue(L, -1);
            metaMap[t] = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            baseMap[t] = baseType;
            metaCache.Clear();
        }

        public void EndClass()
        {
            LuaDLL.lua_pop(L, 1);
        }

        // A static lib is a class table without a type: functions and static variables.
        public void BeginStaticLibs(string name)
        {
            BeginModule(name);
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_pushstring(L, "__index");
            LuaDLL.lua_getref(L, indexRef);
            LuaDLL.lua_rawset(L, -3);
            LuaDLL.lua_pushstring(L, "__newindex");
            LuaDLL.lua_getref(L, newindexRef);
            LuaDLL.lua_rawset(L, -3);
        }

        public void EndStaticLibs()
        {
            LuaDLL.lua_pop(L, 1);
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            LuaDLL.lua_pushstring(L, name);
            PushCSFunction(func);
            LuaDLL.lua_rawset(L, -3);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            if (get != null) RegAccessor(".get", name, get);
            if (set != null) RegAccessor(".set", name, set);
        }

        void RegAccessor(string table, string name, LuaCSFunction fn)
        {
            PushSubTable(table);
            RegFunction(name, fn);
            LuaDLL.lua_pop(L, 1);
        }

        // Links each class table to the table of its nearest registered base type.
        void FixBases()
        {
            foreach (KeyValuePair<Type, Type> kv in baseMap)
            {
                if (kv.Key == typeof(object)) continue;
                LuaDLL.lua_getref(L, metaMap[kv.Key]);
                LuaDLL.lua_pushstring(L, ".base");
                LuaDLL.lua_getref(L, GetMetaRef(kv.Value ?? typeof(object)));
                LuaDLL.lua_rawset(L, -3);
                LuaDLL.lua_pop(L, 1);
            }
        }

        internal int GetMetaRef(Type t)
        {
            int r;
            if (metaCache.TryGetValue(t, out r)) return r;
            Type c = t;
            while (c != null && !metaMap.ContainsKey(c)) c = c.BaseType;
            r = metaMap[c ?? typeof(object)];
            metaCache[t] = r;
            return r;
        }

        // Pushes o as userdata: the same object always gives the same userdata while Lua holds it.
        internal void PushObject(IntPtr L, object o)
        {
            int id;
            bool byRef = !o.GetType().IsValueType;
            LuaDLL.lua_getref(L, uboxRef);
            if (byRef && objectIds.TryGetValue(o, out id))
            {
                LuaDLL.lua_rawgeti(L, -1, id);
                if (!LuaDLL.lua_isnil(L, -1))
                {
                    LuaDLL.lua_remove(L, -2);
                    return;
                }
                LuaDLL.lua_pop(L, 1);
            }
            id = freeIds.Count > 0 ? freeIds.Pop() : objects.Count;
            if (id == objects.Count) objects.Add(o); else objects[id] = o;
            if (byRef) objectIds[o] = id;
            IntPtr ud = LuaDLL.lua_newuserdata(L, (UIntPtr)4);
            Marshal.WriteInt32(ud, id);
            LuaDLL.lua_getref(L, GetMetaRef(o.GetType()));
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_rawseti(L, -3, id);
            LuaDLL.lua_remove(L, -2);
        }

        // The object of the userdata at pos, or null when it is not one of this state's objects.
        internal object GetObject(IntPtr L, int pos)
        {
            if (LuaDLL.lua_type(L, pos) != LuaDLL.LUA_TUSERDATA) return null;
            IntPtr ud = LuaDLL.lua_touserdata(L, pos);
            if (pos < 0 && pos > LuaDLL.LUA_REGISTRYINDEX) pos = LuaDLL.lua_gettop(L) + pos + 1;
            int id = Marshal.ReadInt32(ud);
            LuaDLL.lua_getref(L, uboxRef);
            LuaDLL.lua_rawgeti(L, -1, id);
            bool ours = LuaDLL.lua_rawequal(L, -1, pos) != 0;
            LuaDLL.lua_pop(L, 2);
            return ours ? objects[id] : null;
        }

        static int CollectObject(IntPtr L)
        {
            IntPtr ud = LuaDLL.lua_touserdata(L, 1);
            LuaState state = Get(L);
            if (ud == IntPtr.Zero || state == null) return 0;
            int id = Marshal.ReadInt32(ud);
            object o = state.objects[id];
            int cur;
            if (o != null && state.objectIds.TryGetValue(o, out cur) && cur == id) state.objectIds.Remove(o);
            state.objects[id] = null;
            state.freeIds.Push(id);
            return 0;
        }

        public void DoString(string chunk, string chunkName = "LuaState.DoString")
        {
            Run(Encoding.UTF8.GetBytes(chunk), "=" + chunkName);
        }

        public void DoFile(string fileName)
        {
            byte[] code = LuaFileUtils.Instance.ReadFile(fileName);
            if (code == null) throw new LuaException("cannot open " + fileName);
            Run(code, "@" + fileName);
        }

        void Run(byte[] code, string chunkName)
        {
            int top = LuaDLL.lua_gettop(L);
            LuaDLL.lua_getref(L, tracebackRef);
            if (LuaDLL.luaL_loadbuffer(L, code, (UIntPtr)code.Length, chunkName) != 0 || LuaDLL.lua_pcall(L, 0, 0, top + 1) != 0)
            {
                string err = LuaDLL.lua_tostring(L, -1);
                LuaDLL.lua_settop(L, top);
                throw new LuaException(err);
            }
            LuaDLL.lua_settop(L, top);
        }

        // Pushes the value at a dotted path from the globals; false (nothing pushed) when missing.
        bool PushPath(string name)
        {
            LuaDLL.lua_pushvalue(L, LuaDLL.LUA_GLOBALSINDEX);
            foreach (string part in name.Split('.'))
            {
                if (LuaDLL.lua_type(L, -1) != LuaDLL.LUA_TTABLE)
                {
                    LuaDLL.lua_pop(L, 1);
                    return false;
                }
                LuaDLL.lua_pushstring(L, part);
                LuaDLL.lua_rawget(L, -2);
                LuaDLL.lua_remove(L, -2);
            }
            return true;
        }

        T GetRef<T>(string name, int luaType, bool beLogMiss) where T : LuaBaseRef
        {
            if (PushPath(name))
            {
                T r = LuaDLL.lua_type(L, -1) == luaType ? (T)ToLua.ToVarObject(L, -1) : null;
                LuaDLL.lua_pop(L, 1);
                if (r != null) return r;
            }
            if (beLogMiss) Log(string.Format("Lua {0} {1} not exists", typeof(T).Name, name));
            return null;
        }

        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            // Nothing is cached by name here, whereas ToLua's GetFunction hands back its cached
            // handle for a name while that handle is alive.
            return GetRef<LuaFunction>(name, LuaDLL.LUA_TFUNCTION, beLogMiss);
        }

        public LuaTable GetTable(string name, bool beLogMiss = true)
        {
            return GetRef<LuaTable>(name, LuaDLL.LUA_TTABLE, beLogMiss);
        }

        public LuaTable NewTable(int narr = 0, int nrec = 0)
        {
            LuaDLL.lua_createtable(L, narr, nrec);
            LuaTable t = (LuaTable)ToLua.ToVarObject(L, -1);
            LuaDLL.lua_pop(L, 1);
            return t;
        }

        public R Invoke<T1, T2, T3, T4, R>(string name, T1 a1, T2 a2, T3 a3, T4 a4, bool beLogMiss)
        {
            LuaFunction func = GetFunction(name, beLogMiss);
            if (func == null) return default(R);
            try { return func.Invoke<T1, T2, T3, T4, R>(a1, a2, a3, a4); }
            finally { func.Dispose(); }
        }

        public LuaDelegate GetLuaDelegate(LuaFunction func)
        {
            return GetLuaDelegate(func, null);
        }

        public LuaDelegate GetLuaDelegate(LuaFunction func, LuaTable self)
        {
            WeakReference<LuaDelegate> w;
            LuaDelegate d;
            return delegates.TryGetValue(Tuple.Create(func, self), out w) && w.TryGetTarget(out d) ? d : null;
        }

        public void AddLuaDelegate(LuaDelegate target, LuaFunction func)
        {
            AddLuaDelegate(target, func, null);
        }

        public void AddLuaDelegate(LuaDelegate target, LuaFunction func, LuaTable self)
        {
            delegates[Tuple.Create(func, self)] = new WeakReference<LuaDelegate>(target);
        }

        // Releases the reference on the next Collect (ToLua defers it out of the running call).
        public void DelayDispose(LuaBaseRef br)
        {
            if (br != null) disposeQueue.Add(br);
        }

        public void Collect()
        {
            foreach (LuaBaseRef br in disposeQueue) br.Dispose();
            disposeQueue.Clear();
        }

        public void CheckTop()
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != 0)
            {
                Log(string.Format("Lua stack top is {0}", n));
                LuaDLL.lua_settop(L, 0);
            }
        }

        public void Dispose()
        {
            if (L == IntPtr.Zero) return;
            LuaDLL.lua_close(L);
            lock (states) { states.Remove(L); }
            L = IntPtr.Zero;
        }
    }
}

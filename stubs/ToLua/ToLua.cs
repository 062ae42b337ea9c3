// Stand-in for ToLua's ToLua class: push, check and read of C# values on the Lua stack.
// Numbers (enums too) are Lua numbers; strings and booleans are Lua's own; LuaFunction/LuaTable
// push their referenced value; Unity value types are tables with their fields (ToLua.Unity.cs);
// every other object is a userdata of its class (LuaState.PushObject).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace LuaInterface
{
    public static partial class ToLua
    {
        // Unity value types as Lua tables, filled by ToLua.Unity.cs.
        static readonly Dictionary<Type, Func<IntPtr, int, object>> valueReaders = new Dictionary<Type, Func<IntPtr, int, object>>();
        static readonly Dictionary<Type, Action<IntPtr, object>> valueWriters = new Dictionary<Type, Action<IntPtr, object>>();
        // Lua function -> delegate of a registered delegate type (DelegateTraits<T>.Init).
        internal static readonly Dictionary<Type, Func<LuaFunction, Delegate>> delegateCreators = new Dictionary<Type, Func<LuaFunction, Delegate>>();

        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            LuaDLL.lua_pushstring(L, o == null ? "null" : o.ToString());
            return 1;
        }

        // __call of a C# delegate pushed to Lua: the arguments convert to its parameter types.
        public static int op_CallDelegate(IntPtr L)
        {
            Delegate d = (Delegate)CheckObject(L, 1, typeof(Delegate));
            MethodInfo invoke = d.GetType().GetMethod("Invoke");
            ParameterInfo[] ps = invoke.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) args[i] = CheckObject(L, i + 2, ps[i].ParameterType);
            object r = null;
            try { r = d.DynamicInvoke(args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            if (invoke.ReturnType == typeof(void)) return 0;
            PushVariant(L, r);
            return 1;
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != count) throw new LuaException(string.Format("no overload for method takes '{0}' arguments", n));
        }

        public static string CheckString(IntPtr L, int pos)
        {
            int t = LuaDLL.lua_type(L, pos);
            if (t == LuaDLL.LUA_TSTRING || t == LuaDLL.LUA_TNUMBER) return LuaDLL.lua_tostring(L, pos);
            if (t <= LuaDLL.LUA_TNIL) return null;
            throw LuaDLL.ArgError(L, pos, "string");
        }

        public static string ToString(IntPtr L, int pos)
        {
            return LuaDLL.lua_tostring(L, pos);
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int pos)
        {
            return (LuaFunction)CheckObject(L, pos, typeof(LuaFunction));
        }

        public static object CheckObject<T>(IntPtr L, int pos)
        {
            return CheckObject(L, pos, typeof(T));
        }

        public static object CheckObject(IntPtr L, int pos, Type t)
        {
            object v;
            if (!TryTo(L, pos, t, true, out v)) throw LuaDLL.ArgError(L, pos, LuaMisc.GetTypeName(t));
            return v;
        }

        public static T[] CheckObjectArray<T>(IntPtr L, int pos)
        {
            if (LuaDLL.lua_type(L, pos) != LuaDLL.LUA_TTABLE) return (T[])CheckObject(L, pos, typeof(T[]));
            if (pos < 0) pos = LuaDLL.lua_gettop(L) + pos + 1;
            List<T> list = new List<T>();
            for (int i = 1; ; i++)
            {
                LuaDLL.lua_rawgeti(L, pos, i);
                if (LuaDLL.lua_isnil(L, -1)) break;
                object v;
                bool ok = TryTo(L, -1, typeof(T), true, out v);
                LuaDLL.lua_pop(L, 1);
                if (!ok) throw LuaDLL.ArgError(L, pos, LuaMisc.GetTypeName(typeof(T[])));
                list.Add((T)v);
            }
            LuaDLL.lua_pop(L, 1);
            return list.ToArray();
        }

        // Reads the value at pos; an integral number comes back as int so an enum cast unboxes it.
        public static object ToObject(IntPtr L, int pos)
        {
            int t = LuaDLL.lua_type(L, pos);
            if (t == LuaDLL.LUA_TNUMBER)
            {
                double d = LuaDLL.lua_tonumber(L, pos);
                int i = (int)d;
                return i == d ? (object)i : d;
            }
            return t == LuaDLL.LUA_TUSERDATA ? LuaState.Get(L).GetObject(L, pos) : ToVarObject(L, pos);
        }

        // The value at pos as C# sees it untyped: double, string, bool, LuaTable, LuaFunction, object.
        public static object ToVarObject(IntPtr L, int pos)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaDLL.LUA_TNUMBER: return LuaDLL.lua_tonumber(L, pos);
                case LuaDLL.LUA_TSTRING: return LuaDLL.lua_tostring(L, pos);
                case LuaDLL.LUA_TBOOLEAN: return LuaDLL.lua_toboolean(L, pos);
                case LuaDLL.LUA_TUSERDATA: return LuaState.Get(L).GetObject(L, pos);
                // Every table comes back as a LuaTable here, even one holding vector or colour
                // fields, unlike ToLua, which reads a Vector3, Quaternion or Color table back as
                // that value type.
                case LuaDLL.LUA_TTABLE:
                    LuaDLL.lua_pushvalue(L, pos);
                    return new LuaTable(LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX), LuaState.Get(L));
                case LuaDLL.LUA_TFUNCTION:
                    LuaDLL.lua_pushvalue(L, pos);
                    return new LuaFunction(LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX), LuaState.Get(L));
                default: return null;
            }
        }

        // Whether the value at pos converts to t (and, with convert, the converted value).
        internal static bool TryTo(IntPtr L, int pos, Type t, bool convert, out object v)
        {
            v = null;
            int lt = LuaDLL.lua_type(L, pos);
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            if (lt <= LuaDLL.LUA_TNIL) return !t.IsValueType || u != t;
            if (t == typeof(object))
            {
                if (convert) v = ToVarObject(L, pos);
                return true;
            }
            switch (lt)
            {
                case LuaDLL.LUA_TNUMBER:
                    if (u.IsEnum)
                    {
                        if (convert) v = Enum.ToObject(u, (long)LuaDLL.lua_tonumber(L, pos));
                        return true;
                    }
                    if (!u.IsPrimitive || u == typeof(bool) || u == typeof(IntPtr) || u == typeof(UIntPtr)) return false;
                    if (convert) v = u == typeof(char) ? (object)(char)LuaDLL.lua_tonumber(L, pos) : Convert.ChangeType(LuaDLL.lua_tonumber(L, pos), u);
                    return true;
                case LuaDLL.LUA_TSTRING:
                    if (u != typeof(string)) return false;
                    if (convert) v = LuaDLL.lua_tostring(L, pos);
                    return true;
                case LuaDLL.LUA_TBOOLEAN:
                    if (u != typeof(bool)) return false;
                    if (convert) v = LuaDLL.lua_toboolean(L, pos);
                    return true;
                case LuaDLL.LUA_TTABLE:
                    Func<IntPtr, int, object> reader;
                    if (valueReaders.TryGetValue(u, out reader))
                    {
                        if (convert) v = reader(L, pos);
                        return true;
                    }
                    if (!t.IsAssignableFrom(typeof(LuaTable))) return false;
                    if (convert) v = ToVarObject(L, pos);
                    return true;
                case LuaDLL.LUA_TFUNCTION:
                    if (t.IsAssignableFrom(typeof(LuaFunction)))
                    {
                        if (convert) v = ToVarObject(L, pos);
                        return true;
                    }
                    if (!typeof(Delegate).IsAssignableFrom(t)) return false;
                    if (convert)
                    {
                        Func<LuaFunction, Delegate> create;
                        if (!delegateCreators.TryGetValue(t, out create)) throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(t)));
                        v = create((LuaFunction)ToVarObject(L, pos));
                    }
                    return true;
                case LuaDLL.LUA_TUSERDATA:
                    object o = LuaState.Get(L).GetObject(L, pos);
                    if (o == null || !u.IsInstanceOfType(o)) return false;
                    v = o;
                    return true;
            }
            return false;
        }

        public static void PushObject(IntPtr L, object o)
        {
            if (o == null) LuaDLL.lua_pushnil(L);
            else LuaState.Get(L).PushObject(L, o);
        }

        public static void PushSealed<T>(IntPtr L, T o)
        {
            PushObject(L, o);
        }

        public static void PushValue(IntPtr L, ValueType v)
        {
            PushObject(L, v);
        }

        public static void Push(IntPtr L, Enum e)
        {
            // The enum goes to Lua as a plain number here, unlike ToLua, which pushes an enum as a
            // userdata of its type.
            PushVariant(L, e);
        }

        public static void Push(IntPtr L, LuaBaseRef r)
        {
            if (r == null) LuaDLL.lua_pushnil(L);
            else LuaDLL.lua_getref(L, r.GetReference());
        }

        public static void Push(IntPtr L, Delegate d)
        {
            PushObject(L, d);
        }

        public static void PushGeneric<T>(IntPtr L, T o)
        {
            if (StackTraits<T>.Push != null) StackTraits<T>.Push(L, o);
            else PushVariant(L, o);
        }

        public static void PushVariant(IntPtr L, object o)
        {
            Action<IntPtr, object> writer;
            if (o == null) LuaDLL.lua_pushnil(L);
            else if (o is string) LuaDLL.lua_pushstring(L, (string)o);
            else if (o is bool) LuaDLL.lua_pushboolean(L, (bool)o);
            else if (o is Enum) LuaDLL.lua_pushnumber(L, Convert.ToInt64(o));
            else if (o is LuaBaseRef) Push(L, (LuaBaseRef)o);
            else if (o is char) LuaDLL.lua_pushnumber(L, (char)o);
            else if (o.GetType().IsPrimitive && !(o is IntPtr) && !(o is UIntPtr)) LuaDLL.lua_pushnumber(L, Convert.ToDouble(o));
            else if (valueWriters.TryGetValue(o.GetType(), out writer)) writer(L, o);
            else PushObject(L, o);
        }
    }
}

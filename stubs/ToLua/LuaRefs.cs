// Stand-in for ToLua's LuaBaseRef, LuaFunction and LuaTable: C# handles on Lua values kept in the
// registry. Two handles are equal when they hold the same Lua value.
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaBaseRef : IDisposable
    {
        protected int reference;
        protected LuaState luaState;

        public LuaBaseRef(int reference, LuaState state)
        {
            this.reference = reference;
            luaState = state;
        }

        protected IntPtr L { get { return luaState.L; } }

        public int GetReference() { return reference; }

        public LuaState GetLuaState() { return luaState; }

        public virtual void Dispose()
        {
            if (reference > 0 && luaState.L != IntPtr.Zero) LuaDLL.luaL_unref(luaState.L, LuaDLL.LUA_REGISTRYINDEX, reference);
            reference = -1;
        }

        public override bool Equals(object o)
        {
            LuaBaseRef r = o as LuaBaseRef;
            if ((object)r == null) return false;
            if (ReferenceEquals(this, r)) return true;
            if (r.luaState != luaState || reference <= 0 || r.reference <= 0) return false;
            LuaDLL.lua_getref(L, reference);
            LuaDLL.lua_getref(L, r.reference);
            bool eq = LuaDLL.lua_rawequal(L, -1, -2) != 0;
            LuaDLL.lua_pop(L, 2);
            return eq;
        }

        public override int GetHashCode()
        {
            if (reference <= 0) return 0;
            LuaDLL.lua_getref(L, reference);
            int h = LuaDLL.lua_topointer(L, -1).GetHashCode();
            LuaDLL.lua_pop(L, 1);
            return h;
        }

        public static bool operator ==(LuaBaseRef a, LuaBaseRef b)
        {
            return (object)a == null ? (object)b == null : a.Equals(b);
        }

        public static bool operator !=(LuaBaseRef a, LuaBaseRef b)
        {
            return !(a == b);
        }
    }

    public class LuaFunction : LuaBaseRef
    {
        readonly Stack<int> tops = new Stack<int>();
        int cursor;

        public LuaFunction(int reference, LuaState state) : base(reference, state)
        {
        }

        public void BeginPCall()
        {
            tops.Push(LuaDLL.lua_gettop(L));
            LuaDLL.lua_getref(L, luaState.tracebackRef);
            LuaDLL.lua_getref(L, reference);
        }

        // Calls with the pushed arguments; a Lua error comes back as LuaException with its message.
        public void PCall()
        {
            int top = tops.Peek();
            if (LuaDLL.lua_pcall(L, LuaDLL.lua_gettop(L) - top - 2, LuaDLL.LUA_MULTRET, top + 1) != 0)
            {
                string err = LuaDLL.lua_tostring(L, -1);
                LuaDLL.lua_settop(L, tops.Pop());
                throw new LuaException(err);
            }
            cursor = top + 1;
        }

        public void EndPCall()
        {
            LuaDLL.lua_settop(L, tops.Pop());
        }

        public void Push(object o) { ToLua.PushVariant(L, o); }
        public void PushObject(object o) { ToLua.PushObject(L, o); }
        public void PushGeneric<T>(T o) { ToLua.PushGeneric(L, o); }
        public void PushByteBuffer(byte[] buffer, int len = -1) { LuaDLL.lua_pushlstring(L, buffer, len < 0 ? buffer.Length : len); }

        // Results are read in order after PCall.
        public T CheckValue<T>() { return (T)ToLua.CheckObject(L, ++cursor, typeof(T)); }

        public void Call() { BeginPCall(); PCall(); EndPCall(); }
        public void Call<T1>(T1 a1) { BeginPCall(); PushGeneric(a1); PCall(); EndPCall(); }
        public void Call<T1, T2>(T1 a1, T2 a2) { BeginPCall(); PushGeneric(a1); PushGeneric(a2); PCall(); EndPCall(); }
        public void Call<T1, T2, T3>(T1 a1, T2 a2, T3 a3) { BeginPCall(); PushGeneric(a1); PushGeneric(a2); PushGeneric(a3); PCall(); EndPCall(); }
        public void Call<T1, T2, T3, T4>(T1 a1, T2 a2, T3 a3, T4 a4) { BeginPCall(); PushGeneric(a1); PushGeneric(a2); PushGeneric(a3); PushGeneric(a4); PCall(); EndPCall(); }
        public void Call<T1, T2, T3, T4, T5>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5) { BeginPCall(); PushGeneric(a1); PushGeneric(a2); PushGeneric(a3); PushGeneric(a4); PushGeneric(a5); PCall(); EndPCall(); }
        public void Call<T1, T2, T3, T4, T5, T6>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6) { BeginPCall(); PushGeneric(a1); PushGeneric(a2); PushGeneric(a3); PushGeneric(a4); PushGeneric(a5); PushGeneric(a6); PCall(); EndPCall(); }

        R Result<R>() { R r = CheckValue<R>(); EndPCall(); return r; }
        public R Invoke<R>() { BeginPCall(); PCall(); return Result<R>(); }
        public R Invoke<T1, R>(T1 a1) { BeginPCall(); PushGeneric(a1); PCall(); return Result<R>(); }
        public R Invoke<T1, T2, R>(T1 a1, T2 a2) { BeginPCall(); PushGeneric(a1); PushGeneric(a2); PCall(); return Result<R>(); }
        public R Invoke<T1, T2, T3, R>(T1 a1, T2 a2, T3 a3) { BeginPCall(); PushGeneric(a1); PushGeneric(a2); PushGeneric(a3); PCall(); return Result<R>(); }
        public R Invoke<T1, T2, T3, T4, R>(T1 a1, T2 a2, T3 a3, T4 a4) { BeginPCall(); PushGeneric(a1); PushGeneric(a2); PushGeneric(a3); PushGeneric(a4); PCall(); return Result<R>(); }

        // Calls with any arguments and returns every result untyped.
        public object[] LazyCall(params object[] args)
        {
            BeginPCall();
            if (args != null) foreach (object a in args) Push(a);
            PCall();
            object[] results = new object[LuaDLL.lua_gettop(L) - cursor];
            for (int i = 0; i < results.Length; i++) results[i] = ToLua.ToVarObject(L, cursor + 1 + i);
            EndPCall();
            return results;
        }
    }

    public class LuaTable : LuaBaseRef
    {
        public LuaTable(int reference, LuaState state) : base(reference, state)
        {
        }

        /// <summary>
        /// Both indexers get and set raw here, so a metatable's __index and __newindex never run;
        /// ToLua's string-key indexer goes through lua_gettable and lua_settable, which run them.
        /// </summary>
        public object this[string key] { get { return RawGet(key); } set { RawSet(key, value); } }
        public object this[int key] { get { return RawGet(key); } set { RawSet(key, value); } }

        object RawGet(object key)
        {
            LuaDLL.lua_getref(L, reference);
            ToLua.PushVariant(L, key);
            LuaDLL.lua_rawget(L, -2);
            object o = ToLua.ToVarObject(L, -1);
            LuaDLL.lua_pop(L, 2);
            return o;
        }

        void RawSet(object key, object value)
        {
            LuaDLL.lua_getref(L, reference);
            ToLua.PushVariant(L, key);
            ToLua.PushVariant(L, value);
            LuaDLL.lua_rawset(L, -3);
            LuaDLL.lua_pop(L, 1);
        }
    }
}

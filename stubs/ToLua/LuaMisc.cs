// Stand-in for ToLua's small types: LuaException, the attributes, LuaMisc, LuaDelegate (base of
// DelegateFactory's *_Event classes), the per-type traits that DelegateFactory.Register fills, and
// TypeChecker (the overload tests of the wraps).
using System;
using System.Reflection;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string msg) : base(msg)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class NoToLuaAttribute : Attribute
    {
    }

    public static class LuaMisc
    {
        public static string GetTypeName(Type t)
        {
            return t.FullName ?? t.Name;
        }
    }

    public class LuaDelegate
    {
        public LuaFunction func;
        public LuaTable self;
        public MethodInfo method;

        public LuaDelegate(LuaFunction func)
        {
            this.func = func;
        }

        public LuaDelegate(LuaFunction func, LuaTable self)
        {
            this.func = func;
            this.self = self;
        }
    }

    // create is a DelegateFactory.DelegateCreate: (LuaFunction func, LuaTable self, bool flag) -> Delegate.
    public static class DelegateTraits<T>
    {
        static Delegate create;

        public static void Init(Delegate create)
        {
            DelegateTraits<T>.create = create;
            ToLua.delegateCreators[typeof(T)] = func => (Delegate)(object)Create(func);
        }

        public static T Create(LuaFunction func)
        {
            return (T)create.DynamicInvoke(func, null, false);
        }
    }

    public static class TypeTraits<T>
    {
        public static Func<IntPtr, int, bool> Check;

        public static void Init(Func<IntPtr, int, bool> check)
        {
            Check = check;
        }
    }

    public static class StackTraits<T>
    {
        public static Action<IntPtr, T> Push;
    }

    public static class TypeChecker
    {
        public static bool CheckTypes<T>(IntPtr L, int pos)
        {
            object v;
            return TypeTraits<T>.Check != null ? TypeTraits<T>.Check(L, pos) : ToLua.TryTo(L, pos, typeof(T), false, out v);
        }

        public static bool CheckDelegateType(Type t, IntPtr L, int pos)
        {
            int lt = LuaDLL.lua_type(L, pos);
            return lt <= LuaDLL.LUA_TNIL || lt == LuaDLL.LUA_TFUNCTION || t.IsInstanceOfType(LuaState.Get(L).GetObject(L, pos));
        }
    }
}

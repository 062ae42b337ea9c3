/*
 * GetFunction asks the Lua state for a name once and caches whatever comes back, null included, so
 * that name is never looked up again until Release. Release disposes the non-null entries and
 * empties the cache.
 */
using System.Collections.Generic;
using LuaInterface;

/// <summary>Caches the Lua callbacks that entities call by name.</summary>
public static class LuaCallBackHolder
{
    private static readonly Dictionary<string, LuaFunction> s_Functions = new Dictionary<string, LuaFunction>();

    public static LuaFunction GetFunction(string name)
    {
        LuaFunction func;
        if (!s_Functions.TryGetValue(name, out func))
        {
            func = LuaClient.Instance.Lua.GetFunction(name, false);
            s_Functions[name] = func;
        }
        return func;
    }

    public static void Release()
    {
        foreach (LuaFunction func in s_Functions.Values)
        {
            if (func != null)
                func.Dispose();
        }
        s_Functions.Clear();
    }
}

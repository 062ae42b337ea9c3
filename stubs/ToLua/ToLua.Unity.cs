// Stand-in for ToLua's Unity value-type marshalling: Vector2/3/4, Quaternion and Color are Lua tables
// with their fields (x, y, z, w / r, g, b, a); UnityEngine.Object is a userdata like any object.
using System;
using UnityEngine;

namespace LuaInterface
{
    public static partial class ToLua
    {
        static ToLua()
        {
            AddValue(new[] { "x", "y" }, v => new[] { v.x, v.y }, f => new Vector2(f[0], f[1]));
            AddValue(new[] { "x", "y", "z" }, v => new[] { v.x, v.y, v.z }, f => new Vector3(f[0], f[1], f[2]));
            AddValue(new[] { "x", "y", "z", "w" }, v => new[] { v.x, v.y, v.z, v.w }, f => new Vector4(f[0], f[1], f[2], f[3]));
            AddValue(new[] { "x", "y", "z", "w" }, v => new[] { v.x, v.y, v.z, v.w }, f => new Quaternion(f[0], f[1], f[2], f[3]));
            AddValue(new[] { "r", "g", "b", "a" }, v => new[] { v.r, v.g, v.b, v.a }, f => new Color(f[0], f[1], f[2], f[3]));
        }

        static void AddValue<T>(string[] names, Func<T, float[]> fields, Func<float[], T> make)
        {
            valueWriters[typeof(T)] = (L, o) =>
            {
                float[] f = fields((T)o);
                // The table gets no metatable here, unlike ToLua, which gives it the matching
                // Lua-side class (Vector3, Quaternion, Color and so on), so that class's methods
                // and operators work on it in Lua.
                LuaDLL.lua_createtable(L, 0, names.Length);
                for (int i = 0; i < names.Length; i++)
                {
                    LuaDLL.lua_pushstring(L, names[i]);
                    LuaDLL.lua_pushnumber(L, f[i]);
                    LuaDLL.lua_rawset(L, -3);
                }
            };
            valueReaders[typeof(T)] = (L, pos) =>
            {
                if (pos < 0) pos = LuaDLL.lua_gettop(L) + pos + 1;
                float[] f = new float[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    LuaDLL.lua_pushstring(L, names[i]);
                    LuaDLL.lua_rawget(L, pos);
                    f[i] = (float)LuaDLL.lua_tonumber(L, -1);
                    LuaDLL.lua_pop(L, 1);
                }
                return make(f);
            };
        }

        public static Vector3 ToVector3(IntPtr L, int pos) { return (Vector3)valueReaders[typeof(Vector3)](L, pos); }
        public static Quaternion ToQuaternion(IntPtr L, int pos) { return (Quaternion)valueReaders[typeof(Quaternion)](L, pos); }
        public static void Push(IntPtr L, Vector3 v) { PushVariant(L, v); }
        public static void Push(IntPtr L, Quaternion q) { PushVariant(L, q); }
        public static void Push(IntPtr L, UnityEngine.Object o) { PushObject(L, o); }
    }
}

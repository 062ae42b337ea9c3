/*
 * Keeps a static table from an integer type key to a minimap config holding a path and a static
 * flag. Reg adds a config only for a new key; a repeated key returns false and keeps the first
 * entry.
 */
using LuaInterface;
using System.Collections.Generic;
namespace Assets.Scripts.Game3D
{
    public static class MiniMapDB
    {
        [NoToLuaAttribute]
        public static Dictionary<int, MiniMapConfig> Data = new Dictionary<int, MiniMapConfig>();

        public static bool Reg(int typ, string path, bool isStatic)
        {
            if (Data.ContainsKey(typ))
            {
                return false;
            }
            MiniMapConfig data = new MiniMapConfig(path, isStatic);
            Data.Add(typ, data);

            return true;
        }

        [NoToLuaAttribute]
        public struct MiniMapConfig
        {
            public string path;
            public bool isStatic;

            public MiniMapConfig(string path, bool isStatic)
            {
                this.path = path;
                this.isStatic = isStatic;
            }
        }
    }
}

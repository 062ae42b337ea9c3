// Stand-in for ToLua's LuaFileUtils: reads Lua files from the loose Lua folder of the data,
// <streamingAssetsPath>/<pckLuaRoot> (pckLuaRoot is LuaConst.PckLuaDir, "lua"); a name without
// ".lua" gets it; a path not found there is tried as given (absolute or from the working directory).
using System.IO;

namespace LuaInterface
{
    public class LuaFileUtils
    {
        public static LuaFileUtils Instance = new LuaFileUtils();
        public static string pckLuaRoot = "lua";
        // The folder that holds the Lua roots; LuaClient sets it to Application.streamingAssetsPath.
        public static string dataRoot = ".";

        public string FindFile(string fileName)
        {
            if (!fileName.EndsWith(".lua")) fileName += ".lua";
            string path = Path.Combine(dataRoot, pckLuaRoot, fileName);
            return File.Exists(path) ? path : File.Exists(fileName) ? fileName : null;
        }

        public byte[] ReadFile(string fileName)
        {
            string path = FindFile(fileName);
            return path == null ? null : File.ReadAllBytes(path);
        }
    }
}

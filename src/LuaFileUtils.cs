namespace LuaInterface
{
	/// <summary>
	/// Reads Lua files under the Lua root pckLuaRoot ("lua": the lua pack, else the loose data/lua
	/// folder, as AFileImage finds files). A name gets ".lua" when it has none; a name not found under
	/// the root is read as a disk path (full or relative to the working folder).
	/// </summary>
	public class LuaFileUtils
	{
		public static LuaFileUtils Instance = new LuaFileUtils();
		public static string pckLuaRoot = LuaConst.PckLuaDir;

		public byte[] ReadFile(string fileName)
		{
			if (!fileName.EndsWith(".lua")) fileName += ".lua";
			AFileImage file = new AFileImage();
			if (file.Open(new AString(pckLuaRoot + "/" + fileName, true), false) || file.Open(new AString(fileName, true), true))
			{
				return file.GetBuffer();
			}
			return null;
		}
	}
}

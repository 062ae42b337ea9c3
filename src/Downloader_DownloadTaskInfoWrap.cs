/*
 * Exposes Downloader.DownloadTaskInfo to Lua through ToLua. Register declares the class, a New
 * constructor and eight fields between BeginClass and EndClass. Each static callback reads its
 * inputs from the Lua stack and returns how many results it pushed. Every field has a getter and a
 * null setter, so Lua can read a task's fields but cannot assign them.
 */
using System;
using LuaInterface;
public class Downloader_DownloadTaskInfoWrap
{
	public static void Register(LuaState L)
	{
		// Passing null as the base type gives the class no Lua-side parent, unlike
		// ECExpPackDepend, which is registered with object.
		L.BeginClass(typeof(Downloader.DownloadTaskInfo), null);
		L.RegFunction("New", _CreateDownloader_DownloadTaskInfo);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a field name with its getter, and the null setter makes the field
		// read-only from Lua.
		L.RegVar("md5", get_md5, null);
		L.RegVar("url", get_url, null);
		L.RegVar("localPath", get_localPath, null);
		L.RegVar("status", get_status, null);
		L.RegVar("totalSize", get_totalSize, null);
		L.RegVar("finishedSize", get_finishedSize, null);
		L.RegVar("quiet_mode", get_quiet_mode, null);
		L.RegVar("errorCode", get_errorCode, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateDownloader_DownloadTaskInfo(IntPtr L)
	{
		try
		{
			// The argument count alone picks the overload: exactly 8 arguments build a fully
			// populated task and exactly 0 build a default one. Any other count, such as 7, raises
			// a Lua error that names the constructor.
			int count = LuaDLL.lua_gettop(L);

			if (count == 8)
			{
				string arg0 = ToLua.CheckString(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				string arg2 = ToLua.CheckString(L, 3);
				// Enum arguments are fetched as objects checked against the enum type and then
				// unboxed by the cast.
				Downloader.DownloadTaskStatus arg3 = (Downloader.DownloadTaskStatus)ToLua.CheckObject(L, 4, typeof(Downloader.DownloadTaskStatus));
				// The two sizes are read through the int64 checks so that the whole long range can
				// cross between Lua and C#.
				long arg4 = LuaDLL.tolua_checkint64(L, 5);
				long arg5 = LuaDLL.tolua_checkint64(L, 6);
				bool arg6 = LuaDLL.luaL_checkboolean(L, 7);
				Downloader.DownloadTaskErrorCode arg7 = (Downloader.DownloadTaskErrorCode)ToLua.CheckObject(L, 8, typeof(Downloader.DownloadTaskErrorCode));
				Downloader.DownloadTaskInfo obj = new Downloader.DownloadTaskInfo(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				// The new object is pushed with PushValue, whereas ECExpPackDepend's constructor
				// uses PushObject; returning 1 tells Lua that one result is on the stack.
				ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 0)
			{
				Downloader.DownloadTaskInfo obj = new Downloader.DownloadTaskInfo();
				ToLua.PushValue(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Downloader.DownloadTaskInfo.New");
			}
		}
		catch (Exception e)
		{
			// Any C# exception here, including a failed argument check, is turned into a Lua
			// error.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_md5(IntPtr L)
	{
		// obj is declared before the try so the catch can still pass it to toluaL_exception. If it
		// is null, o.md5 throws, and the error is reported as indexing md5 on a nil value.
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Downloader.DownloadTaskInfo o = (Downloader.DownloadTaskInfo)obj;
			string ret = o.md5;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index md5 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_url(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Downloader.DownloadTaskInfo o = (Downloader.DownloadTaskInfo)obj;
			string ret = o.url;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index url on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_localPath(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Downloader.DownloadTaskInfo o = (Downloader.DownloadTaskInfo)obj;
			string ret = o.localPath;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index localPath on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_status(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Downloader.DownloadTaskInfo o = (Downloader.DownloadTaskInfo)obj;
			Downloader.DownloadTaskStatus ret = o.status;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index status on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_totalSize(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Downloader.DownloadTaskInfo o = (Downloader.DownloadTaskInfo)obj;
			long ret = o.totalSize;
			// totalSize goes back through the int64 push, which matches how the constructor reads
			// it.
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index totalSize on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_finishedSize(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Downloader.DownloadTaskInfo o = (Downloader.DownloadTaskInfo)obj;
			long ret = o.finishedSize;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index finishedSize on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_quiet_mode(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Downloader.DownloadTaskInfo o = (Downloader.DownloadTaskInfo)obj;
			bool ret = o.quiet_mode;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index quiet_mode on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_errorCode(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Downloader.DownloadTaskInfo o = (Downloader.DownloadTaskInfo)obj;
			Downloader.DownloadTaskErrorCode ret = o.errorCode;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index errorCode on a nil value");
		}
	}

}

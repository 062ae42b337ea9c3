/*
 * Holds three read-only data pools in one shared instance and turns their records into Lua tables
 * for scripts. Init loads the element, version and game UI pools. The files come from the DataPool
 * folder on disk when isReadDPC is set, or from the package when it is not. ReloadDPC, Release and
 * EnableLuaTbls rebuild or drop these pools. Lookups run through FindByKey and Query on the
 * element or game UI pool, and TransVar2Table turns the results into Lua tables: arrays become
 * 1-based lists and structs become tables keyed by member name. GetDataStr answers from Lua when
 * Lua table search is on, from the pools when it is off, and with an empty string while the switch
 * is unset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class DataPoolMgr
{
    public static DataPoolMgr Instance {get{ return instance; }}
    /// <summary>
    /// When true, each load reads loose .dpc files under DPC_PATH; when false, it reads them from
    /// the packaged DataPool folder. It is read at every load, so it must be set before Init to
    /// take effect there.
    /// </summary>
    public bool isReadDPC = false;

    /// <summary>
    /// DP Load Common Path
    /// </summary>
    public const string DPC_PATH = "/../DataPool";

    /// <summary>
    /// Null means not loaded; initElementData assigns it and Release clears it.
    /// </summary>
    private DataPool ElementDP;
    private DataPool VersionDP;
    private DataPool GameUIDP;

    /// <summary>
    /// Created once when the type is initialised and never replaced, so Instance is never null.
    /// </summary>
    static DataPoolMgr instance = new DataPoolMgr();

    /// <summary>
    /// The lookups below resolve only Element and GameUI to a pool; Server or a combination of
    /// flags matches no branch, so those lookups return null or log an error.
    /// </summary>
    [Flags]
    public enum EDataPoolStore
    {
        Element = 1<<0,
        GameUI = 1 << 1,
        Server= 1 << 2,
    };

    public bool Init()
    {
        return initElementData();
    }

    
    /// <summary>
    /// Loads only when no pool is loaded yet and Lua table search is unset or off; otherwise it
    /// returns true at once. All three loads are attempted even if one fails, and the result is
    /// true only if all succeed. The pools stay assigned after a failed load, so a later call
    /// returns true without reloading.
    /// </summary>
    private bool initElementData()
    {
        if (ElementDP == null && (!_isLuaTblsEnabled.HasValue || !_isLuaTblsEnabled.Value))
        {
            ElementDP = new DataPool();
            VersionDP = new DataPool();
            GameUIDP = new DataPool();

            bool isOk1 = false;
            bool isOk2 = false;
            bool isOk3 = false;

            if (isReadDPC)
            {
                isOk1 = ElementDP.Load(DPC_PATH + "/elementdata.dpc", DataPool.DataPoolLoad.ReadOnly);
                isOk2 = VersionDP.Load(DPC_PATH + "/version.dpc", DataPool.DataPoolLoad.ReadOnly);
                isOk3 = GameUIDP.Load(DPC_PATH + "/gameui_eng.dpc", DataPool.DataPoolLoad.ReadOnly);
            }
            else
            {
                isOk1 = ElementDP.LoadFromPackage("DataPool" + "\\elementdata.dpc", DataPool.DataPoolLoad.ReadOnly);
                isOk2 = VersionDP.LoadFromPackage("DataPool" + "\\version.dpc", DataPool.DataPoolLoad.ReadOnly);
                isOk3 = GameUIDP.LoadFromPackage("DataPool" + "\\gameui_eng.dpc", DataPool.DataPoolLoad.ReadOnly);
            }
            return isOk1 && isOk2 && isOk3;
        }

        return true;
    }

    /// <summary>
    /// The name is matched in the order elementdata, version, gameui, so a name containing more
    /// than one matches the first. The matched pool is released and reloaded in place from
    /// dpcName.dpc, then Lua is told through API_ReloadDatapoolFinished with tabName. An unmatched
    /// name returns without calling Lua. A matched pool that is null skips the reload but still
    /// calls Lua.
    /// </summary>
    public void ReloadDPC(string tabName, string dpcName)
    {
        DataPool dpTmp = null;

        if (dpcName.Contains("elementdata"))
        {
            dpTmp = ElementDP;
        }
        else if (dpcName.Contains("version"))
        {
            dpTmp = VersionDP;
        }
        else if (dpcName.Contains("gameui"))
        {
            dpTmp = GameUIDP;
        }
        else
        {
            return;
        }

        if (dpTmp != null)
        {
            dpTmp.Release();

            if (isReadDPC)
            {
                dpTmp.Load($"{DPC_PATH}/{dpcName}.dpc", DataPool.DataPoolLoad.ReadOnly);
            }
            else
            {
                dpTmp.LoadFromPackage($"{"DataPool"}\\{dpcName}.dpc", DataPool.DataPoolLoad.ReadOnly);
            }
        }

        Util.CallLuaMethod(string.Empty, "API_ReloadDatapoolFinished", tabName);
    }

    /// <summary>
    /// Also resets the Lua-table switch to unset, so GetDataStr returns empty until EnableLuaTbls
    /// runs again. A later Init loads all three pools afresh.
    /// </summary>
    public void Release()
    {
        _isLuaTblsEnabled = null;

        if (ElementDP != null)
        {
            ElementDP.Release();
            ElementDP = null;
        }
        if (VersionDP != null)
        {
            VersionDP.Release();
            VersionDP = null;
        }
        if (GameUIDP != null)
        {
            GameUIDP.Release();
            GameUIDP = null;
        }
    }

    //枚举成员，RecordStruct
    static DataPoolVariable[] getEnumMember(DataPoolIterator itBegin, DataPoolIterator itEnd)
    {
        // Gives one variable per member in the range from itBegin up to but not including itEnd;
        // an empty range gives an empty array.
        List<DataPoolVariable> vars = new List<DataPoolVariable>();
        for (DataPoolIterator it = itBegin; it != itEnd; it++)
        {
            var var = it.ToVariable();
            vars.Add(var);
        }

        return vars.ToArray();
    }

    static DataPoolVariable[] EnumArray(DataPoolElementIterator itFirst, DataPoolElementIterator itLast)
    {
        List<DataPoolVariable> vars = new List<DataPoolVariable>();
        // Walks a clone of itFirst up to itLast, giving one variable per array element.
        for (DataPoolElementIterator it = itFirst.Clone(); it != itLast; it++)
        {
            var var = it.ToVariable();
            vars.Add(var);
        }
        return vars.ToArray();
    }

    /// <summary>
    /// Returns null for an invalid variable, so callers must check validity before indexing the
    /// result.
    /// </summary>
    static DataPoolVariable[] GetArray(DataPoolVariable var)
    {
        return var.IsValid() ? 
            EnumArray(var.array_begin(), var.array_end())
            : null;
    }
    
    static DataPoolVariable[] GetMember(DataPoolVariable var)
    {
        return var.IsValid()
            ? getEnumMember(var.begin(), var.end())
            : null;
    }

    /// <summary>
    /// Looks up record id in table strType. Returns null for any store other than Element or
    /// GameUI, and when that pool is not loaded, as before Init or after Release.
    /// </summary>
    public static DataPoolVariable FindByKey(EDataPoolStore eDP, string strType, int id)
    {
        DataPoolVariable var = null;
        DataPool tDP = null;

        if (eDP == EDataPoolStore.Element) tDP = Instance.ElementDP;
        else if(eDP == EDataPoolStore.GameUI) tDP= Instance.GameUIDP;

        if (tDP != null)
        {
            var = tDP.FindByKey(strType, id);
        }

        return var;
    }

    /// <summary>
    /// Converts the query result with the current Lua state. Returns null when the store is
    /// unsupported, the pool is unloaded or the query finds nothing.
    /// </summary>
    public static LuaTable GetQueryTable(DataPoolMgr.EDataPoolStore eDP, string name)
    {
        DataPool tDP = null;
        DataPoolVariable var = null;

        if (eDP == EDataPoolStore.Element) tDP = Instance.ElementDP;
        else if (eDP == EDataPoolStore.GameUI) tDP = Instance.GameUIDP;

        if (tDP != null)
        {
            var = tDP.Query(name);
        }

        if (var != null)
        {
            return TransVar2Table(var);
        }

        return null;
    }

    /// <summary>
    /// Forwards to the chosen pool and logs an error instead when that pool is missing.
    /// </summary>
    public static void SetKeyOfArray(DataPoolMgr.EDataPoolStore eDP, string strType, string strTemplate, string strKey)
    {
        DataPool tDP = null;

        if (eDP == EDataPoolStore.Element) tDP = Instance.ElementDP;
        else if (eDP == EDataPoolStore.GameUI) tDP = Instance.GameUIDP;

        if (tDP != null)
        {
            tDP.SetKeyOfArray(strType, strTemplate, strKey);
        }
        else
        {
            Debug.LogError("There is no datapool to setKeyofArray");
        }

        return;
    }

    /// <summary>
    /// Writes one element at the given 1-based index. Strings, floats and signed or unsigned
    /// integers become Lua values, and structs become nested tables. Any other type category leaves
    /// the slot unset, which leaves a hole in the Lua list.
    /// </summary>
    static void SetArrayTable(LuaState luaState, LuaTable table, int index, DataPoolVariable var)
    {
        DataPool.TypeCategory type = var.GetTypeCategory();

        if (type == DataPool.TypeCategory.STRING)
        {
            table[index] = var.ToString();
        }
        else if (type == DataPool.TypeCategory.FLOAT)
        {
            table[index] = var.ToFloat();
        }
        else if (type == DataPool.TypeCategory.DWORD)
        {
            table[index] = var.ToInterger();
        }
        else if (type == DataPool.TypeCategory.STRING)
        {
            table[index] = var.ToString();
        }
        else if (type == DataPool.TypeCategory.SDWORD)
        {
            table[index] = var.ToInterger();
        }
        else if (type == DataPool.TypeCategory.STRUCT)//数组中的Struct也需要转lua
        {
            table[index] = TransVar2Table(luaState, var);
        }
    }

    /// <summary>
    /// Uses the same type conversions as SetArrayTable but stores the value under the variable's
    /// own name instead of an index.
    /// </summary>
    static void SetTable(LuaState luaState, LuaTable table, DataPoolVariable var)
    {
        string name = var.VariableName();
        DataPool.TypeCategory type = var.GetTypeCategory();

        if (type == DataPool.TypeCategory.STRING)
        {
            table[name] = var.ToString();
        }
        else if (type == DataPool.TypeCategory.FLOAT)
        {
            table[name] = var.ToFloat();
        }
        else if (type == DataPool.TypeCategory.DWORD)
        {
            table[name] = var.ToInterger();
        }
        else if (type == DataPool.TypeCategory.STRING)
        {
            table[name] = var.ToString();
        }
        else if (type == DataPool.TypeCategory.SDWORD)
        {
            table[name] = var.ToInterger();
        }
        else if (type == DataPool.TypeCategory.STRUCT)//数组中的Struct也需要转lua
        {
            table[name] = TransVar2Table(luaState, var);
        }
    }

    [NoToLua]
    public static LuaTable TransVar2Table(LuaState luaState, DataPoolVariable var)
    {
        if (var == null)
        {
            Debug.LogError($"TransVar2Table DataPoolVariable is null");
            return null;
        }
            
        if (!var.IsValid())
        {
            Debug.LogError($" DataPoolVariable is not valid:{var.VariableName()}");
            return null;
        }

        //判断var是否为结构体数组？
        LuaTable LT = luaState.NewTable(0, 0);
        // A variable of length 1 that is not a dynamic array takes the struct branch below.
        if (var.GetLength() > 1 || var.IsDynamicArray())
        {
            //var是一个数组
            DataPoolVariable[] vars = GetArray(var);
            for (int j = 0; j < vars.Length; j++)
            {
                SetArrayTable(luaState, LT, j + 1, vars[j]);
                vars[j].Dispose();
            }
        }
        else
        {
            //var是一个结构体
            //遍历结构体的所有成员
            for (DataPoolIterator iterator = var.begin(); iterator != var.end(); ++iterator)
            {
                DataPoolVariable v = iterator.ToVariable();
                // Dynamic-array members become nested 1-based lists under the member name; all
                // other members, including nested structs, go through SetTable.
                if (v.IsDynamicArray())
                {
                    LuaTable t = luaState.NewTable(0, 0);

                    DataPoolVariable[] vars = GetArray(v);
                    for (int j = 0; j < vars.Length; j++)
                    {
                        SetArrayTable(luaState, t, j + 1, vars[j]);
                        vars[j].Dispose();
                    }

                    LT[v.VariableName()] = t;
                }
                else
                {
                    SetTable(luaState, LT, v);
                }
                    
                // Disposed after its value is copied, whichever branch ran.
                v.Dispose();
            }
        }

        return LT;
    }

    public static LuaTable TransVar2Table(DataPoolVariable var)
    {
        // Uses the Lua state of the running LuaClient.
        return TransVar2Table(LuaClient.Instance.Lua, var);
    }

    /// <summary>
    /// Three states: null until EnableLuaTbls is called and again after Release, true to answer
    /// lookups from Lua, false to answer them from the pools. While it is true, initElementData
    /// loads nothing.
    /// </summary>
    static bool? _isLuaTblsEnabled;

    [NoToLua]
    public static string GetDataStr(LuaState luaState, EDataPoolStore dpType, string tblAlias, int id, string key)
    {
        if (!_isLuaTblsEnabled.HasValue)
        {
            return string.Empty;
        }

        if (_isLuaTblsEnabled.Value)
        {
            return luaState.Invoke<EDataPoolStore, string, int, string, string>(
                "DataPoolManager.GetData", dpType, tblAlias, id, key, true);
        }

        DataPoolVariable var = FindByKey(dpType, tblAlias, id);
        return var != null && var.IsValid() ? var.MemberOf(key).ToString() : string.Empty;
    }

    public static string GetDataStr(EDataPoolStore dpType, string tblAlias, int id, string key)
    {
        // Checked here too, so an unset switch returns before LuaClient is touched.
        if (!_isLuaTblsEnabled.HasValue)
        {
            return string.Empty;
        }
        return GetDataStr(LuaClient.Instance.Lua, dpType, tblAlias, id, key);
    }

    /// <summary>
    /// Turn lua table searching on or off.
    /// </summary>
    public static void EnableLuaTbls(bool enable)
    {
        // Switching off loads the pools at once if none are loaded; switching on keeps any loaded
        // pools, but lookups then go to Lua.
        _isLuaTblsEnabled = enable;
        if (!enable && !Instance.initElementData())
        {
            Debug.LogError("Failed to initialize DPC");
        }
    }

    [NoToLua]
    public static LuaTable GetFiles(LuaState luaState, string dir, string searchPattern, bool topDirectoryOnly)
    {
        var table = luaState.NewTable(0, 0);
        var files = Directory.GetFiles(dir, searchPattern, topDirectoryOnly ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories);
        var i = 1;
        foreach (var file in files)
        {
            table[i++] = file.Replace('\\', '/');
        }

        return table;
    }

    public static LuaTable GetFiles(string dir, string searchPattern, bool topDirectoryOnly)
    {
        return GetFiles(LuaClient.Instance.Lua, dir, searchPattern, topDirectoryOnly);
    }

    [NoToLua]
    public delegate void OnLoadDpProgress(string tblName, int tblIdx, int tblNum);
    [NoToLua]
    public static LuaTable LoadDp(LuaState luaState, string dpName, string tblName = null, OnLoadDpProgress cb = null)
    {
        var ret = luaState.NewTable(0, 0);
        DataPool dp = new DataPool();

        if (instance.isReadDPC)
        {
            dp.Load($"{DPC_PATH}/{dpName}.dpc", DataPool.DataPoolLoad.ReadOnly);
        }
        else
        {
            dp.LoadFromPackage($"{"DataPool"}\\{dpName}.dpc", DataPool.DataPoolLoad.ReadOnly);
        }

        // Calc table num
        int tblNum = 0;
        if (cb != null)
        {
            if (string.IsNullOrEmpty(tblName))
            {
                for (DataPoolIterator i = dp.begin(); i != dp.end(); i++)
                {
                    ++tblNum;
                }
                dp.Release();
                dp = new DataPool();

                if (instance.isReadDPC)
                {
                    dp.Load($"{DPC_PATH}/{dpName}.dpc", DataPool.DataPoolLoad.ReadOnly);
                }
                else
                {
                    dp.LoadFromPackage($"{"DataPool"}\\{dpName}.dpc", DataPool.DataPoolLoad.ReadOnly);
                }
            }
            else
            {
                tblNum = 1;
            }
        }

        // Starts at -1 so the first matching table reports index 0.
        int tblIdx = -1;
        for (DataPoolIterator i = dp.begin(); i != dp.end(); i++)
        {
            DataPoolVariable v = i.ToVariable();
            var vName = v.VariableName();
            if (string.IsNullOrEmpty(tblName) || tblName == vName)
            {
                ++tblIdx;
                if (cb != null)
                {
                    cb(vName, tblIdx, tblNum);
                }
                
                ret[vName] = TransVar2Table(luaState, v);
                
                // When a tblName is given, the loop stops at the first table with that name.
                if (!string.IsNullOrEmpty(tblName))
                {
                    break;
                }
            }
            v.Dispose();
        }

        dp.Release();
        return ret;
    }

    public static LuaTable LoadDp(string dpName)
    {
        return LoadDp(LuaClient.Instance.Lua, dpName);
    }

    public static string LoadLuaTbl(string dpName, string tblName)
    {
        // Decodes the buffer as UTF-8; a missing file gives an empty string.
        return System.Text.Encoding.UTF8.GetString(LoadLuaTblBuffer(dpName, tblName));
    }

    [NoToLua]
    public static List<string> GetDpTblNames(string dpName)
    {
        List<string> strList = new List<string>();

        DataPool dp = new DataPool();
        if (instance.isReadDPC)
        {
            dp.Load($"{DPC_PATH}/{dpName}.dpc", DataPool.DataPoolLoad.ReadOnly);
        }
        else
        {
            dp.LoadFromPackage($"{"DataPool"}\\{dpName}.dpc", DataPool.DataPoolLoad.ReadOnly);
        }

        for (DataPoolIterator i = dp.begin(); i != dp.end(); i++)
        {
            DataPoolVariable v = i.ToVariable();
            strList.Add(v.VariableName());
            v.Dispose();
        }

        dp.Release();

        return strList;
    }

    [NoToLua]
    public static byte[] LoadLuaTblBuffer(string dpName, string tblName)
    {
        byte[] tmpByte = null;
        if (Instance.isReadDPC)
        {
            // Built on Application.dataPath, so it points into a DataPool folder beside the data
            // folder.
            var filePath = $"{Application.dataPath}{DPC_PATH}/Lua/{dpName}+{tblName}.lua";
            if (File.Exists(filePath))
            {
                tmpByte = File.ReadAllBytes(filePath);
            }
        }
        else
        {
            string rltvPath = $"DataPool/Lua/{dpName}+{tblName}.lua";

            if (AFileWrapper.exp_af_IsFileExist(rltvPath))
            {
                AFileImage tmpFile = new AFileImage();
                if (tmpFile.Open(new AString(rltvPath, true), false))
                {
                    tmpByte = tmpFile.GetBuffer();
                    tmpFile.Close();
                }
                else
                {
                    Debug.LogErrorFormat("Failed to open {0}", rltvPath);
                }
            }
        }

        return tmpByte ?? new byte[0];
    }
}

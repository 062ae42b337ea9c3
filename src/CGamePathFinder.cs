/*
 * Wraps a native path-finding library through P/Invoke and converts between Unity's Vector3 and
 * the x/z-only Pos2D struct the native side takes. InitMapDataPool must succeed before LoadMapData
 * will load anything, and most queries (FindPath, reachability and link checks, region lookup)
 * return a permissive default of null, true or 0 until a map has loaded. Paths come back through
 * the native callback CopyData, which fills the shared static way_points array that FindPath and
 * FindPathV3 read once the native call returns. Placement methods forward cell and template ids
 * and return the native handle later passed to the matching Remove method.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Passed to native code by value and by ref and read back with Marshal.PtrToStructure, so the
/// field order x then z is the memory layout both sides rely on.
/// </summary>
public struct Pos2D
{
    public float x;
    public float z;

    public Pos2D(float posX, float posZ)
    {
        x = posX;
        z = posZ;
    }

    /// <summary>
    /// Copies only x and z; v.y keeps whatever height the caller already had, e.g. v = (5, 2, 7)
    /// and pos = (1, 3) gives (1, 2, 3).
    /// </summary>
    public static void ToVector3(Pos2D pos, ref Vector3 v)
    {
        v.x = pos.x;
        v.z = pos.z;
    }
}

/// <summary>
/// Two ints passed by value to the native wall and door placement calls; AddWall and AddDoor fill
/// them from their two cell arguments.
/// </summary>
public struct MapWallPos
{
    public int _from;
    public int _to;

    public MapWallPos(int from, int to)
    {
        _from = from;
        _to = to;
    }
}

public static class CGamePathFinder
{
    public const string IMPORT_NAME = "AngelicaMobile";

    /// <summary>
    /// Set only by InitMapDataPool and Release; LoadMapData refuses to run while it is false.
    /// </summary>
    private static bool s_isInited = false;
    /// <summary>
    /// Set only by LoadMapData; the query methods check this flag, not s_isInited.
    /// </summary>
    private static bool s_hasMapData;
    /// <summary>
    /// Static because the callback receives no context argument, so this field is the only way
    /// CopyData can hand points back to the FindPath methods.
    /// </summary>
    private static Pos2D[] way_points;
    /// <summary>
    /// Replaced with a fresh array on every successful FindPathV3 call, so an array returned
    /// earlier is not overwritten by a later search.
    /// </summary>
    private static Vector3[] way_points3;

    /// <summary>
    /// Called by native code with a pointer to len contiguous Pos2D values.
    /// </summary>
    private delegate void CopyPathData(IntPtr pt, int len);

    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_InitMapDataPool")]
    private static extern int API_PathFinder_InitMapDataPool(bool bLoadFromPck);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_Release")]
    private static extern void API_PathFinder_Release();
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_LoadMapData")]
    private static extern bool API_PathFinder_LoadMapData(int id);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_ClearMapData")]
    private static extern void API_PathFinder_ClearMapData();
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_GetReachablePos")]
    private static extern bool API_PathFinder_GetReachablePos(Pos2D src, Pos2D dest, ref Pos2D stop, ref Pos2D stoplt, ref Pos2D stoprb);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_FindPath")]
    private static extern bool API_PathFinder_FindPath(Pos2D src, Pos2D dest, CopyPathData cb);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_FindPath4Owner")]
    private static extern bool API_PathFinder_FindPath4Owner(Pos2D src, Pos2D dest, CopyPathData cb);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_IsCellReachable")]
    public static extern bool API_PathFinder_IsCellReachable(int cell_id);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_GetCellId")]
    public static extern int API_PathFinder_GetCellId(Pos2D pos);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_PlaceBoard")]
    private static extern int API_PathFinder_PlaceBoard(int big_cell_id, int board_tid);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_RemoveBoard")]
    private static extern void API_PathFinder_RemoveBoard(int id);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_PlaceItem")]
    private static extern int API_PathFinder_PlaceItem(int lt_big_cell_id, int item_tid, int dir);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_RemoveItem")]
    private static extern void API_PathFinder_RemoveItem(int id);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_PlaceMine")]
    private static extern int API_PathFinder_PlaceMine(int lt_cell_id, int mine_tid, int dir);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_RemoveMine")]
    private static extern void API_PathFinder_RemoveMine(int id);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_PlaceWall")]
    public static extern int API_PathFinder_PlaceWall(MapWallPos wpos, int wall_tid);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_RemoveWall")]
    public static extern void API_PathFinder_RemoveWall(int id);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_PlaceDoor")]
    public static extern int API_PathFinder_PlaceDoor(MapWallPos wpos, int door_tid, bool open);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_RemoveDoor")]
    public static extern void API_PathFinder_RemoveDoor(int id);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_OpenDoor")]
    public static extern void API_PathFinder_OpenDoor(int id, bool open);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_GetMapWidth")]
    private static extern int API_PathFinder_GetMapWidth();
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_GetMapHeight")]
    private static extern int API_PathFinder_GetMapHeight();
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_GetAllRedCell")]
    private static extern void API_PathFinder_GetAllRedCell(out IntPtr ptr, out int num);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_GetAllBlueAndRedCell")]
    private static extern void API_PathFinder_GetAllBlueAndRedCell(out IntPtr ptr, out int num);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_ReleaseMem")]
    private static extern void API_PathFinder_ReleaseMem();
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_GetReachablePos4Skill")]
    private static extern bool API_PathFinder_GetReachablePos4Skill(Pos2D src, Pos2D dest, ref Pos2D stop, float radius);
    [DllImport(IMPORT_NAME, EntryPoint = "API_PathFinder_GetRegionID")]
    private static extern int API_PathFinder_GetRegionID(float x, float z);

    public static bool InitMapDataPool()
    {
        // Asks the native side to load from pack files whenever DataPoolMgr is not reading DPC
        // data; a return of 0 means success and any other value is the error code logged below.
        int errorCode = API_PathFinder_InitMapDataPool(!DataPoolMgr.Instance.isReadDPC);
        s_isInited = errorCode == 0;
        if (!s_isInited)
        {
            Debug.Log(string.Format("InitMapDataPool failed error code : {0}", errorCode));
        }
        return s_isInited;
    }

    public static void Release()
    {
        API_PathFinder_ClearMapData();
        API_PathFinder_Release();
        s_isInited = false;
    }

    public static bool LoadMapData(int sceneID)
    {
        if (!s_isInited)
        {
            return false;
        }
        // The previous map is cleared first, so a failed load leaves no map loaded and
        // s_hasMapData false.
        API_PathFinder_ClearMapData();
        s_hasMapData = API_PathFinder_LoadMapData(sceneID);
        return s_hasMapData;
    }

    /// <summary>
    /// Under AOT compilation such as IL2CPP a static method handed to native code as a callback
    /// must carry this attribute.
    /// </summary>
    [AOT.MonoPInvokeCallback(typeof(CopyPathData))]
    private static void CopyData(IntPtr pt, int len)
    {
        // With len 0 no array is allocated and the loop is skipped, so way_points keeps the null
        // that FindPath set before the call.
        if (len > 0)
        {
            way_points = new Pos2D[len];
        }
        for (int i = 0; i < len; i++)
        {
            // Each element's address is the base plus i times the struct size; with two floats
            // that size is 8, so element 2 starts 16 bytes past pt.
            IntPtr itemPtr = new IntPtr(pt.ToInt64() + i * Marshal.SizeOf(typeof(Pos2D)));
            way_points[i] = (Pos2D)Marshal.PtrToStructure(itemPtr, typeof(Pos2D));
        }
    }

    public static Pos2D[] FindPath(Pos2D from, Pos2D to, bool is4Owner)
    {
        if (!s_hasMapData)
        {
            return null;
        }
        bool found = false;
        try
        {
            // Cleared so that a search which never invokes the callback yields null instead of the
            // previous path.
            way_points = null;
            if (is4Owner)
            {
                found = API_PathFinder_FindPath4Owner(from, to, CopyData);
            }
            else
            {
                found = API_PathFinder_FindPath(from, to, CopyData);
            }
            // Returns whatever the callback stored; the native bool result is not consulted here.
            return way_points;
        }
        catch (Exception)
        {
            Debug.LogError("copy path error!");
        }
        return null;
    }

    public static Vector3[] FindPathV3(Vector3 from, Vector3 to, bool is4Owner)
    {
        if (!s_hasMapData)
        {
            return null;
        }
        bool found = false;
        try
        {
            way_points = null;
            if (is4Owner)
            {
                found = API_PathFinder_FindPath4Owner(new Pos2D(from.x, from.z), new Pos2D(to.x, to.z), CopyData);
            }
            else
            {
                found = API_PathFinder_FindPath(new Pos2D(from.x, from.z), new Pos2D(to.x, to.z), CopyData);
            }
            // Null when the native search produced no points, either because the callback never
            // ran or because it reported zero points.
            if (way_points == null)
            {
                return null;
            }
            // The y of every returned point is 0, since only x and z come from the native path.
            way_points3 = new Vector3[way_points.Length];
            for (int i = 0; i < way_points.Length; i++)
            {
                Pos2D.ToVector3(way_points[i], ref way_points3[i]);
            }
            return way_points3;
        }
        catch (Exception)
        {
            Debug.LogError("copy path error!");
        }
        return null;
    }

    /// <summary>
    /// All three outputs default to the destination and are overwritten only when the native call
    /// reports it unreachable; with no map loaded the move counts as reachable.
    /// </summary>
    public static bool GetReachablePos(Vector3 from, Vector3 to, out Vector3 stop, out Vector3 stoplt, out Vector3 stoprb)
    {
        stop = to;
        stoplt = to;
        stoprb = to;
        if (!s_hasMapData)
        {
            return true;
        }
        Pos2D src = new Pos2D(from.x, from.z);
        Pos2D dest = new Pos2D(to.x, to.z);
        // The ref values start at the destination so they already hold it if the native side
        // leaves them untouched.
        Pos2D stopPos = dest;
        Pos2D stopLeftTop = dest;
        Pos2D stopRightBottom = dest;
        bool reachable = API_PathFinder_GetReachablePos(src, dest, ref stopPos, ref stopLeftTop, ref stopRightBottom);
        if (!reachable)
        {
            Pos2D.ToVector3(stopPos, ref stop);
            Pos2D.ToVector3(stopLeftTop, ref stoplt);
            Pos2D.ToVector3(stopRightBottom, ref stoprb);
        }
        return reachable;
    }

    /// <summary>
    /// Same native query as the three-output overload, with the two corner positions discarded.
    /// </summary>
    public static bool GetReachablePos(Vector3 from, Vector3 to, out Vector3 stop)
    {
        stop = to;
        if (!s_hasMapData)
        {
            return true;
        }
        Pos2D src = new Pos2D(from.x, from.z);
        Pos2D dest = new Pos2D(to.x, to.z);
        Pos2D stopPos = dest;
        Pos2D stopLeftTop = dest;
        Pos2D stopRightBottom = dest;
        bool reachable = API_PathFinder_GetReachablePos(src, dest, ref stopPos, ref stopLeftTop, ref stopRightBottom);
        if (!reachable)
        {
            Pos2D.ToVector3(stopPos, ref stop);
        }
        return reachable;
    }

    /// <summary>
    /// Skips the map-loaded check used by the other queries and goes straight to the native cell
    /// lookup.
    /// </summary>
    public static bool isInObstacle(Vector3 pos)
    {
        int cellId = API_PathFinder_GetCellId(new Pos2D(pos.x, pos.z));
        return !API_PathFinder_IsCellReachable(cellId);
    }

    /// <summary>
    /// Same native query as GetReachablePos but only the reachability flag is kept; the stop
    /// positions are thrown away.
    /// </summary>
    public static bool LinkCheck(Vector3 from, Vector3 to)
    {
        if (!s_hasMapData)
        {
            return true;
        }
        Pos2D src = new Pos2D(from.x, from.z);
        Pos2D dest = new Pos2D(to.x, to.z);
        Pos2D stopPos = dest;
        Pos2D stopLeftTop = dest;
        Pos2D stopRightBottom = dest;
        return API_PathFinder_GetReachablePos(src, dest, ref stopPos, ref stopLeftTop, ref stopRightBottom);
    }

    public static bool SkillLinkCheck(Vector3 from, Vector3 to, float radius)
    {
        if (!s_hasMapData)
        {
            return true;
        }
        Pos2D src = new Pos2D(from.x, from.z);
        Pos2D dest = new Pos2D(to.x, to.z);
        // The local dest copy doubles as the stop output, so the native stop position is discarded
        // and the caller's to is unaffected.
        return API_PathFinder_GetReachablePos4Skill(src, dest, ref dest, radius);
    }

    public static bool SkillLinkCheckEx(Vector3 from, Vector3 to, out Vector3 stop)
    {
        stop = to;
        if (!s_hasMapData)
        {
            return true;
        }
        Pos2D src = new Pos2D(from.x, from.z);
        Pos2D dest = new Pos2D(to.x, to.z);
        Pos2D stopPos = new Pos2D(stop.x, stop.z);
        // Uses a fixed radius of 0.3, unlike SkillLinkCheck which takes the radius from the
        // caller.
        bool reachable = API_PathFinder_GetReachablePos4Skill(src, dest, ref stopPos, 0.3f);
        if (!reachable)
        {
            Pos2D.ToVector3(stopPos, ref stop);
        }
        return reachable;
    }

    /// <summary>
    /// Maps to the native item placement; the returned id is what RemoveBuilding expects.
    /// </summary>
    public static int AddBuilding(int lefttopindex, int tid, int dir)
    {
        return API_PathFinder_PlaceItem(lefttopindex, tid, dir);
    }

    public static void RemoveBuilding(int id)
    {
        API_PathFinder_RemoveItem(id);
    }

    public static int AddBoard(int lefttopindex, int tid)
    {
        return API_PathFinder_PlaceBoard(lefttopindex, tid);
    }

    public static void RemoveBoardBuilding(int id)
    {
        API_PathFinder_RemoveBoard(id);
    }

    /// <summary>
    /// The wall sits between the two given cells, packed into MapWallPos in the order given.
    /// </summary>
    public static int AddWall(int one, int another, int tid)
    {
        MapWallPos wallPos = new MapWallPos(one, another);
        return API_PathFinder_PlaceWall(wallPos, tid);
    }

    public static void RemoveWall(int id)
    {
        API_PathFinder_RemoveWall(id);
    }

    /// <summary>
    /// Same cell pair as AddWall plus the door's initial open state; the returned id is what
    /// RemoveDoor and the native open call take.
    /// </summary>
    public static int AddDoor(int one, int another, int tid, bool opened)
    {
        MapWallPos wallPos = new MapWallPos(one, another);
        return API_PathFinder_PlaceDoor(wallPos, tid, opened);
    }

    public static void RemoveDoor(int id)
    {
        API_PathFinder_RemoveDoor(id);
    }

    public static int GetMapWidth()
    {
        return API_PathFinder_GetMapWidth();
    }

    public static int GetMapHeight()
    {
        return API_PathFinder_GetMapHeight();
    }

    public static int AddMine(int lt_cell_id, int mine_tid, int dir)
    {
        return API_PathFinder_PlaceMine(lt_cell_id, mine_tid, dir);
    }

    public static void RemoveMine(int id)
    {
        API_PathFinder_RemoveMine(id);
    }

    /// <summary>
    /// Marshal.Copy copies num ints into a managed array, so the result does not point into native
    /// memory; ReleasePtr is the separate call that forwards to the native memory release.
    /// </summary>
    public static int[] GetAllRedCells()
    {
        IntPtr ptr = IntPtr.Zero;
        int num = 0;
        API_PathFinder_GetAllRedCell(out ptr, out num);
        int[] cells = new int[num];
        Marshal.Copy(ptr, cells, 0, num);
        return cells;
    }

    public static int[] GetAllBlueAndRedCells()
    {
        IntPtr ptr = IntPtr.Zero;
        int num = 0;
        API_PathFinder_GetAllBlueAndRedCell(out ptr, out num);
        int[] cells = new int[num];
        Marshal.Copy(ptr, cells, 0, num);
        return cells;
    }

    public static void ReleasePtr()
    {
        API_PathFinder_ReleaseMem();
    }

    /// <summary>
    /// Returns 0 when no map is loaded, the same value callers get for the default region.
    /// </summary>
    public static int GetRegionID(float x, float z)
    {
        if (!s_hasMapData)
        {
            return 0;
        }
        return API_PathFinder_GetRegionID(x, z);
    }
}

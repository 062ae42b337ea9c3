/*
 * Tests CGamePathFinder against map 900: each test first runs Load, because the finder's map data
 * is shared static state, and then checks paths, blocked targets, regions and reachable stops.
 * Positions are passed as (x, z) pairs, and the Vector3 calls put the map's second axis in z with
 * y as height. The third test changes the map at run time with a wall, a door and a mine, and
 * checks that each change is undone. It then ends with ReleasePtr.
 */
using UnityEngine;
using Xunit;

// Map 900 (mapdata/900.txt): 10 x 6 cells of 1 unit; column 4 (x 4 to 5) is blocked but for rows 1 and 4
// (z 4.5 and 1.5); cell (7, row 3) is blue; the left side is region 1, the right side region 2.
public class PathFinderTests
{
    static void Load()
    {
        // The pool must be made before a map can be loaded; both calls report success as true.
        Assert.True(CGamePathFinder.InitMapDataPool());
        Assert.True(CGamePathFinder.LoadMapData(900));
    }

    [Fact]
    public void FindPathGoesAroundTheBlockedColumn()
    {
        Load();
        // Both ends lie on the top row (z 5.5), on opposite sides of column 4, so the way must
        // bend through a gap. A length above 2 shows there is at least one waypoint between the
        // ends.
        Pos2D[] path = CGamePathFinder.FindPath(new Pos2D(0.5f, 5.5f), new Pos2D(9.5f, 5.5f), false);
        Assert.True(path.Length > 2);
        Assert.Equal(0.5f, path[0].x);
        Assert.Equal(9.5f, path[path.Length - 1].x);
        // Every waypoint, including both ends, must lie outside the obstacles.
        Assert.All(path, p => Assert.False(CGamePathFinder.isInObstacle(new Vector3(p.x, 0, p.z))));
        // The gap at z 4.5 is the one nearest the top row, so the path is expected to use it.
        Assert.Contains(path, p => p.z == 4.5f);
        Assert.Equal(1, CGamePathFinder.GetRegionID(0.5f, 5.5f));
        Assert.Equal(2, CGamePathFinder.GetRegionID(9.5f, 5.5f));
    }

    [Fact]
    public void ABlockedTargetIsRefusedAndTheWayStopsBeforeIt()
    {
        Load();
        // (4.5, 3.5) lies in column 4 at a row without a gap, so the target itself is blocked and
        // no path comes back.
        Assert.Null(CGamePathFinder.FindPath(new Pos2D(0.5f, 3.5f), new Pos2D(4.5f, 3.5f), false));
        // (7.5, 2.5) is the blue cell: with the flag false it is refused, and with it true a path
        // is returned.
        Assert.Null(CGamePathFinder.FindPath(new Pos2D(0.5f, 3.5f), new Pos2D(7.5f, 2.5f), false));
        Assert.NotNull(CGamePathFinder.FindPath(new Pos2D(0.5f, 3.5f), new Pos2D(7.5f, 2.5f), true));

        Vector3 from = new Vector3(0.5f, 0, 3.5f);
        // Row z 3.5 meets the wall at column 4, so the straight move fails. The reported stop lies
        // between x 3 and 4 on the same row, before the column.
        Assert.False(CGamePathFinder.GetReachablePos(from, new Vector3(9.5f, 0, 3.5f), out Vector3 stop));
        Assert.InRange(stop.x, 3f, 4f);
        Assert.Equal(3.5f, stop.z);
        // Angle 90 points along +x. From x 0.5 a 9-unit move would reach 9.5, yet the test expects
        // GetDestPos to end at the same stop that GetReachablePos found.
        Assert.True(Vector3.Distance(stop, CGame3DUtility.GetDestPos(from, 90, 9)) < 0.001f);
        // A start above the ground keeps its height.
        Assert.True(Vector3.Distance(new Vector3(1.5f, 2, 3.5f), CGame3DUtility.GetDestPos(new Vector3(0.5f, 2, 3.5f), 90, 1)) < 0.001f);
    }

    [Fact]
    public void AWallOrAShutDoorTurnsThePathAsideUntilRemovedOrOpened()
    {
        Load();
        Pos2D from = new Pos2D(3.5f, 1.5f), to = new Pos2D(5.5f, 1.5f);
        // Both points sit beside the gap at z 1.5, so the path is the two ends alone.
        Assert.Equal(2, CGamePathFinder.FindPath(from, to, false).Length);

        // The wall closes the lower gap, so the path must go round through z 4.5. The returned
        // handle is what RemoveWall takes.
        int wall = CGamePathFinder.AddWall(43, 44, 1);
        Assert.Contains(CGamePathFinder.FindPath(from, to, false), p => p.z == 4.5f);
        CGamePathFinder.RemoveWall(wall);
        Assert.Equal(2, CGamePathFinder.FindPath(from, to, false).Length);

        // A door added shut blocks like the wall; opening it by its handle restores the direct
        // path.
        int door = CGamePathFinder.AddDoor(44, 45, 1, false);
        Assert.Contains(CGamePathFinder.FindPath(from, to, false), p => p.z == 4.5f);
        CGamePathFinder.API_PathFinder_OpenDoor(door, true);
        Assert.Equal(2, CGamePathFinder.FindPath(from, to, false).Length);

        // The mine shows up among the red cells only until it is removed by its handle.
        int mine = CGamePathFinder.AddMine(44, 1, 0);
        Assert.Contains(44, CGamePathFinder.GetAllRedCells());
        CGamePathFinder.RemoveMine(mine);
        Assert.DoesNotContain(44, CGamePathFinder.GetAllRedCells());
        // Frees the loaded map; the next test's Load sets it up again.
        CGamePathFinder.ReleasePtr();
    }
}

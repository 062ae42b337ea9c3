/* Stand-in for the native engine library's path finder (AngelicaMobile, API_PathFinder_* in
   CGamePathFinder.cs): a grid read from Assets/StreamingAssets/mapdata/<id>.txt (format in README.md),
   placed obstacles, and an A* search over it. */
#include <dirent.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "native.h"

#define MAPDATA_DIR "Assets/StreamingAssets/mapdata"

typedef struct { float x, z; } Pos2D;
typedef struct { int from, to; } MapWallPos;
typedef void (*CopyPathData)(Pos2D *pt, int len);

enum { OBJ_NONE, OBJ_BOARD, OBJ_ITEM, OBJ_MINE, OBJ_WALL, OBJ_DOOR };
/* A placed obstacle: a square of n x n cells from cell a, or the edge between cells a and b. */
typedef struct { int kind, a, b, n, open; } Obj;

static int s_inited;
static int W, H, BIG;           /* cells in a row, rows, cells on a big cell's side */
static float CS;                /* cell size in world units */
static char *s_grid;            /* one char per cell, row 0 at the z = H * CS edge */
static unsigned char *s_placed; /* placed obstacles covering each cell */
static Obj *s_objs;
static int s_nobj;
static int *s_red, *s_bluered;

static void clear_map(void)
{
    free(s_grid);
    free(s_placed);
    free(s_objs);
    s_grid = NULL;
    s_placed = NULL;
    s_objs = NULL;
    s_nobj = W = H = 0;
}

static int cell_at(float x, float z)
{
    if (!s_grid)
        return -1;
    int c = (int)floorf(x / CS), r = (int)floorf((H * CS - z) / CS);
    return c < 0 || r < 0 || c >= W || r >= H ? -1 : r * W + c;
}

static Pos2D center(int cell)
{
    Pos2D p = { (cell % W + 0.5f) * CS, (H - cell / W - 0.5f) * CS };
    return p;
}

/* Red cells are blocked for everyone; blue cells only for a search that is not the owner's. */
static int is_red(int cell) { return s_grid[cell] == '#' || s_placed[cell] > 0; }

static int passable(int cell, int owner)
{
    return cell >= 0 && cell < W * H && !is_red(cell) && (owner || s_grid[cell] != 'b');
}

static int edge_shut(int a, int b)
{
    for (int i = 0; i < s_nobj; i++) {
        Obj *o = &s_objs[i];
        if ((o->kind == OBJ_WALL || (o->kind == OBJ_DOOR && !o->open)) &&
            ((o->a == a && o->b == b) || (o->a == b && o->b == a)))
            return 1;
    }
    return 0;
}

/* A step to a neighbouring cell (diagonals only when both side cells can be passed). */
static int step_ok(int a, int b, int owner)
{
    int dc = b % W - a % W, dr = b / W - a / W;
    if (dc && dr)
        return step_ok(a, a + dc, owner) && step_ok(a + dc, b, owner) &&
               step_ok(a, a + dr * W, owner) && step_ok(a + dr * W, b, owner);
    return passable(b, owner) && !edge_shut(a, b);
}

static int square_free(Pos2D p, float r)
{
    for (float x = p.x - r;; x = fminf(x + CS, p.x + r)) {
        for (float z = p.z - r;; z = fminf(z + CS, p.z + r)) {
            if (!passable(cell_at(x, z), 0))
                return 0;
            if (z >= p.z + r)
                break;
        }
        if (x >= p.x + r)
            return 1;
    }
}

/* Walks the line from src to dest in quarter cells; on the first blocked point, *stop is the last
   free point and 0 is returned. */
static int walk(Pos2D src, Pos2D dest, float r, Pos2D *stop)
{
    float dx = dest.x - src.x, dz = dest.z - src.z;
    int n = (int)ceilf(sqrtf(dx * dx + dz * dz) / (CS * 0.25f));
    int prev = cell_at(src.x, src.z);
    *stop = src;
    if (!square_free(src, r))
        return 0;
    for (int i = 1; i <= n; i++) {
        Pos2D p = { src.x + dx * i / n, src.z + dz * i / n };
        int cell = cell_at(p.x, p.z);
        if (!square_free(p, r) || (cell != prev && !step_ok(prev, cell, 0)))
            return 0;
        prev = cell;
        *stop = p;
    }
    return 1;
}

EXPORT int API_PathFinder_InitMapDataPool(int bLoadFromPck)
{
    /* Loose text files are read whether or not the pack is asked for. */
    DIR *dir = opendir(MAPDATA_DIR);
    if (!dir) {
        native_log(3, "pathfinder: no map data folder %s", MAPDATA_DIR);
        return 1;
    }
    closedir(dir);
    s_inited = 1;
    return 0;
}

EXPORT void API_PathFinder_ClearMapData(void) { clear_map(); }

EXPORT void API_PathFinder_Release(void)
{
    clear_map();
    s_inited = 0;
}

EXPORT int API_PathFinder_LoadMapData(int id)
{
    char path[256], line[4096];
    clear_map();
    if (!s_inited)
        return 0;
    snprintf(path, sizeof path, MAPDATA_DIR "/%d.txt", id);
    FILE *f = fopen(path, "r");
    BIG = 1;
    if (!f || !fgets(line, sizeof line, f) || sscanf(line, "%f %d %d %d", &CS, &W, &H, &BIG) < 3 ||
        CS <= 0 || W <= 0 || H <= 0 || BIG <= 0) {
        native_log(3, "pathfinder: cannot read map data %s", path);
        if (f)
            fclose(f);
        W = H = 0;
        return 0;
    }
    s_grid = malloc((size_t)W * H);
    s_placed = calloc((size_t)W * H, 1);
    memset(s_grid, '#', (size_t)W * H);
    for (int r = 0; r < H && fgets(line, sizeof line, f); r++)
        for (int c = 0; c < W && line[c] && line[c] != '\n' && line[c] != '\r'; c++)
            s_grid[r * W + c] = line[c];
    fclose(f);
    return 1;
}

/* A* over the cells (8 neighbours); the path goes to cb as src, the cells where it turns, dest. */
static int find_path(Pos2D src, Pos2D dest, CopyPathData cb, int owner)
{
    int from = cell_at(src.x, src.z), to = cell_at(dest.x, dest.z), n = W * H, found = 0;
    if (from < 0 || !passable(to, owner))
        return 0;
    float *g = malloc(n * sizeof *g);
    int *parent = malloc(n * sizeof *parent), heapn = 0, *heap = malloc(8 * n * sizeof *heap);
    float *key = malloc(8 * n * sizeof *key);
    for (int i = 0; i < n; i++)
        g[i] = INFINITY;
    g[from] = 0;
    parent[from] = -1;
    heap[heapn] = from;
    key[heapn++] = 0;
    while (heapn > 0) {
        int cur = heap[0];
        float k = key[0];
        /* pop the smallest key */
        heap[0] = heap[--heapn];
        key[0] = key[heapn];
        for (int i = 0;;) {
            int l = 2 * i + 1, m = i;
            if (l < heapn && key[l] < key[m]) m = l;
            if (l + 1 < heapn && key[l + 1] < key[m]) m = l + 1;
            if (m == i) break;
            int th = heap[i]; heap[i] = heap[m]; heap[m] = th;
            float tk = key[i]; key[i] = key[m]; key[m] = tk;
            i = m;
        }
        if (cur == to) {
            found = 1;
            break;
        }
        int cc = cur % W, cr = cur / W;
        float hx = fabsf((float)(cc - to % W)), hz = fabsf((float)(cr - to / W));
        if (k > g[cur] + fmaxf(hx, hz) + 0.4143f * fminf(hx, hz) + 1e-4f)
            continue; /* stale entry */
        for (int dr = -1; dr <= 1; dr++)
            for (int dc = -1; dc <= 1; dc++) {
                int nc = cc + dc, nr = cr + dr, next = nr * W + nc;
                if ((!dc && !dr) || nc < 0 || nr < 0 || nc >= W || nr >= H || !step_ok(cur, next, owner))
                    continue;
                float ng = g[cur] + (dc && dr ? 1.41421356f : 1.0f);
                if (ng >= g[next] || heapn >= 8 * n)
                    continue;
                g[next] = ng;
                parent[next] = cur;
                hx = fabsf((float)(nc - to % W));
                hz = fabsf((float)(nr - to / W));
                int i = heapn++;
                heap[i] = next;
                key[i] = ng + fmaxf(hx, hz) + 0.4143f * fminf(hx, hz);
                for (; i > 0 && key[(i - 1) / 2] > key[i]; i = (i - 1) / 2) {
                    int p = (i - 1) / 2, th = heap[i]; heap[i] = heap[p]; heap[p] = th;
                    float tk = key[i]; key[i] = key[p]; key[p] = tk;
                }
            }
    }
    if (found) {
        int len = 0, *cells = heap; /* the heap is no longer needed */
        for (int c = to; c != -1; c = parent[c])
            cells[len++] = c;
        Pos2D *pts = malloc((len + 1) * sizeof *pts);
        int m = 0;
        pts[m++] = src;
        for (int i = len - 2; i >= 1; i--) {
            int a = cells[i + 1], b = cells[i], c = cells[i - 1];
            if (b - a != c - b)
                pts[m++] = center(b);
        }
        pts[m++] = dest;
        cb(pts, m);
        free(pts);
    }
    free(g);
    free(parent);
    free(heap);
    free(key);
    return found;
}

EXPORT int API_PathFinder_FindPath(Pos2D src, Pos2D dest, CopyPathData cb) { return find_path(src, dest, cb, 0); }

EXPORT int API_PathFinder_FindPath4Owner(Pos2D src, Pos2D dest, CopyPathData cb) { return find_path(src, dest, cb, 1); }

EXPORT int API_PathFinder_GetReachablePos(Pos2D src, Pos2D dest, Pos2D *stop, Pos2D *stoplt, Pos2D *stoprb)
{
    if (!s_grid || walk(src, dest, 0, stop))
        return 1;
    int cell = cell_at(stop->x, stop->z);
    if (cell >= 0) {
        Pos2D c = center(cell);
        stoplt->x = c.x - CS / 2;
        stoplt->z = c.z + CS / 2;
        stoprb->x = c.x + CS / 2;
        stoprb->z = c.z - CS / 2;
    }
    return 0;
}

EXPORT int API_PathFinder_GetReachablePos4Skill(Pos2D src, Pos2D dest, Pos2D *stop, float radius)
{
    return !s_grid || walk(src, dest, radius, stop);
}

EXPORT int API_PathFinder_IsCellReachable(int cell_id)
{
    return s_grid && cell_id >= 0 && cell_id < W * H && passable(cell_id, 0);
}

EXPORT int API_PathFinder_GetCellId(Pos2D pos) { return cell_at(pos.x, pos.z); }

EXPORT int API_PathFinder_GetRegionID(float x, float z)
{
    int cell = cell_at(x, z);
    return cell >= 0 && s_grid[cell] >= '1' && s_grid[cell] <= '9' ? s_grid[cell] - '0' : 0;
}

static int place(int kind, int a, int b, int n, int open)
{
    if (!s_grid)
        return -1;
    if (kind == OBJ_WALL || kind == OBJ_DOOR) {
        if (a < 0 || b < 0 || a >= W * H || b >= W * H || abs(a % W - b % W) + abs(a / W - b / W) != 1)
            return -1;
    } else if (a < 0 || a % W + n > W || a / W + n > H) {
        return -1;
    }
    s_objs = realloc(s_objs, (s_nobj + 1) * sizeof *s_objs);
    s_objs[s_nobj] = (Obj){ kind, a, b, n, open };
    for (int r = 0; kind < OBJ_WALL && r < n; r++)
        for (int c = 0; c < n; c++)
            s_placed[a + r * W + c]++;
    return ++s_nobj;
}

static void unplace(int kind, int id)
{
    if (id < 1 || id > s_nobj || s_objs[id - 1].kind != kind)
        return;
    Obj *o = &s_objs[id - 1];
    for (int r = 0; kind < OBJ_WALL && r < o->n; r++)
        for (int c = 0; c < o->n; c++)
            s_placed[o->a + r * W + c]--;
    o->kind = OBJ_NONE;
}

/* Big cells are BIG x BIG squares of cells, numbered in rows like the cells. */
static int big_to_cell(int big_id)
{
    int bw = BIG ? W / BIG : 0;
    return big_id < 0 || !bw ? -1 : (big_id / bw) * BIG * W + (big_id % bw) * BIG;
}

EXPORT int API_PathFinder_PlaceBoard(int big_cell_id, int board_tid) { return place(OBJ_BOARD, big_to_cell(big_cell_id), 0, BIG, 0); }
EXPORT void API_PathFinder_RemoveBoard(int id) { unplace(OBJ_BOARD, id); }
EXPORT int API_PathFinder_PlaceItem(int lt_big_cell_id, int item_tid, int dir) { return place(OBJ_ITEM, big_to_cell(lt_big_cell_id), 0, BIG, 0); }
EXPORT void API_PathFinder_RemoveItem(int id) { unplace(OBJ_ITEM, id); }
EXPORT int API_PathFinder_PlaceMine(int lt_cell_id, int mine_tid, int dir) { return place(OBJ_MINE, lt_cell_id, 0, 1, 0); }
EXPORT void API_PathFinder_RemoveMine(int id) { unplace(OBJ_MINE, id); }
EXPORT int API_PathFinder_PlaceWall(MapWallPos wpos, int wall_tid) { return place(OBJ_WALL, wpos.from, wpos.to, 0, 0); }
EXPORT void API_PathFinder_RemoveWall(int id) { unplace(OBJ_WALL, id); }
EXPORT int API_PathFinder_PlaceDoor(MapWallPos wpos, int door_tid, int open) { return place(OBJ_DOOR, wpos.from, wpos.to, 0, open); }
EXPORT void API_PathFinder_RemoveDoor(int id) { unplace(OBJ_DOOR, id); }

EXPORT void API_PathFinder_OpenDoor(int id, int open)
{
    if (id >= 1 && id <= s_nobj && s_objs[id - 1].kind == OBJ_DOOR)
        s_objs[id - 1].open = open;
}

EXPORT int API_PathFinder_GetMapWidth(void) { return (int)lroundf(W * CS); }
EXPORT int API_PathFinder_GetMapHeight(void) { return (int)lroundf(H * CS); }

/* The cell lists stay valid until ReleaseMem (or the next call for the same list). */
static void cell_list(int **buf, int **ptr, int *num, int blue)
{
    free(*buf);
    *buf = malloc((W * H + 1) * sizeof **buf);
    *num = 0;
    for (int i = 0; s_grid && i < W * H; i++)
        if (is_red(i) || (blue && s_grid[i] == 'b'))
            (*buf)[(*num)++] = i;
    *ptr = *buf;
}

EXPORT void API_PathFinder_GetAllRedCell(int **ptr, int *num) { cell_list(&s_red, ptr, num, 0); }
EXPORT void API_PathFinder_GetAllBlueAndRedCell(int **ptr, int *num) { cell_list(&s_bluered, ptr, num, 1); }

EXPORT void API_PathFinder_ReleaseMem(void)
{
    free(s_red);
    free(s_bluered);
    s_red = s_bluered = NULL;
}

/*
 * Draws a debug overlay of map cells as square outlines: a red line mesh for the cells
 * CGamePathFinder reports as red, and a blue one for the blue-and-red set minus the red cells.
 * Awake builds two mesh objects that get the one cached line material. Start reads the map size
 * and the first cell lists. About once per second, Update refetches both lists and rebuilds each
 * mesh. CaculateLineVertexes fills the shared vertexes and indexes buffers through
 * GetCenterByIndex, and SetIndexesToMesh copies them into a mesh, so the two rebuilds must run one
 * after the other.
 */
using System.Collections.Generic;
using UnityEngine;


public class AuxLine : MonoBehaviour
{
    private GameObject redmesh = null;
    private GameObject bluemesh = null;
    private Mesh custommeshr;
    private Mesh custommeshb;
    List<Vector3> vertexes;
    List<int> indexes;
    int[] unreachables;
    int[] selectiveunreachables;
    Material lineMat = null;
    float mapwidth;
    float mapheight;
    Vector3 lefttopcorner;
    float cd = 0.0f;
    bool showlines = true;
    /// <summary>
    /// Side length of one cell in world units, 50/75 ≈ 0.667; the same value sizes the outlines and
    /// turns an index into a position.
    /// </summary>
    float mapcellwidth = 50.0f / 75.0f;

    void Awake()
    {
        // Each mesh sits on its own new GameObject at the origin, so vertex positions are world
        // positions.
        redmesh = new GameObject();
        redmesh.transform.position = Vector3.zero;
        custommeshr = GetMesh(redmesh);

        bluemesh = new GameObject();
        bluemesh.transform.position = Vector3.zero;
        custommeshb = GetMesh(bluemesh);
        SetMaterial();

        vertexes = new List<Vector3>();
        indexes = new List<int>();
    }

    void SetMaterial()
    {
        SetMeshMat(redmesh, Color.red);
        SetMeshMat(bluemesh, Color.blue);
    }

    void SetMeshMat(GameObject go,Color cl)
    {
        MeshRenderer meshRenderer = go.GetComponent<MeshRenderer>();
        if (meshRenderer == null)
            meshRenderer = go.AddComponent<MeshRenderer>();
        meshRenderer.material = GetMaterial();
        meshRenderer.material.color = cl;
    }
    Material GetMaterial()
    {
        if (lineMat == null)
        {
            // A built-in unlit colored shader; the blend, cull and depth settings below are set on
            // it once, and the cached material is then handed to both renderers.
            Shader shader = Shader.Find("Hidden/Internal-Colored");
            lineMat = new Material(shader);
            lineMat.hideFlags = HideFlags.HideAndDontSave;
            lineMat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusDstColor);
            lineMat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
            lineMat.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Off);
            lineMat.SetInt("_ZWrite", 0);
            lineMat.SetInt("_ZTest", 0);
        }
        return lineMat;
    }

    Mesh GetMesh(GameObject go)
    {
        MeshFilter filter = go.GetComponent<MeshFilter>();
        if (filter == null)
            filter = go.AddComponent<MeshFilter>();
        return filter.mesh;
    }

    private void Start()
    {
        showlines = true;
        mapwidth = CGamePathFinder.GetMapWidth();
        mapheight = CGamePathFinder.GetMapHeight();
        // Origin of the grid: row 0 lies along z = mapheight, and later rows move toward smaller
        // z.
        lefttopcorner = new Vector3(0, 0, mapheight);
        unreachables = new int[(int)mapwidth * (int)mapheight];
        unreachables = CGamePathFinder.GetAllRedCells();

        selectiveunreachables = new int[(int)mapwidth * (int)mapheight];
        selectiveunreachables = CGamePathFinder.GetAllBlueAndRedCells();
    }

    private void Update()
    {
        cd += Time.deltaTime;
        // Rebuilds at most once per frame after a full second has built up; the modulo keeps the
        // overshoot, e.g. cd 1.3 leaves 0.3.
        if(cd >= 1.0f && showlines)
        {
            RefreshData();
            SetIndexesToMesh(custommeshr,unreachables,null);
            // Cells already in the red list are excluded, so the blue mesh outlines only the extra
            // cells of the blue-and-red list.
            SetIndexesToMesh(custommeshb, selectiveunreachables,new List<int>( unreachables));
            cd = cd % 1.0f;
        }
    }

    void SetIndexesToMesh(Mesh dst,int[] uns,List<int> without)
    {
        dst.Clear();
        vertexes.Clear();
        CaculateLineVertexes(uns,without);
        // Vertices are set before SetIndices because the line indices point into this array;
        // vertexes is cleared here, while indexes is cleared inside CaculateLineVertexes.
        dst.vertices = vertexes.ToArray();
        dst.SetIndices(indexes.ToArray(), MeshTopology.Lines,0);
        dst.RecalculateBounds();
    }
    void SetIndexes(int[] unreachables,List<int> without)
    { }
    private void OnDestroy()
    {
        CGamePathFinder.ReleasePtr();
        Destroy(redmesh);
        Destroy(bluemesh);
    }
    //unreachables -- all the unreachable cell indexs
    void CaculateLineVertexes(int[] unreachables,List<int> without)
    {
        indexes.Clear();
        float cellwidth = mapcellwidth;
        //save the vertexes and indexes
        foreach (var item in unreachables)
        {
            // An entry of 0 is skipped, so cell index 0 is never outlined.
            if (item == 0)
                continue;
            if (without != null)
            {
                if (without.Contains(item))
                    continue;
            }
            Vector3 center = GetCenterByIndex(item);
            // Four corners, clockwise from top-left, each half a cell from the center in x and z.
            Vector3 one = center + new Vector3(-1, 0, 1) * cellwidth / 2;
            Vector3 second = center + new Vector3(1, 0, 1) * cellwidth / 2;
            Vector3 third = center + new Vector3(1, 0, -1) * cellwidth / 2;
            Vector3 fourth = center + new Vector3(-1, 0, -1) * cellwidth / 2;
            int curcount = vertexes.Count;
            vertexes.Add(one);
            vertexes.Add(second);
            vertexes.Add(third);
            vertexes.Add(fourth);
            //save indexes
            indexes.Add(curcount);
            // Eight indices form four segments, 0-1, 1-2, 2-3 and 3-0, that close the square;
            // curcount shifts them onto this cell's corners.
            indexes.Add(curcount + 1);
            indexes.Add(curcount + 1);
            indexes.Add(curcount + 2);
            indexes.Add(curcount + 2);
            indexes.Add(curcount + 3);
            indexes.Add(curcount + 3);
            indexes.Add(curcount);
        }
    }

    void RefreshData()
    {
        unreachables = CGamePathFinder.GetAllRedCells();
        selectiveunreachables = CGamePathFinder.GetAllBlueAndRedCells();
    }

    public Vector3 GetCenterByIndex(int index)
    {
        float cellwidth = mapcellwidth;
        // Example: mapwidth 50 gives round(50 / 0.667) = 75 cells per row; index 76 is column 1,
        // row 1, centered at x = 1.0, z = mapheight − 1.0.
        int mapcntInRow = (int)Mathf.Round(mapwidth / mapcellwidth);
        int w = index % mapcntInRow;
        int h = index / mapcntInRow;

        Vector3 cellcenter = new Vector3(lefttopcorner.x + w * cellwidth + cellwidth / 2, 0, (lefttopcorner.z - h * cellwidth - cellwidth / 2));
        return cellcenter;
    }
}

/*
 * Draws the grid for debugging: a green line mesh outlining every cell, a translucent yellow quad
 * over the target cell and translucent blue quads over the active cells. The grid calls InitMesh
 * when debugging is switched on, UpdateTarCellPos and UpdateActiveCell after each refresh, and
 * DestoryMesh on disable or Clear. InitMesh starts with DestoryMesh, so building twice does not
 * leave the earlier objects in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FenreVio
{
    class C3DSceneGridDebuger
    {
        /// <summary>
        /// Grid line object, target cell quad and active cell object; each is null until InitMesh
        /// and after DestoryMesh.
        /// </summary>
        private GameObject m_go;
        private GameObject m_tar;
        private GameObject m_activeCell;

        public void InitMesh(C3DSceneGrid grid)
        {
            DestoryMesh();
            m_go = new GameObject("GridDebuger");
            // Raised 0.5 above the start height so the lines draw above the ground. The cell bounds
            // already hold m_startPos, so the object adds only the height.
            m_go.transform.position = new Vector3(0,0.5f,0);
            MeshFilter meshf = m_go.AddComponent<MeshFilter>();
            meshf.mesh = BuildGridMesh(grid.m_cells);
            MeshRenderer mr = m_go.AddComponent<MeshRenderer>();
            mr.material = new Material(Shader.Find("Legacy Shaders/Diffuse"));
            // HideAndDontSave keeps this material out of the hierarchy, unsaved and not unloaded
            // by Resources.UnloadUnusedAssets; only this first material gets the flag.
            mr.material.hideFlags = HideFlags.HideAndDontSave;
            mr.material.color = Color.green;

            m_tar = new GameObject("targetCell");
            m_tar.transform.position = m_go.transform.position;
            meshf = m_tar.AddComponent<MeshFilter>();
            // The mesh is built at the local origin, so the object position alone places it;
            // UpdateTarCellPos later moves it to the cell origin.
            meshf.mesh = BuildCellMesh(Vector3.zero,C3DSceneGrid.CellSizeW,C3DSceneGrid.CellSizeH);
            mr = m_tar.AddComponent<MeshRenderer>();
            mr.material = new Material(Shader.Find("Legacy Shaders/Transparent/Diffuse"));
            Color color = Color.yellow;
            // Alpha 0.5 lets the transparent shader show the ground through the marker.
            color.a = 0.5f;
            mr.material.color = color;

            m_activeCell = new GameObject("ActiveCell");
            // 0.4 sits just under the 0.5 of the grid lines and target quad, so those draw over
            // the blue cells.
            m_activeCell.transform.position = new Vector3(0, 0.4f, 0);
            meshf = m_activeCell.AddComponent<MeshFilter>();
            // Stays empty until the first UpdateActiveCell builds the mesh.
            meshf.mesh = null;
            mr = m_activeCell.AddComponent<MeshRenderer>();
            mr.material = new Material(Shader.Find("Legacy Shaders/Transparent/Diffuse"));
            color = Color.blue;
            color.a = 0.2f;
            mr.material.color = color;
        }

        /// <summary>
        /// Builds one flat cellSizeW by cellSizeH quad from startPos. The vertices run round the
        /// rectangle, and the triangles (0,3,2) and (0,2,1) wind clockwise seen from above, which
        /// Unity renders as the front face.
        /// </summary>
        private Mesh BuildCellMesh(Vector3 startPos, float cellSizeW, float cellSizeH)
        {
            Mesh mesh = new Mesh();
            List<Vector3> vectices = new List<Vector3>();
            List<int> indices = new List<int>();
            Vector3 p1 = startPos;
            Vector3 p2 = p1 + new Vector3(cellSizeW, 0, 0);
            Vector3 p3 = p1 + new Vector3(0, 0, cellSizeH);
            Vector3 p4 = p1 + new Vector3(cellSizeW, 0, cellSizeH);
            int index = 0;
            vectices.Add(p1);
            vectices.Add(p2);
            vectices.Add(p4);
            vectices.Add(p3);
            indices.Add(index);
            indices.Add(index + 3);
            indices.Add(index + 2);
            indices.Add(index);
            indices.Add(index + 2);
            indices.Add(index + 1);
            mesh.vertices = vectices.ToArray();
            mesh.SetIndices(indices.ToArray(), MeshTopology.Triangles, 0);
            mesh.RecalculateBounds();
            return mesh;
        }

        /// <summary>
        /// Outlines each cell from its bounds with Lines topology: four vertices per cell and index
        /// pairs 0-1, 1-2, 2-3, 3-0 for the edges. Vertices are not shared, so neighbouring cells
        /// each draw their common edge. With Unity's default 16-bit indices, 4 vertices per cell
        /// allow at most 16383 cells.
        /// </summary>
        private Mesh BuildGridMesh(C3DSceneCell[] cellList)
        {
            Mesh mesh = new Mesh();
            mesh.name = "AOIGrid";
            List<Vector3> vectices = new List<Vector3>();
            List<int> indices = new List<int>();
            for (int i = 0; i < cellList.Length; i++)
            {
                Vector3 pos1 = cellList[i].m_Bounds[0];
                Vector3 pos3 = cellList[i].m_Bounds[1];
                // The other two corners mix min and max x and z from the bounds, giving the order
                // min, (max x, min z), max, (min x, max z) round the rectangle.
                Vector3 pos2 = new Vector3(pos3.x, pos3.y, pos1.z);
                Vector3 pos4 = new Vector3(pos1.x, pos3.y, pos3.z);
                int index = vectices.Count;
                vectices.Add(pos1);
                vectices.Add(pos2);
                vectices.Add(pos3);
                vectices.Add(pos4);
                indices.Add(index);
                indices.Add(index + 1);
                indices.Add(index + 1);
                indices.Add(index + 2);
                indices.Add(index + 2);
                indices.Add(index + 3);
                indices.Add(index + 3);
                indices.Add(index);
            }
            mesh.vertices = vectices.ToArray();
            mesh.SetIndices(indices.ToArray(), MeshTopology.Lines, 0);
            mesh.RecalculateBounds();
            return mesh;
        }

        /// <summary>
        /// Same outline built from a start point and cell counts instead of cell bounds; vertices
        /// go p1, p2, p4, p3 so consecutive pairs still run round each rectangle.
        /// </summary>
        private Mesh BuildGridMesh(Vector3 startPos, float cellSizeW, float cellSizeH, int cellNumW, int cellNumH)
        {
            Mesh mesh = new Mesh();
            mesh.name = "AOIGrid";
            List<Vector3> vectices = new List<Vector3>();
            List<int> indices = new List<int>();
            for (int x = 0; x < cellNumW; x++)
            {
                for (int z = 0; z < cellNumH; z++)
                {
                    Vector3 pos1 = startPos + new Vector3(cellSizeW * x, 0, cellSizeH * z);
                    Vector3 pos2 = pos1 + new Vector3(cellSizeW, 0, 0);
                    Vector3 pos3 = pos1 + new Vector3(0, 0, cellSizeH);
                    Vector3 pos4 = pos1 + new Vector3(cellSizeW, 0, cellSizeH);
                    int index = vectices.Count;
                    vectices.Add(pos1);
                    vectices.Add(pos2);
                    vectices.Add(pos4);
                    vectices.Add(pos3);

                    indices.Add(index);
                    indices.Add(index + 1);
                    indices.Add(index + 1);
                    indices.Add(index + 2);
                    indices.Add(index + 2);
                    indices.Add(index + 3);
                    indices.Add(index + 3);
                    indices.Add(index);
                }
            }
            mesh.vertices = vectices.ToArray();
            mesh.SetIndices(indices.ToArray(), MeshTopology.Lines, 0);
            mesh.RecalculateBounds();
            return mesh;
        }

        /// <summary>
        /// Builds one filled quad per index in m_activeCell from that cell's bounds, with the
        /// vertex order of the grid outline and the winding of BuildCellMesh.
        /// </summary>
        private Mesh BuildActiveCellMesh(C3DSceneGrid grid)
        {
            if (grid.m_activeCell == null)
            {
                return null;
            }
            Mesh mesh = new Mesh();
            mesh.name = "AOIActiveCells";
            List<Vector3> vectices = new List<Vector3>();
            List<int> indices = new List<int>();
            for (int i = 0; i < grid.m_activeCell.Count; i++)
            {
                int idx = grid.m_activeCell[i];
                Vector3 pos1 = grid.m_cells[idx].m_Bounds[0];
                Vector3 pos3 = grid.m_cells[idx].m_Bounds[1];
                Vector3 pos2 = new Vector3(pos3.x, pos3.y, pos1.z);
                Vector3 pos4 = new Vector3(pos1.x, pos3.y, pos3.z);
                int index = vectices.Count;
                vectices.Add(pos1);
                vectices.Add(pos2);
                vectices.Add(pos3);
                vectices.Add(pos4);
                indices.Add(index);
                indices.Add(index + 3);
                indices.Add(index + 2);
                indices.Add(index);
                indices.Add(index + 2);
                indices.Add(index + 1);
            }
            mesh.vertices = vectices.ToArray();
            mesh.SetIndices(indices.ToArray(), MeshTopology.Triangles, 0);
            mesh.RecalculateBounds();
            return mesh;
        }

        public void UpdateActiveCell(C3DSceneGrid grid)
        {
            if (m_activeCell == null)
            {
                return;
            }
            MeshFilter meshf = m_activeCell.GetComponent<MeshFilter>();
            if (meshf.mesh != null)
            {
                // The old mesh is destroyed before its replacement is assigned, so refreshes do
                // not pile up unused Mesh objects.
                GameObject.Destroy(meshf.mesh);
            }
            meshf.mesh = BuildActiveCellMesh(grid);
        }

        /// <summary>
        /// pos is a cell's minimum corner; adding 0.5 matches the grid height so the origin-built
        /// quad covers exactly that cell.
        /// </summary>
        public void UpdateTarCellPos(Vector3 pos)
        {
            if (m_tar != null)
            {
                m_tar.transform.position = pos + new Vector3(0, 0.5f, 0);
            }
        }

        /// <summary>
        /// Each object is checked and nulled, so this may run when nothing was built or twice in a
        /// row.
        /// </summary>
        public void DestoryMesh()
        {
            if (m_go != null)
            {
                GameObject.Destroy(m_go);
                m_go = null;
            }
            if (m_tar != null)
            {
                GameObject.Destroy(m_tar);
                m_tar = null;
            }
            if (m_activeCell != null)
            {
                GameObject.Destroy(m_activeCell);
                m_activeCell = null;
            }
        }
    }
}

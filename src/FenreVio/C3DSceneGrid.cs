/*
 * Splits the scene's x/z plane into 8-by-8 cells and switches scene nodes on or off by how near
 * their cell lies to a target position. OnSceneLoaded builds the cells. AddSceneNode,
 * OnSceneNodeMove and RemoveSceneNode keep each node listed in the cell holding its position, and
 * SetTargetPosition switches on the cells around the target's cell. Every node whose state changes
 * is queued in a dirty set that OnLateupdate drains, and active visitable nodes are mirrored to
 * the visiter and to two Lua tables. Setting enable to false forces all nodes active, and Clear
 * tears the state down between scenes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using LuaInterface;

namespace FenreVio
{
    class C3DSceneGrid : Singleton<C3DSceneGrid>
    {
        /// <summary>
        /// Cell edge length in world units along x (W) and z (H); every cell index, bound and debug
        /// mesh derives from these.
        /// </summary>
        public const float CellSizeW = 8;
        public const float CellSizeH = 8;

        private float   m_Height;
        private float   m_Width;
        private int     m_CellNumW;
        private int     m_CellNumH;
        private bool    m_isReady;
        /// <summary>
        /// Cells within this many steps of the target cell, in both axes so a square, are switched
        /// on; they stay on until they are more than ActiveRadius + 1 away.
        /// </summary>
        public int ActiveRadius = 1;
        /// <summary>
        /// Row-major array where the cell at column x, row y sits at x + y * CellNumW; null before
        /// OnSceneLoaded and after Clear.
        /// </summary>
        public C3DSceneCell[] m_cells;
        public C3DSceneGridDebuger debuger = new C3DSceneGridDebuger();
        public VisiableEntiyListVisiter visiter = new VisiableEntiyListVisiter();
        private bool m_enableDebug = false;

        private LuaTable _visableTable;
        private LuaTable _visableCharacterTable;

        /// <summary>
        /// Offset added to every cell's bounds in OnSceneLoaded, so it must be set before that call
        /// to take effect.
        /// </summary>
        public Vector3 m_startPos = Vector3.zero;
        /// <summary>
        /// Cell holding the last target position, or -1 when none has been set.
        /// </summary>
        private int m_currentCellIndex = -1;

        /// <summary>
        /// Indices of the cells currently switched on, which RefreshStateByIdx walks backwards and
        /// removes from.
        /// </summary>
        public List<int> m_activeCell = new List<int>();
        /// <summary>
        /// Nodes that are active and visitable; the same nodes are written to the Lua tables.
        /// </summary>
        public HashSet<SceneNodeComponent> m_activeSceneNodeList = new HashSet<SceneNodeComponent>();
        /// <summary>
        /// Nodes whose active state changed since the last OnLateupdate.
        /// </summary>
        protected HashSet<SceneNodeComponent> m_dirtySceneNodeList = new HashSet<SceneNodeComponent>();

        private bool m_enable = true;

        /// <summary>
        /// Scratch list for RefreshAoiState, reused so no list is allocated per call.
        /// </summary>
        private List<SceneNodeComponent> _toremove = new List<SceneNodeComponent>();

        public bool isReady
        {
            get { return m_isReady; }
        }

        public int CellNumW
        {
            get { return m_CellNumW; }
        }

        public int CellNumH
        {
            get { return m_CellNumH; }
        }

        public bool enable
        {
            get { return m_enable; }
            // Runs RefreshAoiState on every assignment, even when the value is unchanged.
            set
            {
                m_enable = value;
                RefreshAoiState(m_enable);
            }
        }

        private bool isInCell(Vector3 pos, int idx)
        {
            return m_cells[idx].m_Bounds[0].x <= pos.x && m_cells[idx].m_Bounds[0].y <= pos.y && m_cells[idx].m_Bounds[1].x >= pos.x && m_cells[idx].m_Bounds[1].y >= pos.y;
        }

        private bool isValidIndex(int idx)
        {
            return idx >= 0 && idx < m_cells.Length;
        }

        private int getIndexByXY(int x ,int y)
        {
            // With CellNumW 10, column 3 row 2 gives 3 + 2 * 10 = 23.
            return x + y * CellNumW;
        }

        public void OnSceneLoaded(float w,float h)
        {
            m_Height = h;
            m_Width = w;
            // Counts round up so a partial cell covers the remainder: w 20 and h 30 give 3 by 4
            // cells (20/8 = 2.5, 30/8 = 3.75), 12 in all.
            m_CellNumW = Mathf.CeilToInt(m_Width / CellSizeW);
            m_CellNumH = Mathf.CeilToInt(m_Height / CellSizeH);
            m_cells = new C3DSceneCell[m_CellNumW * m_CellNumH];
            for (int x = 0;x< m_CellNumW;x++)
            {
                for(int y = 0;y<m_CellNumH;y++)
                {
                    // Cells step along x and z while y stays at m_startPos.y, so Bounds[0] is the
                    // minimum corner and Bounds[1] the maximum of a flat rectangle.
                    Vector3 startPos = m_startPos + new Vector3(CellSizeW * x, 0, CellSizeH * y);
                    Vector3 endPos = startPos + new Vector3(CellSizeW, 0, CellSizeH);
                    int idx = x + y * m_CellNumW;
                    m_cells[idx] = new C3DSceneCell();
                    m_cells[idx].m_posX = x;
                    m_cells[idx].m_posY = y;
                    m_cells[idx].m_activeState = false;
                    m_cells[idx].m_nodeList = new LinkedList<SceneNodeComponent>();
                    m_cells[idx].m_Bounds = new Vector3[2];
                    m_cells[idx].m_Bounds[0] = startPos;
                    m_cells[idx].m_Bounds[1] = endPos;
                }
            }
            // m_activeCell and m_currentCellIndex are not reset here; Clear resets them between
            // scenes.
            m_isReady = true;
            _visableTable = LuaClient.Instance.Lua.GetTable("VisableTable", true);
            _visableCharacterTable = LuaClient.Instance.Lua.GetTable("VisableRoleTable", true);
        }

        /// <summary>
        /// Reports the node to visiter, then, when the Lua tables exist, writes or clears the
        /// node's owner under the node's hash code; for characters the role table also gets
        /// owner.logicID4Lua, and 0 rather than null on removal.
        /// </summary>
        private void updateLuaVisableTab(SceneNodeComponent sn, bool add)
        {
            visiter.OnVisable(sn.owner, add);
            if (_visableTable == null)
            {
                return;
            }

            int hashKey = sn.GetHashCode();
            if (add)
            {
                _visableTable[hashKey] = sn.owner;
            }
            else
            {
                _visableTable[hashKey] = null;
            }

            if (_visableCharacterTable == null || !sn.owner.isChar())
            {
                return;
            }
            _visableCharacterTable[hashKey] = add ? sn.owner.logicID4Lua : 0;
        }

        public void Clear()
        {
            m_isReady = false;
            m_cells = null;
            m_activeCell.Clear();
            m_activeSceneNodeList.Clear();
            m_dirtySceneNodeList.Clear();
            m_currentCellIndex = -1;
            if (m_enableDebug)
            {
                debuger.DestoryMesh();
            }
            // Dispose releases the references to the Lua tables; OnSceneLoaded fetches them again.
            if (_visableTable != null)
            {
                _visableTable.Dispose();
                _visableTable = null;
            }
            if (_visableCharacterTable != null)
            {
                _visableCharacterTable.Dispose();
                _visableCharacterTable = null;
            }
        }

        /// <summary>
        /// Files the node under the cell holding its position and applies that cell's state.
        /// Returns -1 when no valid cell exists, as with a grid of zero cells, otherwise 1 or 0 for
        /// the cell's state, which can differ from the node's own state while enable is false.
        /// </summary>
        public int AddSceneNode(SceneNodeComponent sn)
        {
            int idx = GetCellIndex(sn.Position);
            if (!isValidIndex(idx))
            {
                return -1;
            }
            m_cells[idx].m_nodeList.AddLast(sn);
            sn.CellIdx = idx;
            SetSceneNodeActive(sn, m_cells[idx].m_activeState);
            return m_cells[idx].m_activeState ? 1 : 0;
        }

        public bool RemoveSceneNode(SceneNodeComponent sn)
        {
            // CellIdx is -1 after an earlier removal, so a second call returns false and changes
            // nothing.
            int idx = sn.CellIdx;
            if(!isValidIndex(idx))
            {
                return false;
            }
            m_cells[idx].m_nodeList.Remove(sn);
            m_activeSceneNodeList.Remove(sn);
            m_dirtySceneNodeList.Remove(sn);
            sn.CellIdx = -1;
            updateLuaVisableTab(sn, false);
            return true;
        }

        /// <summary>
        /// Fills ret, allocating it if null, with every cell in the (2*offset+1)-wide square around
        /// oriIdx, clipped at the grid edges. The centre is added only when includeCenter is set,
        /// because GetCellOffsetIndex rejects a zero offset. Offset 1 gives 9 cells in the interior
        /// but 4 at a corner.
        /// </summary>
        public HashSet<int> GetAroundCell(int oriIdx, int offset, bool includeCenter, HashSet<int> ret)
        {
            if(ret == null)
            {
                ret = new HashSet<int>();
            }
            ret.Clear();
            if (oriIdx < 0)
            {
                return ret;
            }
            for (int x = -offset; x <= offset; x++)
            {
                for (int y = -offset; y <= offset; y++)
                {
                    int targetIdx = GetCellOffsetIndex(oriIdx, x, y);
                    if(targetIdx < 0)
                    {
                        continue;
                    }
                    ret.Add(targetIdx);
                }
            }
            if (includeCenter)
            {
                ret.Add(oriIdx);
            }
            return ret;
        }

        private int GetCellOffsetIndex(int oriIdx, int offsetX, int offsetY)
        {
            if (!isValidIndex(oriIdx))
            {
                return -1;
            }
            // Column and row are range-checked before combining: in a 10-wide grid, index 9
            // (column 9, row 0) plus one column would otherwise give 10, which is column 0 of the
            // next row.
            int targetX = m_cells[oriIdx].m_posX + offsetX;
            int targetY = m_cells[oriIdx].m_posY + offsetY;
            if (targetX < 0 || targetX >= m_CellNumW)
            {
                return -1;
            }
            if (targetY < 0 || targetY >= m_CellNumH)
            {
                return -1;
            }
            int targetIdx = getIndexByXY(targetX, targetY);
            // Only a zero offset lands on the original cell; returning -1 leaves the centre to the
            // caller.
            if (targetIdx == oriIdx)
            {
                return -1;
            }
            return targetIdx;
        }

        private int GetCellOffsetIndex(Vector3 pos, int offsetX ,int offsetY)
        {
            return GetCellOffsetIndex(GetCellIndex(pos), offsetX, offsetY);
        }

        /// <summary>
        /// Scans boundaries at multiples of CellSizeW from the world origin until pos.x is at or
        /// below one, then steps back one. For pos.x 20, the value exceeds 0, 8 and 16 and first
        /// fits 24 at x 3, giving column 2. A value on a boundary such as 16 falls in the lower
        /// column 1; values below 0 clamp to column 0 and values past the last boundary to the last
        /// column. Rows use pos.z the same way.
        /// </summary>
        private int GetCellIndex(Vector3 pos)
        {
            int x = 0;
            int y = 0;
            Vector3 startPos = Vector3.zero;
            for(x=0;x<m_CellNumW;x++)
            {
                if(pos.x <= startPos.x + x * CellSizeW)
                {
                    break;
                }
            }
            x = Math.Max(0, x - 1);
            for (y = 0; y < m_CellNumH; y++)
            {
                if (pos.z <= startPos.z + y * CellSizeH)
                {
                    break;
                }
            }
            y = Math.Max(0, y - 1);
            return getIndexByXY(x, y);
        }

        /// <summary>
        /// While the grid is disabled every node is forced active. Only active nodes with
        /// isVisitable enter m_activeSceneNodeList and the Lua tables; any other call removes the
        /// node from both.
        /// </summary>
        public void SetSceneNodeActive(SceneNodeComponent sn, bool active)
        {
            if(!m_enable)
            {
                active = true;
            }
            sn.SetActive(active);
            if (active && sn.isVisitable)
            {
                m_activeSceneNodeList.Add(sn);
                updateLuaVisableTab(sn, true);
            }
            else
            {
                m_activeSceneNodeList.Remove(sn);
                updateLuaVisableTab(sn, false);
            }
        }

        /// <summary>
        /// Touches only nodes whose activeFlag differs from the wanted state and marks them dirty,
        /// so OnLateupdate sees just the nodes that changed.
        /// </summary>
        private void SetSceneNodeActive(LinkedList<SceneNodeComponent> snList , bool active)
        {
            LinkedList<SceneNodeComponent>.Enumerator it = snList.GetEnumerator();
            while (it.MoveNext())
            {
                if (it.Current.activeFlag != active)
                {
                    m_dirtySceneNodeList.Add(it.Current);
                    SetSceneNodeActive(it.Current, active);
                }
            }
            it.Dispose();
        }

        /// <summary>
        /// The node must already be registered, because its CellIdx indexes m_cells without a
        /// check. On a cell change the node always moves lists, but it is switched and marked dirty
        /// only when isActive differs from the new cell's state.
        /// </summary>
        public void OnSceneNodeMove(SceneNodeComponent sn)
        {
            int targetIdx = GetCellIndex(sn.Position);
            if (targetIdx == sn.CellIdx || !isValidIndex(targetIdx))
            {
                return;
            }
            int oriIdx = sn.CellIdx;
            m_cells[oriIdx].m_nodeList.Remove(sn);
            m_cells[targetIdx].m_nodeList.AddLast(sn);
            sn.CellIdx = targetIdx;
            bool targetState = m_cells[targetIdx].m_activeState;
            if (sn.isActive != targetState)
            {
                m_dirtySceneNodeList.Add(sn);
                SetSceneNodeActive(sn, targetState);
            }
        }

        public void OnLateupdate()
        {
            // node.OnLateUpdate must not add to or remove from m_dirtySceneNodeList, since
            // changing a HashSet during foreach throws.
            foreach (SceneNodeComponent node in m_dirtySceneNodeList)
            {
                node.OnLateUpdate();
            }
            m_dirtySceneNodeList.Clear();
        }

        public void SetTargetPosition(Vector3 pos)
        {
            if (m_cells == null || m_cells.Length == 0)
            {
                return;
            }
            int targetIdx = GetCellIndex(pos);
            if(targetIdx <0 || targetIdx >= m_cells.Length)
            {
                Debug.LogError(string.Format("error idx int pos :{0}",pos));
                return;
            }
            // Work happens only when the target crosses into another cell.
            if(targetIdx == m_currentCellIndex)
            {
                return;
            }
            // Stored before refreshing so RefreshAoiState can later rebuild around it.
            m_currentCellIndex = targetIdx;
            RefreshStateByIdx(m_currentCellIndex);
        }

        /// <summary>
        /// Reused between calls; GetAroundCell clears and refills them.
        /// </summary>
        HashSet<int> newCells = new HashSet<int>();
        HashSet<int> limitCells = new HashSet<int>();
        /// <summary>
        /// Switches on cells within ActiveRadius of idx but off only those beyond ActiveRadius + 1,
        /// so a target stepping back and forth across a boundary does not toggle cells. With
        /// ActiveRadius 1, moving one cell right activates the new right column of the 3x3, while
        /// the old left column, now two away, stays on inside the 5x5 limit.
        /// </summary>
        private void RefreshStateByIdx(int idx)
        {
            if(!isValidIndex(idx))
            {
                return;
            }
            newCells = GetAroundCell(idx, ActiveRadius, true, newCells);
            limitCells = GetAroundCell(idx, ActiveRadius + 1, true, limitCells);
            //减足够远的cell激活状态
            for (int i = m_activeCell.Count - 1; i >= 0; i--)
            {
                // The loop runs backwards so RemoveAt does not shift entries still to be visited.
                if (!limitCells.Contains(m_activeCell[i]))
                {
                    SetSceneNodeActive(m_cells[m_activeCell[i]].m_nodeList, false);
                    m_cells[m_activeCell[i]].m_activeState = false;
                    m_activeCell.RemoveAt(i);
                }
            }
            //激活该激活的Cell 状态
            foreach (int idx2 in newCells)
            {
                // Linear list lookup; cells already on are skipped so their nodes are not touched
                // again.
                if (m_activeCell.Contains(idx2))
                {
                    continue;
                }
                SetSceneNodeActive(m_cells[idx2].m_nodeList, true);
                m_cells[idx2].m_activeState = true;
                m_activeCell.Add(idx2);
            }
            if (m_enableDebug)
            {
                debuger.UpdateTarCellPos(m_cells[idx].m_Bounds[0]);
                debuger.UpdateActiveCell(this);
            }
        }

        /// <summary>
        /// Active-set nodes whose enable is true are gathered in _toremove first, since a HashSet
        /// cannot change while enumerated, then dropped with their Lua entries. Every cell's nodes
        /// are then set to !enable and each cell marked off: disabling leaves all nodes active,
        /// while enabling switches them off and rebuilds around m_currentCellIndex, which does
        /// nothing while it is -1.
        /// </summary>
        private void RefreshAoiState(bool enable)
        {
            m_activeCell.Clear();
            m_dirtySceneNodeList.Clear();
            _toremove.Clear();
            HashSet<SceneNodeComponent>.Enumerator nodeEnumerator = m_activeSceneNodeList.GetEnumerator();
            while (nodeEnumerator.MoveNext())
            {
                if (nodeEnumerator.Current.enable)
                {
                    _toremove.Add(nodeEnumerator.Current);
                }
            }
            nodeEnumerator.Dispose();
            for(int i = 0; i < _toremove.Count; ++i)
            {
                m_activeSceneNodeList.Remove(_toremove[i]);
                updateLuaVisableTab(_toremove[i], false);
            }
            _toremove.Clear();
            if (m_cells != null)
            for (int i = 0; i < m_cells.Length; i++)
            {
                SetSceneNodeActive(m_cells[i].m_nodeList, !enable);
                m_cells[i].m_activeState = false;
            }
            if (enable)
            {
                RefreshStateByIdx(m_currentCellIndex);
            }
        }

        /// <summary>
        /// Builds the debug meshes only on a change to true; building reads m_cells, so the grid
        /// must be loaded first.
        /// </summary>
        public void EnableDebug(bool enable)
        {
            if(m_enableDebug != enable)
            {
                if(enable)
                {
                    debuger.InitMesh(this);
                }
                else
                {
                    debuger.DestoryMesh();
                }
            }
            m_enableDebug = enable;
        }

        /// <summary>
        /// GetCellIndex clamps positions outside the grid to the nearest edge cell, so they report
        /// that cell's state.
        /// </summary>
        public bool IsPositionVisable(Vector3 pos)
        {
            int idx = GetCellIndex(pos);
            if (!isValidIndex(idx))
            {
                return false;
            }
            return m_cells[idx].m_activeState;
        }
    }
}

// Stand-in for UnityEngine.Mesh, BoneWeight, CombineInstance and StaticBatchingUtility: vertex, uv and index data kept and combined, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum MeshTopology
	{
		Triangles = 0,
		Lines = 3
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0];
		Vector2[] m_uv = new Vector2[0];
		List<int[]> m_indices = new List<int[]> { new int[0] };
		List<MeshTopology> m_topologies = new List<MeshTopology> { MeshTopology.Triangles };

		public Mesh() { }

		public Vector3[] vertices
		{
			get => (Vector3[])m_vertices.Clone();
			set => m_vertices = (Vector3[])value.Clone();
		}

		public Vector2[] uv
		{
			get => (Vector2[])m_uv.Clone();
			set => m_uv = (Vector2[])value.Clone();
		}

		public int vertexCount => m_vertices.Length;

		public int subMeshCount => m_indices.Count;

		public Bounds bounds { get; set; }

		public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];

		public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];

		public void Clear()
		{
			m_vertices = new Vector3[0];
			m_uv = new Vector2[0];
			m_indices = new List<int[]> { new int[0] };
			m_topologies = new List<MeshTopology> { MeshTopology.Triangles };
		}

		public void SetIndices(int[] indices, MeshTopology topology, int submesh)
		{
			// The submesh list grows to fit the index; Unity instead reports an out-of-range
			// submesh unless subMeshCount was raised first.
			while (m_indices.Count <= submesh)
			{
				m_indices.Add(new int[0]);
				m_topologies.Add(MeshTopology.Triangles);
			}
			m_indices[submesh] = (int[])indices.Clone();
			m_topologies[submesh] = topology;
		}

		public void RecalculateBounds()
		{
			if (m_vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = m_vertices[0], max = m_vertices[0];
			foreach (Vector3 v in m_vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
			var b = new Bounds();
			b.SetMinMax(min, max);
			bounds = b;
		}

		/// <summary>Appends each instance's mesh (all its vertices and uvs, the instance's submesh as indices),
		/// moved by its transform when useMatrices; one submesh in all or one per instance.</summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			var verts = new List<Vector3>();
			var uvs = new List<Vector2>();
			var indices = new List<int[]>();
			var topologies = new List<MeshTopology>();
			foreach (CombineInstance ci in combine)
			{
				if (ci.mesh == null)
					continue;
				int start = verts.Count;
				foreach (Vector3 v in ci.mesh.m_vertices)
					verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(v) : v);
				uvs.AddRange(ci.mesh.m_uv);
				int[] sub = ci.mesh.m_indices[ci.subMeshIndex];
				var moved = new int[sub.Length];
				for (int i = 0; i < sub.Length; i++)
					moved[i] = sub[i] + start;
				if (mergeSubMeshes && indices.Count == 1)
				{
					var all = new List<int>(indices[0]);
					all.AddRange(moved);
					indices[0] = all.ToArray();
				}
				else
				{
					indices.Add(moved);
					topologies.Add(ci.mesh.m_topologies[ci.subMeshIndex]);
				}
			}
			m_vertices = verts.ToArray();
			m_uv = uvs.ToArray();
			m_indices = indices.Count > 0 ? indices : new List<int[]> { new int[0] };
			m_topologies = topologies.Count > 0 ? topologies : new List<MeshTopology> { MeshTopology.Triangles };
			RecalculateBounds();
		}

		internal override Object CloneObject()
		{
			var m = (Mesh)base.CloneObject();
			m.m_indices = new List<int[]>(m_indices);
			m.m_topologies = new List<MeshTopology>(m_topologies);
			return m;
		}
	}

	/// <summary>
	/// Only the four bone indices are kept; Unity's BoneWeight also carries weight0 to weight3.
	/// </summary>
	public struct BoneWeight
	{
		public int boneIndex0 { get; set; }

		public int boneIndex1 { get; set; }

		public int boneIndex2 { get; set; }

		public int boneIndex3 { get; set; }
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }

		public int subMeshIndex { get; set; }

		public Matrix4x4 transform { get; set; }
	}

	public sealed class StaticBatchingUtility
	{
		/// <summary>The objects become static: the stand-in draws nothing, so only their flag changes.</summary>
		public static void Combine(GameObject[] gos, GameObject staticBatchRoot)
		{
			foreach (GameObject go in gos)
				go.isStatic = true;
		}
	}
}

/*
 * Keeps a static registry of equipment display data keyed by prefab name. RegEquipSt creates an
 * entry with a fixed number of render slots, and RegEquipRenderInfo then fills single slots with a
 * position, mesh, material, root bone and bone indices. Get returns an entry or null, and Clear
 * drops every entry.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FenreVio
{
	internal class EquipDisplayStatic
	{
		public string m_prefabName;
		public EquipRenderStatic[] m_renderSt;
	}
	public static class EquipDisplayStaticManager
	{
		/// <summary>
		/// A name that is already registered returns false and leaves its slot count unchanged.
		/// </summary>
		public static bool RegEquipSt(string name, int renderCnt)
		{
			EquipDisplayStatic staticData = null;
			if (m_data.TryGetValue(name, out staticData))
				return false;

			staticData = new EquipDisplayStatic();
			staticData.m_prefabName = name;
			staticData.m_renderSt = new EquipRenderStatic[renderCnt];
			m_data.Add(name, staticData);
			return true;
		}

		public static bool RegEquipRenderInfo(string name, int idx, int pos, string mesh, string mat, int rootbone, string bones)
		{
			if (idx < 0)
			{
				return false;
			}
			EquipDisplayStatic staticData = null;
			if (!m_data.TryGetValue(name, out staticData))
				return false;
			if (idx >= staticData.m_renderSt.Length)
				return false;
			// Each slot can be filled once; a second registration logs an error and returns false.
			if (staticData.m_renderSt[idx] != null)
			{
				UnityEngine.Debug.LogError(string.Format("idx {0} has already reg in {1}", idx, name));
				return false;
			}

			staticData.m_renderSt[idx] = new EquipRenderStatic();
			staticData.m_renderSt[idx].m_pos = pos;
			staticData.m_renderSt[idx].m_mesh = mesh;
			staticData.m_renderSt[idx].m_material = mat;
			staticData.m_renderSt[idx].m_rootBone = rootbone;
			// Bones are comma-separated integers, so "3,5,12" becomes [3, 5, 12]. A piece that is
			// not a number makes Convert.ToInt32 throw.
			string[] retSts = bones.Split(new char[] { ','});
			if (retSts != null)
			{
 				staticData.m_renderSt[idx].m_bones = new int[retSts.Length];
				for (int i=0;i<retSts.Length;i++)
				{
 					staticData.m_renderSt[idx].m_bones[i] = System.Convert.ToInt32(retSts[i]);
				}
			}
			return true;
		}

		internal static EquipDisplayStatic Get(string name)
		{
			EquipDisplayStatic retSt = null;
			if (m_data.TryGetValue(name, out retSt))
				return retSt;
			return null;
		}

		public static void Clear()
		{
			m_data.Clear();
		}
		private static Dictionary<string, EquipDisplayStatic> m_data = new Dictionary<string, EquipDisplayStatic>();
	}
	internal class EquipRenderStatic
	{
		public int m_pos;
		public string m_mesh;
		public string m_material;
		public int m_rootBone;
		public int[] m_bones;
	}
}

/*
 * Holds plain data types for equipment: load progress for a mesh and material pair, a skinned mesh
 * renderer with its saved mesh, material and bones, and an equipped prefab with its mask. Each
 * struct exposes a static default instance built once in its static constructor.
 */
using UnityEngine;
using System;
using AssetBundleSystem;

namespace FenreVio
{	
	internal static class CharEquipConst
	{
		public static string[] KEY_WORDS = { "hair", "torso", "legs", "feet" };
	}

	internal struct EquipWait
	{
		internal struct WaitData
		{
			public string m_path;
			public AsyncLoadInfo m_loadInfo;
			public bool m_isLoading;
			public UnityEngine.Object m_res;

			public static readonly WaitData defaultValue;
			static WaitData()
			{
				defaultValue.m_path = null;
				defaultValue.m_loadInfo = null;
				defaultValue.m_isLoading = false;
				defaultValue.m_res = null;
			}

		}

		public WaitData m_meshWD;
		public WaitData m_materialWD;
		public EquipRenderStatic m_st;
		public int m_supportIdx;

		/// <summary>
		/// Differs from a zeroed struct only in m_supportIdx being -1.
		/// </summary>
		public static readonly EquipWait defaultValue;
		static EquipWait()
		{
			defaultValue.m_meshWD = WaitData.defaultValue;
			defaultValue.m_materialWD = WaitData.defaultValue;
			defaultValue.m_supportIdx = -1;
			defaultValue.m_st = null;
		}

		
	}

	internal struct SMRSlot
	{
		public bool m_isOri;
		public Mesh m_oriMesh;		
		public Material m_oriMaterial;
		public Transform m_oriRootBone;
		public Transform[] m_oriBones;
		public SkinnedMeshRenderer m_smr;		


		/// <summary>
		/// Differs from a zeroed struct only in m_isOri being true.
		/// </summary>
		public static readonly SMRSlot defauleValue ;
		static SMRSlot()
		{
			defauleValue.m_smr = null;
			defauleValue.m_oriMesh = null;
			defauleValue.m_oriMaterial = null;
			defauleValue.m_oriRootBone = null;
			defauleValue.m_oriBones = null;
			defauleValue.m_isOri = true;
			
		}
	}



	internal struct EquipSlot
	{
		public string m_prefab;
		public int m_mask;
		public static readonly EquipSlot defaultValue;

		static EquipSlot()
		{
			defaultValue.m_prefab = null;
			defaultValue.m_mask = 0;
		}
	}

}

/*
 * Lists the model mount point names used to attach objects to characters, and maps every one
 * except the center point to a compact slot index. Indices in MOUNT_TO_IDX are one lower than
 * positions in MOUNT_POINT, so "weapon" is MOUNT_POINT[1] but slot 0.
 */
using UnityEngine;
using FenreVio;
using System.Collections.Generic;

public static class CharacterConst
{
	public static float MOVE_STOP_DISTANCE = 0.001f;
	public static float REPORT_MOVE_DELTA = 0.1f;
	public static string[] MOUNT_POINT = new string[]{
			"000", // center
			"weapon", // right hand
			"weapon02", // back
			"HH_bag",			
			"HH_r_qiang",
			"HH_r_duan",
			"HH_r_quan",
			"HH_l_quan",
			"HH_m_chang",
		};

	public static bool CHAR_MESH_COMBINE = true;
}

public static class EntityMountSlotConst {
	// not including center
	public static readonly Dictionary<string, int> MOUNT_TO_IDX = new Dictionary<string, int>() 
	{
		{ "weapon", 0 }, // right hand
		{ "weapon02", 1 }, // back
		{ "HH_bag", 2 },
		{ "HH_r_qiang", 3 },
		{ "HH_r_duan", 4 },			
		{ "HH_r_quan", 5 },
		{ "HH_l_quan", 6 },
		{ "HH_m_chang", 7 },
	};

	public static int SLOT_CAPACITY {
		get {
			// Equals the number of mapped mount names, currently 8.
			return MOUNT_TO_IDX.Count;
		}
	}

	// return -1 if the mount path is not found
	public static int GetBindSlotIdx( string mount ) {
		// Dictionary lookups throw on a null key, so null is answered with -1 before TryGetValue.
		if (mount == null) {
			return -1;
		}
		
		int ret = -1;
		if (MOUNT_TO_IDX.TryGetValue(mount, out ret)) {
			return ret;
		}
		return -1;
	}
}

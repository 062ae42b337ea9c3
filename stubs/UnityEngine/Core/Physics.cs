// Stand-in for UnityEngine.Physics.Raycast, LayerMask and Collider: rays hit colliders' world bounds.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers; the project's own layers take the free slots from 8 in the order they are first named
		static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
		static readonly List<string> s_layers = new List<string>(s_names);

		int m_Mask;

		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = s_layers.IndexOf(layerName);
			if (i >= 0) return i;
			if (s_layers.Count >= 32) return -1;
			// In this stub a name that is not yet known gets the next free layer; Unity returns -1
			// for an undefined layer name.
			s_layers.Add(layerName);
			return s_layers.Count - 1;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			bool hit = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				// In this stub trigger colliders are always skipped; with Unity's default
				// settings, raycasts also hit triggers.
				if (!c.enabled || c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (!c.bounds.IntersectRay(ray, out float d) || d > maxDistance || hit && d >= hitInfo.distance) continue;
				// In this stub the normal is always the reversed ray direction, not the surface
				// normal that Unity reports.
				hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, normal = -ray.direction, collider = c };
				hit = true;
			}
			return hit;
		}
	}
}

// Stand-in for UnityEngine.Camera: perspective/orthographic projection between world, viewport and screen points.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public delegate void CameraCallback(Camera cam);

		static readonly List<Camera> s_cameras = new List<Camera>();

		public Camera() { s_cameras.Add(this); }

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; } = -1f;
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		// per-layer cull distance, 0 = the far clip plane
		public float[] layerCullDistances { get => (float[])m_layerCull.Clone(); set => Array.Copy(value, m_layerCull, Math.Min(32, value.Length)); }
		readonly float[] m_layerCull = new float[32];
		// viewport rectangle, 0..1 of the screen
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		/// <summary>
		/// Read-only in this stub and always taken from pixelRect, e.g. a full 1920 by 1080
		/// viewport gives 1920 / 1080 = 1.78, and zero height gives 1; Unity also lets scripts set
		/// the aspect.
		/// </summary>
		public float aspect => pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 1f;

		// enabled camera tagged MainCamera
		public static Camera main
		{
			get
			{
				s_cameras.RemoveAll(c => c.m_destroyed);
				return s_cameras.Find(c => c.m_on && c.CompareTag("MainCamera"));
			}
		}
		public static Camera[] allCameras { get { s_cameras.RemoveAll(c => c.m_destroyed); return s_cameras.FindAll(c => c.m_on).ToArray(); } }

		// camera space looks down -z (as Unity's view matrix)
		public Matrix4x4 worldToCameraMatrix => Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
		public Matrix4x4 cameraToWorldMatrix => worldToCameraMatrix.inverse;

		// viewport x, y in 0..1 and z = distance in front of the camera
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = worldToCameraMatrix.MultiplyPoint3x4(position);
			float d = -v.z;
			Vector2 half = HalfSize(d);
			return new Vector3(v.x / half.x * 0.5f + 0.5f, v.y / half.y * 0.5f + 0.5f, d);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfSize(position.z);
			var v = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, -position.z);
			return cameraToWorldMatrix.MultiplyPoint3x4(v);
		}
		// half width and height of the view at distance d
		Vector2 HalfSize(float d)
		{
			float h = orthographic ? orthographicSize : d * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return new Vector2(h * aspect, h);
		}

		public Vector3 ViewportToScreenPoint(Vector3 p) { Rect r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
		public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

		// from the near plane through the point
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));

		internal override void DestroyNow() { base.DestroyNow(); s_cameras.Remove(this); }
	}
}

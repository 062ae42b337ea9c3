// Stand-in for UnityEngine.QualitySettings, SystemInfo, TextureFormat and UnityEngine.Rendering's enums: settings that code sets and reads;
// the system has no graphics device.
using System;

namespace UnityEngine
{
	public enum ShadowQuality { Disable, HardOnly, All }
	public enum ShadowResolution { Medium = 1 }
	public enum ShadowProjection { StableFit = 1 }
	public enum AnisotropicFiltering { ForceEnable = 2 }

	public sealed class QualitySettings
	{
		public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int s_level = 5;

		public static int GetQualityLevel() => s_level;
		public static void SetQualityLevel(int index) => SetQualityLevel(index, true);
		/// <summary>
		/// In this stub applyExpensiveChanges is ignored and only the clamped level index is
		/// stored.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => s_level = Mathf.Clamp(index, 0, names.Length - 1);

		public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
		public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.Medium;
		public static ShadowProjection shadowProjection { get; set; } = ShadowProjection.StableFit;
		public static float shadowDistance { get; set; } = 150f;
		public static float shadowNearPlaneOffset { get; set; } = 3f;
		public static int shadowCascades { get; set; } = 4;
		public static float shadowCascade2Split { get; set; } = 1f / 3f;
		public static Vector3 shadowCascade4Split { get; set; } = new Vector3(0.06666667f, 0.2f, 0.46666667f);
		public static int masterTextureLimit { get; set; }
		public static bool softVegetation { get; set; } = true;
		public static bool softParticles { get; set; } = true;
		public static bool realtimeReflectionProbes { get; set; } = true;
		public static int pixelLightCount { get; set; } = 4;
		public static float lodBias { get; set; } = 2f;
		public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.ForceEnable;
	}

	public sealed class SystemInfo
	{
		public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
		// textures stay in memory as they are: the uncompressed formats are supported, the GPU-compressed ones not
		public static bool SupportsTextureFormat(TextureFormat format) =>
			Enum.IsDefined(typeof(TextureFormat), format) && format < TextureFormat.DXT1 || format == TextureFormat.RGBA4444 || format == TextureFormat.BGRA32;
	}

	public enum TextureFormat
	{
		Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12,
		RGBA4444 = 13, BGRA32 = 14, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34, ETC2_RGB = 45, ETC2_RGBA8 = 47,
		ASTC_RGB_4x4 = 48, ASTC_RGBA_4x4 = 54
	}
}

namespace UnityEngine.Rendering
{
	public enum GraphicsDeviceType
	{
		Null = 4
	}
	public enum BlendMode
	{
		Zero, OneMinusDstColor = 4
	}
	public enum CullMode { Off }
}

/*
 * Declares per-shader hooks for combining textures: matching by shader name, tinting and blending
 * pixel colors, comparing and copying non-texture material properties, and a fallback color for
 * untextured materials.
 */
using UnityEngine;


namespace DigitalOpus.MB.Core
{
	public interface TextureBlender
	{
		bool DoesShaderNameMatch(string shaderName);
		void OnBeforeTintTexture(Material sourceMat, string shaderTexturePropertyName);
		Color OnBlendTexturePixel(string shaderPropertyName, Color pixelColor);
		bool NonTexturePropertiesAreEqual(Material a, Material b);
		void SetNonTexturePropertyValuesOnResultMaterial(Material resultMaterial);
		Color GetColorIfNoTexture(Material m, ShaderTextureProperty texPropertyName);
	}
}

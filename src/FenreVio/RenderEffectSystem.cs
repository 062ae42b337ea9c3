/*
 * Swaps and restores materials on every Renderer listed in a RenderComponent to apply effects such
 * as bump mapping, rim lighting and alpha fading. Effect materials come from materialPool by path
 * with a ".mat" extension. ChangeMaterial copies the renderer's current main texture onto the new
 * material before assigning it, so the model keeps its texture under the effect shader.
 * RestoreMaterial puts each renderer's stored m_oriMaterial back as its shared material.
 */
using UnityEngine;
using LuaInterface;
using FenreVio;

namespace FenreVio
{
	public static class RenderEffectSystem
	{
		[NoToLua]
		public static TUnityObjectPool<Material> materialPool = new TUnityObjectPool<Material>();

		/// <summary>
		/// Returns the shared material held before the swap. Reading r.material here gives the
		/// renderer its own material instance if it does not already have one.
		/// </summary>
		static Material ChangeMaterial(Renderer r, Material newMat)
		{
			Material oriMat = r.sharedMaterial;
			newMat.mainTexture = r.material.mainTexture;
			r.material = newMat;
			return oriMat;
		}

		public static void RestoreMaterial(RenderComponent rc)
		{
			foreach (RenderComponent.RenderState rs in rc.m_renders)
			{
				if (rs.m_render != null)
				{
					if (rs.m_render.sharedMaterial != rs.m_oriMaterial)
					{
						rs.m_render.sharedMaterial = rs.m_oriMaterial;
					}
				}
			}
		}

		/// <summary>
		/// Assigns the same material to all renderers as a shared material, with no texture copy
		/// and no use of the pool. A null component is ignored.
		/// </summary>
		public static void SetMaterial(RenderComponent rc, Material newMat)
		{
			if (rc == null)
			{
				return;
			}
			foreach (RenderComponent.RenderState rs in rc.m_renders)
			{
				Renderer r = rs.m_render;
				if (r != null)
				{
					r.sharedMaterial = newMat;
				}
			}
		}
		//测试shader效果
		public static void ChangeMaterial(RenderComponent rc, Material newMat)
		{
			foreach (RenderComponent.RenderState rs in rc.m_renders)
			{
				ChangeMaterial(rs.m_render, newMat);
			}
		}

		/// <summary>
		/// Asks the pool once per renderer rather than once per call.
		/// </summary>
		public static void ChangeMaterial(RenderComponent rc, string matPath)
		{
			foreach (RenderComponent.RenderState rs in rc.m_renders)
			{
				Material mat = materialPool.InstantiateObject(matPath, ".mat");
				ChangeMaterial(rs.m_render, mat);
			}
		}

		//dif_n_s
		public static void DoBumpedSpecular(RenderComponent rc)
		{
			// Restoring first puts each renderer back on its original shared material before the
			// bump material is applied.
			RestoreMaterial(rc);
			foreach (RenderComponent.RenderState rs in rc.m_renders)
			{
				Renderer renderer = rs.m_render;
				// The normal map path comes from the diffuse texture name with its last underscore
				// suffix cut off; "hero_d" gives "models/tex/normal/hero_n". A renderer whose
				// texture name has no underscore keeps its material.
				string diffusePath = renderer.material.mainTexture.name;
				int lastIndex = diffusePath.LastIndexOf('_');
				if (lastIndex < 0)
				{
					continue;
				}
				diffusePath = diffusePath.Substring(0, lastIndex);
				diffusePath = string.Format("models/tex/normal/{0}_n", diffusePath);
				Texture2D normalTex = ResourcesManager.Instance.LoadResource<Texture2D>(diffusePath, ".tga", AssetBundleSystem.AssetBundleUnloadMode.Early, false);
				if (normalTex == null)
				{
					continue;
				}
				Material mat = RenderEffectSystem.materialPool.InstantiateObject("models/tex/materials/bumped_specular", ".mat");
				// A missing material ends the whole call, so renderers after this one keep their
				// current material. DoRim and DoAlpha stop the same way.
				if (mat == null)
				{
					return;
				}
				mat.SetTexture("_BumpMap", normalTex);
				ChangeMaterial(renderer, mat);
			}
		}

		//rim
		public static void DoRim(RenderComponent rc)
		{
			foreach (RenderComponent.RenderState rs in rc.m_renders)
			{
				Renderer r = rs.m_render;
				Material mat = RenderEffectSystem.materialPool.InstantiateObject("models/tex/materials/rim", ".mat");
				if (mat == null)
				{
					return;
				}
				ChangeMaterial(r, mat);
			}
		}

		//com_alpha:带alpha输出的effect_bump-mobile shader
		public static void DoAlpha(RenderComponent rc, RenderComponent[] sub_rcs = null)
		{
			foreach (RenderComponent.RenderState rs in rc.m_renders)
			{
				Renderer r = rs.m_render;
				Material mat = materialPool.InstantiateObject("models/tex/materials/com_alpha", ".mat");
				if (mat == null)
				{
					return;
				}
				ChangeMaterial(r, mat);
			}
			// Each extra component gets the same material swap as rc.
			if (sub_rcs != null)
			{
				for (int n = 0; n < sub_rcs.Length; n++)
				{
					foreach (RenderComponent.RenderState rs in sub_rcs[n].m_renders)
					{
						Renderer r = rs.m_render;
						Material mat = materialPool.InstantiateObject("models/tex/materials/com_alpha", ".mat");
						if (mat == null)
						{
							return;
						}
						ChangeMaterial(r, mat);
					}
				}
			}
		}

		//fading
		public static void DoAlphaFade(RenderComponent rc, float alpha)
		{
			foreach (RenderComponent.RenderState rs in rc.m_renders)
			{
				Renderer r = rs.m_render;
				// Writes the alpha into the shared material, so alpha 0.5 on one model also
				// changes any other renderer using that material.
				Color color = r.sharedMaterial.color;
				color.a = alpha;
				r.sharedMaterial.color = color;
			}
		}
	}
}

/*
 * Holds a list of renderers, each paired with an original material.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FenreVio
{
	public class RenderComponent 
	{
		public struct RenderState
		{
			public Renderer m_render;
			public Material m_oriMaterial;
		}
		public List<RenderState> m_renders = new List<RenderState>();

	}

}

// Stand-in for UnityEngine.Texture, Texture2D and Font: sizes and names kept, no pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		protected Texture() { }

		public virtual int width { get; set; }

		public virtual int height { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		internal Texture2D() { }

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Places the textures on shelves, in order, in an atlas no larger than maxSize (scaled down to
		/// fit), resizes this texture to the atlas and returns each texture's rect in 0..1 atlas units.</summary>
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
		{
			int area = 0, widest = 1;
			foreach (Texture2D t in textures)
			{
				area += (t.width + padding) * (t.height + padding);
				widest = Math.Max(widest, t.width + padding);
			}
			int w = Pow2(Math.Max(widest, (int)Math.Ceiling(Math.Sqrt(area))));
			var places = new List<(int x, int y, int w, int h)>();
			int x = 0, y = 0, rowHeight = 0;
			foreach (Texture2D t in textures)
			{
				if (x > 0 && x + t.width > w)
				{
					x = 0;
					y += rowHeight;
					rowHeight = 0;
				}
				places.Add((x, y, t.width, t.height));
				x += t.width + padding;
				rowHeight = Math.Max(rowHeight, t.height + padding);
			}
			int h = Pow2(Math.Max(1, y + rowHeight));
			float scale = Math.Min(1f, (float)maximumAtlasSize / Math.Max(w, h));
			width = Math.Max(1, (int)(w * scale));
			height = Math.Max(1, (int)(h * scale));
			var rects = new Rect[places.Count];
			for (int i = 0; i < rects.Length; i++)
				rects[i] = new Rect((float)places[i].x / w, (float)places[i].y / h, (float)places[i].w / w, (float)places[i].h / h);
			return rects;
		}

		static int Pow2(int n)
		{
			int p = 1;
			while (p < n)
				p <<= 1;
			return p;
		}
	}

	public class Font : Object
	{
		internal Font() { }
	}
}

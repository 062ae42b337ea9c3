// Stand-in for small UnityEngine types: GUI (immediate-mode UI, not drawn), Handheld (no movie player),
// RectTransform, UnityAction, and the UnityEngine.UI namespace that src imports.
using System;

namespace UnityEngine
{
	public class GUI
	{
		// nothing is drawn, so no button is ever clicked
		public static bool Button(Rect position, string text) => false;
	}

	public enum FullScreenMovieControlMode { CancelOnInput = 2 }
	public enum FullScreenMovieScalingMode { AspectFill = 2 }

	public class Handheld
	{
		// no movie player: the call returns at once, as after a cancelled movie
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Debug.Log("PlayFullScreenMovie: " + path);
			return false;
		}
	}

	public sealed class RectTransform : Transform
	{
		public delegate void ReapplyDrivenProperties(RectTransform driven);
		internal RectTransform() { }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.UI
{
	// src imports the namespace (C3DEquipSwaper, BuglyTest, wraps) without naming a type of it
	internal static class NamespaceAnchor { }
}

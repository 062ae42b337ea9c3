// Stand-in for UnityEngine.Input: the player has no input device; the host may hand in the input of the coming
// frames (PlayerHost.SetInput) as a device would feed it. With none handed in, no key, button or touch is down.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended = 3 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		I = 105, J, K, L, O = 111, P, S = 115, U = 117
	}

	public sealed class Input
	{
		static Touch[] s_touches = new Touch[0], s_nextTouches = new Touch[0];
		static Vector3 s_mouse, s_nextMouse;
		static bool s_button, s_nextButton, s_buttonDown, s_buttonUp;
		static KeyCode[] s_keys = new KeyCode[0], s_nextKeys = new KeyCode[0], s_keysDown = new KeyCode[0];

		// on a touch device the mouse follows the first touch
		public static Vector3 mousePosition => s_touches.Length > 0 ? (Vector3)s_touches[0].position : s_mouse;
		public static int touchCount => s_touches.Length;
		public static bool anyKey => s_keys.Length > 0 || s_button;

		public static Touch GetTouch(int index) => s_touches[index];
		public static bool GetKeyDown(KeyCode key) => Array.IndexOf(s_keysDown, key) >= 0;
		public static bool GetMouseButton(int button) => button == 0 && s_button;
		public static bool GetMouseButtonDown(int button) => button == 0 && s_buttonDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && s_buttonUp;
		public static float GetAxis(string axisName) => 0f;

		internal static void Hand(Touch[] touches, Vector3 mousePosition, bool mouseButton, KeyCode[] keys)
		{
			s_nextTouches = touches;
			s_nextMouse = mousePosition;
			s_nextButton = mouseButton;
			s_nextKeys = keys;
		}

		// a frame begins: what the host handed in is the device's state, presses and releases are its changes since the last frame
		internal static void BeginFrame()
		{
			s_buttonDown = s_nextButton && !s_button;
			s_buttonUp = !s_nextButton && s_button;
			s_button = s_nextButton;
			s_keysDown = Array.FindAll(s_nextKeys, k => Array.IndexOf(s_keys, k) < 0);
			s_keys = s_nextKeys;
			s_touches = s_nextTouches;
			s_mouse = s_nextMouse;
		}

		internal static void Reset()
		{
			Hand(new Touch[0], Vector3.zero, false, new KeyCode[0]);
			s_button = false;
			s_keys = s_nextKeys;
			BeginFrame();
		}
	}
}

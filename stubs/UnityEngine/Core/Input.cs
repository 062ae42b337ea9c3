// Stand-in for UnityEngine.Input: the player has no input device, so no key, button or touch is down
// and the pointer stays where it is.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Clear = 12,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5
	}

	public sealed class Input
	{
		static readonly Touch[] s_touches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => s_touches.Length;
		public static bool anyKey => false;

		public static Touch GetTouch(int index) => s_touches[index];
		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
		public static float GetAxis(string axisName) => 0f;
	}
}

// Stand-in for UnityEngine.Input: the player has no input device, so no key, button or touch is down
// and the pointer stays where it is.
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

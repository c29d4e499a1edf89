// Stand-in for the engine's input: the host feeds the touches and the keys of each frame
// (Host.TouchDown, TouchMove, TouchUp, PressKey); the mouse follows the first finger.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public enum KeyCode
	{
		Escape = 27,
		M = 109,
		R = 114,
		W = 119
	}

	public struct Touch
	{
		internal int id;
		internal Vector2 pos;
		internal TouchPhase touchPhase;
		// The object the finger was put down on, if any: a ray from this position carries it.
		internal GameObject target;

		public int fingerId { get { return id; } }
		public Vector2 position { get { return pos; } }
		public TouchPhase phase { get { return touchPhase; } }
	}

	public static class Input
	{
		internal static List<Touch> current = new List<Touch>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Touch[] touches { get { return current.ToArray(); } }
		public static int touchCount { get { return current.Count; } }
		public static Touch GetTouch(int index) { return current[index]; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		// As on a touch screen, the first finger stands for the left mouse button; there is no other.
		public static Vector3 mousePosition { get { return current.Count > 0 ? (Vector3)current[0].pos : Vector3.zero; } }
		public static bool GetMouseButton(int button) { return button == 0 && current.Count > 0; }
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && current[0].touchPhase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return GetMouseButton(button) && current[0].touchPhase == TouchPhase.Ended; }

		// The object under a touch put down at this screen position this frame, if any.
		internal static GameObject TargetAt(Vector3 position)
		{
			foreach (Touch t in current)
				if (t.target != null && t.pos.x == position.x && t.pos.y == position.y) return t.target;
			return null;
		}
	}
}

// Stand-in for the engine's input: the host feeds the touches, the mouse and the keys of each
// frame (Host.TouchDown, TouchMove, TouchUp, PressKey, SetMouse).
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
		internal static bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		internal static Vector3 mousePos;

		public static Touch[] touches { get { return current.ToArray(); } }
		public static int touchCount { get { return current.Count; } }
		public static Touch GetTouch(int index) { return current[index]; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static Vector3 mousePosition { get { return mousePos; } }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

		// The object under a touch put down at this screen position this frame, if any.
		internal static GameObject TargetAt(Vector3 position)
		{
			foreach (Touch t in current)
				if (t.target != null && t.pos.x == position.x && t.pos.y == position.y) return t.target;
			return null;
		}
	}
}

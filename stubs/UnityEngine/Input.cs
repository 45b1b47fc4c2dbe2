// Stand-in for Unity's Input, set by the host: keys, Fire1 as the left mouse button, the mouse
// position, touches and a still accelerometer.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only Fire1 answers button queries and gives false for other names, where Unity throws for
	/// unset buttons. Acceleration stays zero, unlike a device's sensor.
	/// </summary>
	public enum KeyCode { Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, LeftAlt }
	public enum TouchPhase { Began, Stationary, Ended }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static bool fire, fireDown, fireUp;
		internal static List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition;

		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" && fire; }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && fireDown; }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && fireUp; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void EndFrame()
		{
			down.Clear();
			fireDown = fireUp = false;
		}
	}
}

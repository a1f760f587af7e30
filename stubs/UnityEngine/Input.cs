/*
 * Stand-in for the engine's Input, fed by the host: a key press goes down on the next frame and up
 * on the one after ("Jump" is Space), the mouse button 0 likewise at the host's mouse position,
 * axes hold the value the host sets, and there are no touches.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Space,
		Escape,
		Delete,
		D,
		P,
		KeypadPlus,
		KeypadMinus
	}

	public enum TouchPhase
	{
		Began,
		Ended
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool pendingMouse;
		static List<KeyCode> keysDown = new List<KeyCode>();
		static List<KeyCode> keysUp = new List<KeyCode>();
		static bool mouseDown;
		static bool mouseUp;

		public static Vector3 mousePosition { get; internal set; }

		public static int touchCount
		{
			get { return 0; }
		}

		internal static void BeginFrame()
		{
			keysUp = keysDown;
			keysDown = new List<KeyCode>(pendingKeys);
			pendingKeys.Clear();
			mouseUp = mouseDown;
			mouseDown = pendingMouse;
			pendingMouse = false;
		}

		internal static void Reset()
		{
			pendingKeys.Clear();
			axes.Clear();
			keysDown.Clear();
			keysUp.Clear();
			pendingMouse = mouseDown = mouseUp = false;
			mousePosition = Vector3.zero;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return buttonName == "Jump" && keysDown.Contains(KeyCode.Space);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return buttonName == "Jump" && keysUp.Contains(KeyCode.Space);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static Touch GetTouch(int index)
		{
			throw new System.ArgumentException("Index out of bounds: there are no touches.");
		}
	}
}

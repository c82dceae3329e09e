// Stand-in for the game engine (UnityEngine): input as the host feeds it. PressKey and AddTouch
// queue input for the next frame only; between frames nothing is pressed.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly List<Touch> queuedTouches = new List<Touch>();
		static readonly List<Touch> touches = new List<Touch>();
		static Vector2 lastTouchPosition = new Vector2(540f, 960f);

		// Stand-in extra: GetKeyDown(key) is true during the next frame only.
		public static void PressKey(KeyCode key)
		{
			queuedKeys.Add(key);
		}

		// Stand-in extra: the touch is Input.GetTouch(i) / touchCount during the next frame only.
		public static void AddTouch(Vector2 position, TouchPhase phase)
		{
			Touch touch = new Touch();
			touch.position = position;
			touch.phase = phase;
			lastTouchPosition = position;
			queuedTouches.Add(touch);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		// Fire1 is the left mouse button (or left control), as the engine maps it.
		public static bool GetButtonDown(string buttonName)
		{
			return buttonName == "Fire1" && (keysDown.Contains(KeyCode.Mouse0) || keysDown.Contains(KeyCode.LeftControl));
		}

		public static Vector3 mousePosition
		{
			get { return new Vector3(lastTouchPosition.x, lastTouchPosition.y, 0f); }
		}

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		internal static void BeginFrame()
		{
			keysDown.Clear();
			keysDown.UnionWith(queuedKeys);
			queuedKeys.Clear();
			touches.Clear();
			touches.AddRange(queuedTouches);
			queuedTouches.Clear();
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			touches.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			queuedKeys.Clear();
			queuedTouches.Clear();
			lastTouchPosition = new Vector2(540f, 960f);
		}
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}
}

// Stand-in for Unity's Input (UnityEngine): keys, mouse and touches set by the host; one-frame events last one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Escape = 27,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		JoystickButton0 = 330,
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static List<Touch> touchList = new List<Touch>();
		static bool mouseHeld, mouseDown, mouseUp;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		public static bool GetKey(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKey(string name) { return pressed.Contains(Key(name)); }
		public static bool GetKeyDown(string name) { return down.Contains(Key(name)); }
		/// <summary>
		/// Only the left button is tracked in this stub: any other button number gives false,
		/// unlike Unity, which also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		static KeyCode Key(string name)
		{
			// An unknown key name becomes None and so reads as not pressed, where Unity throws an
			// ArgumentException.
			return Enum.TryParse(name, true, out KeyCode key) ? key : KeyCode.None;
		}

		// Host: press or release a key.
		public static void SetKey(KeyCode key, bool held)
		{
			if (held ? pressed.Add(key) : pressed.Remove(key)) (held ? down : up).Add(key);
		}

		// Host: a touch listed for the next frame only.
		public static void AddTouch(Vector2 position, TouchPhase phase)
		{
			touchList.Add(new Touch { position = position, phase = phase });
		}

		// Host: the mouse's position and its left button.
		public static void SetMouse(Vector3 position, bool button0Held)
		{
			mousePosition = position;
			if (button0Held == mouseHeld) return;
			mouseHeld = button0Held;
			if (button0Held) mouseDown = true;
			else mouseUp = true;
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			touchList.Clear();
			mouseDown = mouseUp = false;
		}

		internal static void Clear()
		{
			EndFrame();
			pressed.Clear();
			mouseHeld = false;
			mousePosition = Vector3.zero;
		}
	}
}

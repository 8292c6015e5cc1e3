// Stand-in for Unity's Input, filled by the host: the fingers touching the screen (the first
// one is the mouse), the keys held and the gyroscope. "Down" and "up" hold for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly List<Vector2> pending = new List<Vector2>();
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool wasDown, buttonDown, buttonUp;

		/// <summary>
		/// The fingers on the screen this frame, in pixels from the bottom left.
		/// </summary>
		internal static readonly List<Vector2> fingers = new List<Vector2>();

		public static Vector3 mousePosition { get; private set; }
		public static Gyroscope gyro { get; private set; } = new Gyroscope();

		/// <summary>
		/// For the host: the fingers that touch the screen from the next frame on (none lifts
		/// them all).
		/// </summary>
		public static void SetTouches(params Vector2[] positions)
		{
			pending.Clear();
			pending.AddRange(positions);
		}

		/// <summary>
		/// For the host: the keys held from the next frame on.
		/// </summary>
		public static void SetKeys(params KeyCode[] held)
		{
			pendingKeys.Clear();
			pendingKeys.UnionWith(held);
		}

		internal static void BeginFrame()
		{
			fingers.Clear();
			fingers.AddRange(pending);
			bool down = fingers.Count > 0;
			buttonDown = down && !wasDown;
			buttonUp = !down && wasDown;
			wasDown = down;
			if (down) mousePosition = fingers[0];
			keysDown.Clear();
			foreach (KeyCode k in pendingKeys)
				if (!keys.Contains(k)) keysDown.Add(k);
			keys.Clear();
			keys.UnionWith(pendingKeys);
		}

		internal static void EndFrame()
		{
			buttonDown = buttonUp = false;
			keysDown.Clear();
		}

		internal static void Reset()
		{
			pending.Clear();
			pendingKeys.Clear();
			keys.Clear();
			fingers.Clear();
			wasDown = false;
			EndFrame();
			mousePosition = Vector3.zero;
			gyro = new Gyroscope();
		}

		public static bool GetMouseButton(int button) { return button == 0 && wasDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}
}

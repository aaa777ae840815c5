// Stand-in for the Unity engine's Input and Screen: the mouse button and position that the host sets, and a fixed portrait screen.
namespace UnityEngine {
	public static class Input {
		internal static bool held;
		internal static int downFrame = -1;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && downFrame == Time.frameCount; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
	}

	public static class Screen {
		public static int height => 1920;
	}
}

// Stand-in for the Unity engine's Time: a fixed step of 1/60 s a frame, kept by the loop.
namespace UnityEngine {
	public static class Time {
		public static float deltaTime => (float)Loop.step60;
		public static float fixedDeltaTime => (float)Loop.step60;
		public static float time => (float)Loop.now;
		public static float fixedTime => (float)Loop.now;
		public static float timeSinceLevelLoad => (float)(Loop.now - Loop.levelStart);
		public static int frameCount => Loop.frames;
	}
}

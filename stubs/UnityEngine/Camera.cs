// Stand-in for the Unity engine's Camera and Canvas: they hold their settings, nothing is drawn.
namespace UnityEngine {
	public class Camera : Behaviour {
		public static Camera[] allCameras => FindObjectsOfType<Camera>();
	}

	public class Canvas : Behaviour {
		public Camera worldCamera;
		public int sortingOrder;
	}
}

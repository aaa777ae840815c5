using UnityEngine;

public static class CameraUtils {
	/// <summary>
	/// Null when no live camera has that name.
	/// </summary>
	public static Camera findCameraByName(string name) {
		foreach (Camera camera in Camera.allCameras) {
			if (camera.name == name) return camera;
		}
		return null;
	}
}

using UnityEngine;

/// <summary>
/// Marks a platform that can be resized; the hero only remembers it as the platform it stands on.
/// </summary>
public class PlatformResizer : MonoBehaviour {
}

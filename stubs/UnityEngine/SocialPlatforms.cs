// Stand-in for the Unity engine's UnityEngine.SocialPlatforms.Impl: imported by OverlayLevelInfo, nothing of it is called.
namespace UnityEngine.SocialPlatforms.Impl {
	// A namespace needs a type to exist for an import; this one is only that.
	class Placeholder { }
}

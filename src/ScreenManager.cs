/*
 * Scene changes all go through gotoScene, which stores the target name and then either loads at
 * once or covers the screen with the transition layer and loads through Invoke after
 * transitionTime seconds. After a load the engine calls OnLevelWasLoaded, which reveals the layer
 * and tells listeners what kind of scene is now showing.
 */
using UnityEngine;

/// <summary>
/// Loads the scenes by name; with a transition the screen is covered before the load and
/// revealed after it.
/// </summary>
public class ScreenManager : Manager<ScreenManager> {
	public delegate void ScreenEvent (string state);

	public event ScreenEvent onScreenChange;

	public TransitionLayer transitionLayer;
	public float transitionTime = 0.4f;

	private string _sceneToLoad;

	public void gotoSelector (bool transition = false) {
		gotoScene("levelselector", transition);
	}

	public void goToLevel (int id, bool transition = false) {
		gotoScene(Levels.script.getSceneNameByLevelId(id), transition);
	}

	public void reloadScene (bool transition = false) {
		gotoScene(Application.loadedLevelName, transition);
	}

	public void gotoScene (string sceneName, bool transition = false) {
		_sceneToLoad = sceneName;
		if (transition && transitionLayer != null) {
			transitionLayer.cover(transitionTime);
			Invoke("load", transitionTime);
		} else {
			load();
		}
	}

	private void load () {
		Application.LoadLevel(_sceneToLoad);
	}

	public bool isLoadedSceneLevel () {
		return Levels.script.getIdForLevel(Application.loadedLevelName) != -1;
	}

	public void OnLevelWasLoaded () {
		if (transitionLayer != null) {
			transitionLayer.reveal(transitionTime);
		}

		if (onScreenChange != null) {
			// Any scene without a level id is reported as "levelselector", not only the selector
			// itself.
			onScreenChange(isLoadedSceneLevel() ? "level" : "levelselector");
		}
	}
}

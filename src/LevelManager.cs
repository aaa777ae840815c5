using UnityEngine;

/// <summary>
/// The level flow: the power-up offer at the start, the death dialog after the death animation,
/// and on exit the score dialog and the level's completion.
/// </summary>
public class LevelManager : MonoBehaviour {
	// As long as PlayerAnimation's death animation lasts.
	public float deathAnimationTime = 2f;

	private Danger.TYPES _deathType;

	public void Start () {
		Character.script.onDeath += onDeath;
		Character.script.onExit += onExit;

		if (OverlayPowerUp.ShouldShow()) {
			OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayPowerUp>());
		}
	}

	private void onDeath (Danger.TYPES type, Collider2D hit) {
		_deathType = type;
		Invoke("openDeadOverlay", deathAnimationTime);
	}

	private void openDeadOverlay () {
		var overlay = OverlayManager.script.GetOverlay<OverlayDead>();
		overlay.SetDieText(_deathType);
		OverlayManager.script.AddOverlay(overlay);
	}

	/// <summary>
	/// The score dialog opens first, as it shows the quests completed now and not yet saved.
	/// </summary>
	private void onExit () {
		OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayScore>());
		IlliObjectives.script.MarkCompletedObjectivesAsCompleted();
		ProgressManager.script.levelProgress.completeLevel(Levels.script.getIdForLevel(Application.loadedLevelName));
	}
}

/*
 * Base behaviour for the player character: derived classes call the protected dispatch methods,
 * and each one updates shared state, usually forwards the moment to the PlayerAnimation first,
 * then raises the matching public event for other listeners. Grounded state, the current platform
 * and its PlatformResizer are kept here for derived classes to read. Per-level attempt counts and
 * lifetime counters for jumps and deaths live in PlayerPrefs and unlock achievements once they
 * pass thresholds.
 */
using UnityEngine;

public class CharacterBehaviour : MonoBehaviour {
	[SerializeField]
	public PlayerAnimation _animation;

	public CharacterStates states = new CharacterStates();

	[HideInInspector]
	public float _angleJustBeforeJump;

	[HideInInspector]
	public AvarageSpeed speedInfo = null;

	protected bool hasJumpForcePeaked = false;
	protected Transform cachedTransform = null;
	protected Rigidbody2D cachedRigidbody = null;
	protected CircleCollider2D cachedCollider = null;

	private GameObject _currentPlatform = null;
	private PlatformResizer _currentPlatformResizer = null;

	protected bool hasStartedWalking = false;

	#region EVENTS
	public event CharacterDeathEvent onDeath;
	public event CharacterEvent onBeforeExit;
	public event CharacterEvent onExit;
	public event CharacterEvent jumpForceHasPeaked;
	public event CharacterEventFlipper onFlipperEnter;
	public event CharacterEventSpeedPatch onSpeedPatchEnter;
	public event CharacterEventSpeedPatch onSpeedPatchExit;

	public event CharacterEventMovingPlatform onMovingPlatformEnter;
	public event CharacterEventMovingPlatform onMovingPlatformExit;
	public event CharacterEventPickup onPickup;
	public event CharacterEventEat onEat;
	public event CharacterEvent onCharacterStartsWalking;
	public event CharacterEventGround onGroundEnter;
	public event CharacterEvent onGroundLeave;

	public delegate void CharacterDeathEvent(Danger.TYPES type, Collider2D hit);
	public delegate void CharacterEvent();
	public delegate void CharacterEventEat(Food food);
	public delegate void CharacterEventFlipper(GameObject flipper);
	public delegate void CharacterEventGround(GameObject platform, AvarageSpeed speedInfo);
	public delegate void CharacterEventMovingPlatform(GameObject platform,Vector2 hitDirection);
	public delegate void CharacterEventPickup(Pickup item);
	public delegate void CharacterEventSpeedPatch(GameObject speedPatch);
	#endregion

	private bool _isGrounded = true;
	public bool isGrounded() {
		return _isGrounded;
	}

	public bool isInTheAir() {
		return !isGrounded();
	}

	public virtual void Awake() {
		speedInfo = GetComponent<AvarageSpeed>();
		cachedTransform = transform;
		cachedRigidbody = GetComponent<Rigidbody2D>();
		cachedCollider = GetComponent<CircleCollider2D>();

		// A level counts as repeatedly attempted at 5 or more recorded tries; the count is read
		// from PlayerPrefs and outlives the scene.
		if(CharacterBehaviour.GetTries() >= 5) {
			ManagerNative<AchievementsManager, AchievementsManagerAbstract>.native.SetAchievementProgress("you_can_do_it", 100);
		}
	}

	/// <summary>
	/// Tries are keyed by the loaded level name, so each level keeps its own count; a level never
	/// attempted reads as 0.
	/// </summary>
	public static int GetTries() {
		return PlayerPrefs.GetInt("tries_"+Application.loadedLevelName);
	}

	private static void IncrementTries() {
		PlayerPrefs.SetInt("tries_"+Application.loadedLevelName, CharacterBehaviour.GetTries() + 1);
	}

	private static void ResetTries() {
		PlayerPrefs.SetInt("tries_"+Application.loadedLevelName, 0);
	}

	public void setAngleJustBeforeJumpRounded() {
		_angleJustBeforeJump = getAngleRounded();
	}

	public float getAngleRounded() {
		// Snaps the z rotation to a multiple of 90. eulerAngles.z lies in [0, 360), so 350 gives
		// 3.89, rounded to 4, and returns 360 rather than 0.
		return Mathf.RoundToInt(cachedTransform.rotation.eulerAngles.z/90) * 90;
	}

	public int getAngleRoundedId() {
		int id = Mathf.RoundToInt(cachedTransform.eulerAngles.z/90);
		// Folds the 360 case back to 0 so the id always falls in 0 to 3, for example z = 350 gives
		// id 0.
		if(id == 4) {
			id = 0;
		}

		return id;
	}

	public virtual float getAngleJustBeforeJumpRounded() {
		return _angleJustBeforeJump;
	}

	/// <summary>
	/// The platform must not be null, since GetComponent is called on it. Its PlatformResizer is
	/// cached here and is null if the platform has none.
	/// </summary>
	protected void dispatchOnGroundEnter(GameObject platform) {
		_isGrounded = true;
		_animation.onGroundEnter(platform, speedInfo);

		_currentPlatform = platform;
		_currentPlatformResizer = _currentPlatform.GetComponent<PlatformResizer>();
		if(onGroundEnter != null){
			onGroundEnter(platform, speedInfo);
		}
	}

	protected GameObject getCurrentPlatform() {
		return _currentPlatform;
	}

	protected PlatformResizer getPlatformResizer() {
		return _currentPlatformResizer;
	}

	protected void dispatchOnGroundLeave() {
		_isGrounded = false;
		_animation.onGroundLeave();

		//achievements
		int total = PlayerPrefs.GetInt("achievements_ground_leave", 0);
		total++;
		PlayerPrefs.SetInt("achievements_ground_leave", total);
		if(total >= 50) {
			ManagerNative<AchievementsManager, AchievementsManagerAbstract>.native.SetAchievementProgress("jump", 100);
		}

		if(total >= 500) {
			ManagerNative<AchievementsManager, AchievementsManagerAbstract>.native.SetAchievementProgress("jump_around", 100);
		}

		if(onGroundLeave != null) {
			onGroundLeave();
		}
	}

	protected void dispatchOnDeath(Danger.TYPES type, Collider2D hit) {
		// Each death adds one try for the current level; only a successful exit resets the count.
		IncrementTries();
		
		_animation.onDeath(type, hit);

		SoundEffects.script.play("die-1");

		// Spike and out-of-bounds deaths each keep their own lifetime counter in PlayerPrefs with
		// separate achievement thresholds.
		if(type.Equals(Danger.TYPES.SPIKES)) {
			int total = PlayerPrefs.GetInt("achievements_death_by_spikes", 0);
			total++;
			PlayerPrefs.SetInt("achievements_death_by_spikes", total);
			if(total >= 50) {
				ManagerNative<AchievementsManager, AchievementsManagerAbstract>.native.SetAchievementProgress("ouch", 100);
			}

			if(total >= 500) {
				ManagerNative<AchievementsManager, AchievementsManagerAbstract>.native.SetAchievementProgress("full_of_holes", 100);
			}
		}else if(type.Equals(Danger.TYPES.BOUNDS)) {
			int total = PlayerPrefs.GetInt("achievements_death_by_bounds", 0);
			total++;
			PlayerPrefs.SetInt("achievements_death_by_bounds", total);
			if(total >= 50) {
				ManagerNative<AchievementsManager, AchievementsManagerAbstract>.native.SetAchievementProgress("free_falling", 100);
			}
		}

		if(onDeath != null)
			onDeath(type, hit);
	}

	protected void dispatchOnBeforeExit() {
		_animation.onBeforeExit();

		if(onBeforeExit != null)
			onBeforeExit();
	}

	protected void dispatchOnExit() {

		ManagerNative<AchievementsManager, AchievementsManagerAbstract>.native.SetAchievementProgress("it_begins", 100);

		// The exit itself counts as a try, so a first-time clear reports difficulty 1 before the
		// count is cleared for the next run.
		IncrementTries();
		AnalyticsManager.script.trackEvent("diffculty:"+AnalyticsManager.makeEventNameSafe(Application.loadedLevelName), CharacterBehaviour.GetTries());
		AnalyticsManager.script.trackEvent("objectives:count:"+AnalyticsManager.makeEventNameSafe(Application.loadedLevelName), ProgressManager.script.objectiveProgress.GetNumberOfCompletedObjectives());
		ResetTries();
		_animation.onExit();

		if(onExit != null)
			onExit();
	}

	protected void dispatchJumpForceHasPeaked() {
		// hasJumpForcePeaked stays set after the first call, so the peak is reported once until
		// the flag is cleared again.
		if(hasJumpForcePeaked)
			return;

		hasJumpForcePeaked = true;
		_animation.onJumpForceHasPeaked();

		if(jumpForceHasPeaked != null)
			jumpForceHasPeaked();
	}

	protected void dispatchOnPickup(Pickup item) {
		_animation.onPickup(item);

		if(onPickup != null)
			onPickup(item);
	}

	protected void dispatchOnFlipperEnter(GameObject flipper) {
		_animation.onFlipper(flipper);

		if(onFlipperEnter != null) {
			onFlipperEnter(flipper);
		}
	}

	protected void dispatchOnSpeedPatchEnter(GameObject speedPatch) {
		if(onSpeedPatchEnter != null) {
			onSpeedPatchEnter(speedPatch);
		}
	}

	protected void dispatchOnSpeedPatchExit(GameObject speedPatch) {
		// Leaving any speed patch restores the base run speed on Character.script before listeners
		// hear of it.
		Character.script.restoreBaseRunSpeed();

		if(onSpeedPatchExit != null) {
			onSpeedPatchExit(speedPatch);
		}
	}

	protected void dispatchOnCharacterStartsWalking() {
		// Walking start is reported once; hasStartedWalking is never cleared in this class.
		if(hasStartedWalking)
			return;

		_animation.onCharacterStartsWalking();
		hasStartedWalking = true;

		if(onCharacterStartsWalking != null) {
			onCharacterStartsWalking();
		}
	}

	protected void dispatchOnEat(Food food, float eatForce) {
		// Only the animation receives eatForce; listeners of onEat get the food alone.
		_animation.onEat(food, eatForce);
		if(onEat != null) {
			onEat(food);
		}
	}
}

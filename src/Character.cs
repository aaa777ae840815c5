using UnityEngine;

/// <summary>
/// The hero: walks out of the entrance, waits for the first tap, then runs along the surface it
/// stands on and jumps on each tap. Its contacts (tags "rubble", "flipper", "speedpatch", "exit",
/// the Danger, Pickup and Food components, anything else solid to land on) drive the dispatches of
/// CharacterBehaviour.
/// </summary>
public class Character : CharacterBehaviour {
	public static Character script;

	[HideInInspector]
	public int pickups = 0;
	[HideInInspector]
	public int jumps = 0;

	public float runSpeed = 3f;
	public float jumpSpeed = 6f;
	public float gravity = 15f;
	public float speedPatchMultiplier = 2f;
	public float eatForce = 2f;
	public float exitTime = 0.5f;

	private float _baseRunSpeed;
	private int _direction = 1;
	private Entrance _entrance;

	public override void Awake() {
		base.Awake();
		script = this;
		_baseRunSpeed = runSpeed;
		states.setState(CharacterStates.ENTRANCE);

		_entrance = GameObject.FindWithTag("entrance").GetComponent<Entrance>();
		_entrance.onMaskableOutOfEntrance += onOutOfEntrance;
	}

	public virtual void OnDestroy() {
		if(_entrance != null) {
			_entrance.onMaskableOutOfEntrance -= onOutOfEntrance;
		}

		if(script == this) {
			script = null;
		}
	}

	public virtual void Update() {
		if(!Input.GetMouseButtonDown(0)) {
			return;
		}

		if(states.isState(CharacterStates.AWAITING_START_TAP)) {
			states.setState(CharacterStates.PLAYING);
			dispatchOnCharacterStartsWalking();
		} else if(states.isPlaying() && isGrounded()) {
			jump();
		}
	}

	public void FixedUpdate() {
		// It walks out of the entrance by itself and stands still until the first tap.
		if(!states.isState(CharacterStates.ENTRANCE) && !states.isPlaying() && !states.isState(CharacterStates.EXITING)) {
			cachedRigidbody.velocity = Vector2.zero;
			return;
		}

		if(isGrounded()) {
			cachedRigidbody.velocity = MathUtils.getForceFromAngle(getAngleRounded() + (_direction < 0 ? 180f : 0f), runSpeed);
			return;
		}

		// In the air it is pulled back toward the surface it jumped from; the jump force peaks
		// when it stops rising away from it.
		Vector2 up = MathUtils.getForceFromAngle(_angleJustBeforeJump + 90f, 1f);
		Vector2 velocity = cachedRigidbody.velocity - up * (gravity * Time.fixedDeltaTime);
		cachedRigidbody.velocity = velocity;
		if(velocity.x * up.x + velocity.y * up.y <= 0f) {
			dispatchJumpForceHasPeaked();
		}
	}

	public void restoreBaseRunSpeed() {
		runSpeed = _baseRunSpeed;
	}

	protected virtual void setDirectionLeft() {
		_direction = -1;
		_animation.spine.flipped = true;
	}

	protected virtual void setDirectionRight() {
		_direction = 1;
		_animation.spine.flipped = false;
	}

	private void onOutOfEntrance() {
		_entrance.onMaskableOutOfEntrance -= onOutOfEntrance;
		if(states.isState(CharacterStates.ENTRANCE)) {
			states.setState(CharacterStates.AWAITING_START_TAP);
		}
	}

	private void jump() {
		setAngleJustBeforeJumpRounded();
		jumps++;
		hasJumpForcePeaked = false;
		cachedRigidbody.velocity += MathUtils.getForceFromAngle(_angleJustBeforeJump + 90f, jumpSpeed);
		dispatchOnGroundLeave();
	}

	public void OnTriggerEnter2D(Collider2D other) {
		touch(other, false);
	}

	public void OnCollisionEnter2D(Collision2D collision) {
		touch(collision.collider, true);
	}

	public void OnTriggerExit2D(Collider2D other) {
		leave(other.gameObject);
	}

	public void OnCollisionExit2D(Collision2D collision) {
		leave(collision.collider.gameObject);
	}

	private void touch(Collider2D other, bool solid) {
		if(states.isState(CharacterStates.DYING) || states.isState(CharacterStates.EXITING)) {
			return;
		}

		GameObject go = other.gameObject;
		Danger danger = go.GetComponent<Danger>();
		Pickup pickup = go.GetComponent<Pickup>();
		Food food = go.GetComponent<Food>();

		if(danger != null) {
			if(!PowerUpsManager.script.isPowerUpActive(PowerUpsManager.script.immortal)) {
				states.setState(CharacterStates.DYING);
				cachedRigidbody.velocity = Vector2.zero;
				dispatchOnDeath(danger.type, other);
			}
		} else if(pickup != null) {
			if(!pickup.wasCollected) {
				pickups++;
				pickup.collect();
				dispatchOnPickup(pickup);
			}
		} else if(food != null) {
			// PlayerAnimation.onEat calls food.eat.
			if(!food.wasEaten) {
				dispatchOnEat(food, eatForce);
			}
		} else if(go.tag == "rubble") {
			BreakapartEffect effect = go.GetComponent<BreakapartEffect>();
			if(effect != null) {
				effect.apply(Random.Range(5, 10), 0, 50, 100, 100);
			}

			Destroy(go);
		} else if(go.tag == "flipper") {
			if(_direction > 0) {
				setDirectionLeft();
			} else {
				setDirectionRight();
			}

			dispatchOnFlipperEnter(go);
		} else if(go.tag == "speedpatch") {
			runSpeed = _baseRunSpeed * speedPatchMultiplier;
			dispatchOnSpeedPatchEnter(go);
		} else if(go.tag == "exit") {
			states.setState(CharacterStates.EXITING);
			dispatchOnBeforeExit();
			// Lets it walk in and the horn lights fade before the level ends.
			Invoke("exitLevel", exitTime);
		} else if(solid && isInTheAir()) {
			dispatchOnGroundEnter(go);
		}
	}

	private void leave(GameObject go) {
		if(go.tag == "speedpatch" && !states.isState(CharacterStates.DYING)) {
			dispatchOnSpeedPatchExit(go);
		}
	}

	private void exitLevel() {
		dispatchOnExit();
	}
}

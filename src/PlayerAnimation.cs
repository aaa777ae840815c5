/*
 * Turns character events (ground contact, jumps, pickups, food, objectives, death) into Animator
 * triggers, spine, horn-light and decal tweens, and particles. It subscribes to objective and
 * pause events in Start and removes those subscriptions in OnDestroy. FixedUpdate pushes the spine
 * and tilts the head each physics step. LateUpdate fires blinks and smiles on random timers and
 * passes grounded and speed to the Animator.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class PlayerAnimation:MonoBehaviour {
    private Animator    _animation;
    [SerializeField] private CharacterBehaviour _character;
    
    private float _blinkTime;
    private float _smileTime;
    
    private Transform _cachedTransform;
    public  Spine   spine;
    [SerializeField] private float _straigtenTailAngle = 35f;
    public  BodyBase    bodyBase;
    public  BodyFur     bodyFur;
    
    public  CharacterDecal  decal;
    public  HornLights      lights;
    
    public  ParticleSystem  _objectiveParticles;
    
	public void Awake () {
		// The particle system is detached so it no longer rotates with the character; LateUpdate
		// moves it to the character's position every frame.
		_objectiveParticles.transform.parent = null;
		_objectiveParticles.transform.localScale = Vector3.one;
	}
	
	public void Start () {
		// Blink and smile timers each get their own random first time 2 to 12 seconds after level
		// load.
		_blinkTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range ( 2.0f, 12.0f );
		_smileTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range ( 2.0f, 12.0f );
        _animation = gameObject.GetComponent<Animator>();
        _cachedTransform = transform;
		
		spine.stretchRatio = spine.defaultRatio;
		
		IlliObjectives.script.onObjectiveCompleted += onObjectiveCompleted;
		Pause.script.onPause += OnPause;
		Pause.script.onResume += OnResume;
	}
	
	private void OnPause () {
		// Setting the Animator speed to 0 freezes its animation, and OnResume sets it back to 1.
		_animation.speed = 0;
	}
	
	private void OnResume () {
		_animation.speed = 1;
	}
	
	public void OnDestroy () {
		IlliObjectives.script.onObjectiveCompleted -= onObjectiveCompleted;
		Pause.script.onPause -= OnPause;
		Pause.script.onResume -= OnResume;
	}
	
	private void onObjectiveCompleted ( Objective objective ) {
		lights.flashColor ( 4 );
		
		spine.changeWobble ( 0.2f, 0.1f, Ease.InOutSine );
		// The first call sets the wobble to 0.2 over 0.1; this one sets it back to 0 over 0.5 and
		// takes an extra 1f argument.
		spine.changeWobble ( 0f,   0.5f, Ease.InOutSine, 1f );
		
		decal.colorize ( decal.color1, decal.color2, 2, decal.curveYoyo, 0.2f, 1f );
		
		SoundEffects.script.play ( "objective-complete-realtime-1", -1, true );
		
		_objectiveParticles.Emit ( 100 );
	}
	
	private void Emit100PariclesTest () {
		// Passing null works here because onObjectiveCompleted never reads its argument.
		onObjectiveCompleted ( null );
	}
	
	public void onCharacterStartsWalking () {
		
	}
	
	public void onGroundEnter ( GameObject go, AvarageSpeed speedInfo ) {
		spine.killTweenerLength();
		// Any running length tween is stopped first; the length then goes back to defaultRatio
		// over 0.6.
		spine.changeLength ( spine.defaultRatio, 0.6f, Ease.InOutSine, 0.2f );
		lights.changeToColor ( 0, 0.3f, true, Ease.OutQuad );
	}
	
	public void onDeath ( Danger.TYPES type, Collider2D other ) {
        switch ( type ) {
        case Danger.TYPES.SPIKES :
        case Danger.TYPES.LASER :
        case Danger.TYPES.BOUNDS :
            // Spikes, lasers and out-of-bounds deaths break the body apart; every other death type
            // goes straight to deathAnimationDone.
            deathBySpikes(other);
            break;
        default :
            deathAnimationDone();
            break;
        }
	}
	
	public void onJumpForceHasPeaked () {
		spine.changeLength ( spine.defaultRatio*0.9f, 2f, Ease.OutElastic );
	}
	
	public void onGroundLeave () {
		// Moving the blink time 3 seconds earlier makes the next blink come sooner after a jump.
		SubtractFromBlinkTime ( 3 );
		lights.changeToColor ( 3, 0.3f, true, Ease.OutQuad );
		spine.changeLength ( 0.8f, 1.8f, Ease.OutElastic );
	}
	
	public void onPickup ( Pickup pickup ) {
		// The pickup is removed at the position of the child named character-mouth-1, so that
		// child must exist.
		pickup.removeAtPosition ( transform.Find ( "character-mouth-1" ).position );
		
		spine.changeWobble ( 0.2f, 0.1f, Ease.InOutSine );
		spine.changeWobble ( 0f,   0.5f, Ease.InOutSine, 1f );
		
		lights.flashColor ( 2 );
		decal.colorize ( decal.color1, decal.color2, 2, decal.curveYoyo, 0.2f, 1f );
	}
	
	public void onEat ( Food food, float eatForce ) {
        _animation.SetTrigger ("eat");
		food.eat ( _cachedTransform.position, eatForce );
	}
	
	public void onBeforeExit () {
		lights.turnOffHorns ( 0.2f );
	}
	
	public void onExit () {
    }
	
	public void onFlipper ( GameObject flipper ) {
		_objectiveParticles.Emit ( 50 );
	}

    private void deathBySpikes(Collider2D other) {
        _animation.SetTrigger("death-by-spikes");
		lights.Die();
		spine.killTweenerWobble();
		addDeathParticles();
        // The body, the optional fur and the decal are hidden, so the break-apart effect stands in
        // for the body.
        bodyBase.gameObject.SetActive(false);
		if ( bodyFur != null ) bodyFur.gameObject.SetActive(false);
		decal.gameObject.SetActive(false);
        // These calls go through Invoke rather than being made directly, so they run after this
        // method returns; deathAnimationDone follows 2 seconds later.
        Invoke("applyBreakApartEffect", 0f);
		Invoke("addDeathDust", 0f);
		Invoke ("deathAnimationDone", 2.0f);
    }
	
	private void addDeathDust () {
		// A random death sentence is placed just below and to the left of the character, offset by
		// (-0.2, -0.4).
		TextEffect.script.write ( TextEffect.script.getRndSentenceDeath(), null ).transform.position = transform.position + new Vector3 ( -0.2f, -0.4f, 0f );
	}

    private void addDeathParticles() {
        // The particles are rotated to the angle the character had just before its jump.
        GetComponent<ParticleInstantiator>().apply(transform.position, Quaternion.Euler(new Vector3(0, 0, _character.getAngleJustBeforeJumpRounded())));
    }

    private void applyBreakApartEffect() {
        _character.gameObject.GetComponent<BreakapartEffect>().apply(UnityEngine.Random.Range(5, 10), 0, 50, 100, 100);
    }

    private void deathAnimationDone() {
    }

	public void FixedUpdate () {
		if ( Pause.script.IsPaused() ) return;
		
		// The tail is pushed only while the character is grounded and not waiting for the start
		// tap.
		if ( _character.isGrounded() && !_character.states.isState ( CharacterStates.AWAITING_START_TAP ) ) {
			// Angle is rotation z minus 90, plus 35 if the spine is flipped and minus 35 if not;
			// at z=0 that gives -55 flipped and -125 unflipped, with force 0.1.
			Vector2 force = MathUtils.getForceFromAngle ( _character.transform.rotation.eulerAngles.z-90 + (spine.isFlipped()?_straigtenTailAngle:-_straigtenTailAngle), 0.1f );
			spine.setVelocity ( force );
		}
		
		rotateHead();
	}
	
	public void LateUpdate () {
		if ( Time.timeSinceLevelLoad > _blinkTime ) {
			_blinkTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range ( 2.0f, 12.0f );
			EyesBlink();
		}
		
		if ( Time.timeSinceLevelLoad > _smileTime ) {
			_smileTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range ( 2.0f, 12.0f );
			Smile();
		}
		
		_objectiveParticles.transform.position = _character.transform.position;
		
		_animation.SetBool  ( "grounded", _character.isGrounded() );
		_animation.SetFloat ( "speed", _character.speedInfo.getMaxDeltaDirection() );
	}

    private void rotateHead() {
        if (_character.isInTheAir()) {
            float angleJustBeforeJump = _character.getAngleJustBeforeJumpRounded();
            float newAngle;

            const float maxRotationBackward = -25;
            const float maxRotationForward = 60;
			// Realtime velocity is scaled by 800 and passed to limitTo with bounds -25 and 60, so
			// its pull on the head is kept between those values.
			Vector2 velocity = _character.speedInfo.getVelocityRealtime()*800;
			
            // The pre-jump angle decides which velocity axis and sign tilt the head: +y at 0 or
            // 360, +x at 270, -y at 180, -x otherwise.
            if ( angleJustBeforeJump == 0 || angleJustBeforeJump == 360) {
                newAngle = _character.getAngleJustBeforeJumpRounded() + MathUtils.limitTo(velocity.y, maxRotationBackward, maxRotationForward);
            }
            else if ( angleJustBeforeJump == 270) {
                newAngle = _character.getAngleJustBeforeJumpRounded() + MathUtils.limitTo(velocity.x, maxRotationBackward, maxRotationForward);
            }
            else if ( angleJustBeforeJump == 180) {
                newAngle = _character.getAngleJustBeforeJumpRounded() + MathUtils.limitTo(-velocity.y, maxRotationBackward, maxRotationForward);
            }
            else {
                newAngle = _character.getAngleJustBeforeJumpRounded() + MathUtils.limitTo(-velocity.x, maxRotationBackward, maxRotationForward );
            }

            // The head eases toward the target by 0.166 each step, scaled by the performance
            // correction, instead of snapping to it.
            _cachedTransform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.LerpAngle(transform.rotation.eulerAngles.z, newAngle, 0.166f * PerformanceDetect.script.getForceCorrection())));
        }
        else {
            // On the ground the head's local rotation is reset so it lines up with its parent.
            _cachedTransform.localRotation = Quaternion.identity;
        }
    }
	
	private void SubtractFromBlinkTime ( float val ) {
		_blinkTime -= val;
	}

    private void EyesBlink() {
        _animation.SetTrigger("blink");
    }
	
	private void Smile () {
		_animation.SetTrigger("smile");
	}
}

/*
 * Adds no behaviour of its own: every lifecycle and direction override only forwards to the
 * Character base implementation.
 */
using UnityEngine;

public class CharacterBunny : Character {
	public CharacterBunny () : base () {

	}

	public override void Awake () {
		base.Awake();
	}

	public override void OnDestroy () {
		base.OnDestroy();
	}

	public override void Update () {
		base.Update();
	}

	protected override void setDirectionLeft () {
		base.setDirectionLeft();
	}

	protected override void setDirectionRight () {
		base.setDirectionRight();
	}
}

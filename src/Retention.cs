using UnityEngine;

/// <summary>
/// Gives one stamina each interval while stamina is not full, also for the time the game was
/// closed.
/// </summary>
public class Retention : Manager<Retention> {
	private const string SAVE_ID = "retention";

	public delegate void RetentionEvent ();

	public event RetentionEvent onRetentionLightnings;

	public int interval = 600;

	private float _secondsLeft;
	private bool _waiting;

	public void Start () {
		_secondsLeft = interval;
		if (StaminaManager.script.IsFull()) {
			return;
		}

		_waiting = true;
		long passed = PersitantTimers.getPassedSeconds(SAVE_ID);
		if (passed < interval) {
			_secondsLeft = interval - passed;
			return;
		}

		give((int)(passed / interval), passed % interval);
	}

	public void Update () {
		if (StaminaManager.script.IsFull()) {
			_waiting = false;
			return;
		}

		// The wait starts when stamina drops below full.
		if (!_waiting) {
			_waiting = true;
			_secondsLeft = interval;
			PersitantTimers.resetCounter(SAVE_ID);
		}

		_secondsLeft -= Time.deltaTime;
		if (_secondsLeft <= 0) {
			give(1);
		}
	}

	private void give (int amount, long remainder = 0) {
		_secondsLeft = interval - remainder;
		PersitantTimers.resetCounter(SAVE_ID, remainder);
		StaminaManager.script.giveStamina(Vector3.zero, amount, false);
		if (onRetentionLightnings != null) {
			onRetentionLightnings();
		}
	}

	public int GetSecondsLeft () {
		return Mathf.CeilToInt(_secondsLeft);
	}

	public int GetRetentionLightningsInterval () {
		return interval;
	}
}

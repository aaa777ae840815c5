/// <summary>
/// A power-up that lasts its duration once activated; PowerUpsManager counts it down.
/// </summary>
public class PowerUp {
	public delegate void PowerUpEvent ();

	public event PowerUpEvent onPowerUpActivated;
	public event PowerUpEvent onPowerUpStopped;

	public float duration;
	public float timeLeft;

	public PowerUp (float duration) {
		this.duration = duration;
	}

	/// <summary>
	/// Activating an active power-up only restarts its time, so listeners hear one activation per
	/// stop.
	/// </summary>
	public void activate () {
		var wasActive = timeLeft > 0;
		timeLeft = duration;
		if (!wasActive && onPowerUpActivated != null) {
			onPowerUpActivated();
		}
	}

	public void stop () {
		timeLeft = 0;
		if (onPowerUpStopped != null) {
			onPowerUpStopped();
		}
	}
}

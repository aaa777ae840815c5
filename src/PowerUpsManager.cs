using UnityEngine;

/// <summary>
/// The power-ups: distantPickup widens the pickups' reach, while immortal the hero does not die.
/// </summary>
public class PowerUpsManager : Manager<PowerUpsManager> {
	public PowerUp distantPickup = new PowerUp(10f);
	public PowerUp immortal = new PowerUp(30f);

	public void activatePowerUp (PowerUp powerUp) {
		powerUp.activate();
	}

	public bool isPowerUpActive (PowerUp powerUp) {
		return powerUp.timeLeft > 0;
	}

	public void Update () {
		countDown(distantPickup);
		countDown(immortal);
	}

	private void countDown (PowerUp powerUp) {
		if (powerUp.timeLeft <= 0) {
			return;
		}

		powerUp.timeLeft -= Time.deltaTime;
		if (powerUp.timeLeft <= 0) {
			powerUp.stop();
		}
	}
}

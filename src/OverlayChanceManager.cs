/*
 * On start, when stamina is under 20 percent, there's about a one-in-ten chance of showing the
 * lightning-for-ad overlay, at most once per ten hours.
 */
using UnityEngine;

public class OverlayChanceManager : MonoBehaviour
{
    public void Start()
    {	
		if (StaminaManager.script.IsUnderPercent (0.2f)) {
			qualifiesForStaminaRefillChance ();
		}
	}

	private void qualifiesForStaminaRefillChance () {
		if (Random.value > 0.1F) return;

		float tenHoursInSeconds = 10 * 60 * 60;

		if (PersitantTimers.getPassedSeconds ("OverlayChangeLightningsForAd") > tenHoursInSeconds) {
			// Resetting before adding the overlay restarts the 36000-second window.
			PersitantTimers.resetCounter ("OverlayChangeLightningsForAd");
			OverlayManager.script.AddOverlay (OverlayManager.script.GetOverlay<OverlayChangeLightningsForAd> ());
        }
    }
}

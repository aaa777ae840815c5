/*
 * Offers a rewarded ad for the immortal power-up once the player's tries exceed the interval, and
 * activates or closes the overlay depending on the ad's outcome.
 */
using UnityEngine;

using ElsaRex.Ads;

public class OverlayPowerUp : OverlayBox {

	[ Range(1, 10) ]
	static int _interval = 5;

	public override void Awake () {
		base.Awake ();
	}

	public static bool ShouldShow () {
		int tries = CharacterBehaviour.GetTries();
        
        Debug.Log ("tries : " + tries);
        Debug.Log ("_interval : " + _interval);

        // With the interval of 5, the ad is cached at 4 tries so it's ready when the overlay first
        // qualifies at 5.
        if (tries == _interval - 1) {
            Ads.native.rewarded.Cache ();
        }

		if (tries <= (_interval - 1))
			return false;
			
		return true;
	}

    public override void OnDestroy()
    {
		// Unhooks the handlers so a destroyed overlay isn't called by later ad events.
		Ads.native.rewarded.OnCompleted -= onAdComplete;
		Ads.native.rewarded.OnSkipped -= onAdSkipped;
		Ads.native.rewarded.OnFailed -= onAdFailed;

		base.OnDestroy ();
    }

    public void Use() {
		// Handlers are attached before Show so no outcome is missed; once, as Use can follow a skip.
		Ads.native.rewarded.OnCompleted -= onAdComplete;
		Ads.native.rewarded.OnSkipped -= onAdSkipped;
		Ads.native.rewarded.OnFailed -= onAdFailed;
		Ads.native.rewarded.OnCompleted += onAdComplete;
		Ads.native.rewarded.OnSkipped += onAdSkipped;
		Ads.native.rewarded.OnFailed += onAdFailed;

		Ads.native.rewarded.Show (true);
    }

	public void DontUse() {
		close ();
	}

	private void onAdComplete () {
        
		PowerUpsManager.script.activatePowerUp (PowerUpsManager.script.immortal);
		close ();
	}

    private void onAdFailed (AdData.Errors result) {
        DontUse();
    }

    /// <summary>
    /// A skip leaves the overlay open, so Use can be tried again.
    /// </summary>
    private void onAdSkipped () {
        Debug.Log ("Ad was skipped");
    }
}

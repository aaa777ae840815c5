using ElsaRex.Ads;
using UnityEngine;

/// <summary>
/// Shows an interstitial ad at most once an interval, once the ads were started (by the first
/// lock gate) and never to an owner of "eternal_energy".
/// </summary>
public class InterstitialTimer : Manager<InterstitialTimer> {
	private const string SAVE_ID = "interstitial_started";

	public delegate void AdEvent ();

	public event AdEvent OnAdDone;

	public float interval = 180f;

	private float _lastAdTime;

	public override void Awake () {
		base.Awake();
		_lastAdTime = -interval;
		if (PlayerPrefs.GetInt(SAVE_ID) == 1) {
			Ads.native.interstitial.Cache();
		}
	}

	public void StartShowingAds () {
		PlayerPrefs.SetInt(SAVE_ID, 1);
		PlayerPrefs.Save();
		Ads.native.interstitial.Cache();
	}

	public bool ShouldShowAd () {
		return PlayerPrefs.GetInt(SAVE_ID) == 1 && Time.time - _lastAdTime >= interval && !ShopManager.script.system.owns("eternal_energy");
	}

	/// <summary>
	/// OnAdDone follows the ad, or comes at once when no ad is due.
	/// </summary>
	public void ShowAdIfTimerIsDone () {
		if (!ShouldShowAd()) {
			fireOnAdDone();
			return;
		}

		Ads.native.interstitial.OnCompleted += onAdDone;
		Ads.native.interstitial.OnSkipped += onAdDone;
		Ads.native.interstitial.OnFailed += onAdFailed;
		Ads.native.interstitial.Show();
	}

	private void onAdFailed (AdData.Errors error) {
		onAdDone();
	}

	private void onAdDone () {
		Ads.native.interstitial.OnCompleted -= onAdDone;
		Ads.native.interstitial.OnSkipped -= onAdDone;
		Ads.native.interstitial.OnFailed -= onAdFailed;
		_lastAdTime = Time.time;
		Ads.native.interstitial.Cache();
		fireOnAdDone();
	}

	private void fireOnAdDone () {
		if (OnAdDone != null) {
			OnAdDone();
		}
	}
}

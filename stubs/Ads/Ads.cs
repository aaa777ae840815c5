// Stand-in for the ElsaRex ad service: no ads are shown; a cached ad "completes" on the next frame.
using System;
using UnityEngine;

namespace ElsaRex.Ads {
	public class AdData {
		public enum Errors { NotCached }
	}

	public class Ads {
		public static Ads native = new Ads();
		public AdUnit rewarded = new AdUnit(), interstitial = new AdUnit();

		static Ads() {
			Host.resetting += () => native = new Ads();
		}
	}

	public class AdUnit {
		public event Action OnCompleted, OnSkipped;
		public event Action<AdData.Errors> OnFailed;
		bool cached;

		public void Cache() {
			cached = true;
		}

		// The flag changes nothing in this stand-in.
		public void Show(bool flag = false) {
			if (!cached) { OnFailed?.Invoke(AdData.Errors.NotCached); return; }
			cached = false;
			Action done = null;
			done = () => { Host.frame -= done; OnCompleted?.Invoke(); };
			Host.frame += done;
		}
	}
}

// Energy, the shop, the HUD, settings, the rate and like prompts, the reminder and the dialogs themselves.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test drives the game by stepping Host frames or seconds and by run command strings, then
/// checks the singletons the game exposes; timings in the asserts are the waits the game's
/// animations and timers need.
/// </summary>
public class DialogTests : TestBase {
	/// <summary>
	/// Expression-bodied, so StaminaManager.script is read again on every use, which still reaches
	/// the current instance after restart().
	/// </summary>
	static StaminaManager stamina => StaminaManager.script;

	[Fact]
	public void staminaIsSpentRefilledAndRegainedOverTime() {
		start();
		Host.RunFrames(1);
		// From a full 5, spending 2 leaves 3; the next call asks for 9 more than is left and the
		// count stops at 0 instead of going negative.
		stamina.useStamina(Vector2.zero, 2);
		stamina.useStamina(Vector2.zero, 9);
		Assert.Equal(0, stamina.Stamina);
		Assert.False(stamina.HasStamina(1));
		// Without the flag the gift is capped at the full 5, so 0 + 9 gives 5; with it, as on the
		// next call, 5 + 2 goes over the cap to 7.
		stamina.giveStamina(Vector3.zero, 9, false);
		Assert.Equal(5, stamina.Stamina);
		stamina.giveStamina(Vector3.zero, 2, true);
		Assert.Equal(7, stamina.Stamina);
		// A refill leaves a count already above full where it is, so it stays 7.
		stamina.refillStamina(Vector2.zero);
		Assert.Equal(7, stamina.Stamina);

		// One comes back each interval while not full.
		stamina.useStamina(Vector2.zero, 4);
		// Shortens the regain interval to 2 s so each RunSeconds(2.1f) below covers exactly one
		// tick: 3 to 4, then to 5, then no change because 5 is full.
		Retention.script.interval = 2;
		Host.RunSeconds(2.1f);
		Assert.Equal(4, stamina.Stamina);
		Host.RunSeconds(2.1f);
		Assert.Equal(5, stamina.Stamina);
		Host.RunSeconds(2.1f);
		Assert.Equal(5, stamina.Stamina);
		// The HUD energy widget follows the count without any extra call.
		Assert.Equal("5", UIBasicStats.script.energy.GetComponent<UIStaminaDisplay>().text.text);

		// And for the time the game was closed.
		stamina.useStamina(Vector2.zero, 4);
		Host.RunFrames(1);
		// Stores the timer's start as 1250 s ago, standing for time spent with the game closed,
		// before restart() reads it back.
		PlayerPrefs.SetString("timer_retention", (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1250).ToString());
		restart();
		Host.RunFrames(1);
		// With the 600 s interval that the next assert implies, 1250 s is two whole intervals plus
		// 50 s, so 1 + 2 gives 3.
		Assert.Equal(3, stamina.Stamina);
		// The rest of that time counts towards the next one.
		Assert.InRange(Retention.script.GetSecondsLeft(), 549, 550);
		Assert.InRange(PersitantTimers.getPassedSeconds("retention"), 50, 51);
	}

	[Fact]
	public void theEnergyDialogSaysHowMuchIsLeftAndItsAdGivesSome() {
		start();
		// Spends down to the given amount, opens the energy dialog from the HUD, closes it again
		// and returns its text. Calls build on each other: 5, 4, 3, 0 spend 0, 1, 1 and 3. This
		// shows that 4 still counts as full and 3 as low.
		string text(int left) {
			stamina.useStamina(Vector2.zero, stamina.Stamina - left);
			run("click UIBasicStats.energy");
			// The method takes the last dialog that FindObjectsOfType returns.
			OverlayEnergy energy = UnityEngine.Object.FindObjectsOfType<OverlayEnergy>().Last();
			energy.close();
			return energy.illiText.text;
		}
		Assert.Equal("illi is full of energy!", text(5));
		Assert.Equal("illi is full of energy!", text(4));
		Assert.Equal("illi is low on energy", text(3));
		Assert.Equal("illi is out of energy", text(0));

		run("click UIBasicStats.energy");
		run("click OverlayEnergy._adButton");
		// The ad raises the empty count from 0 to 2.
		Assert.Equal(2, stamina.Stamina);
		run("click OverlayEnergy._infiniteButton");
		Assert.NotNull(open<OverlayInfiniteIAP>());
	}

	[Fact]
	public void aRareOfferRefillsEnergyForAnAd() {
		start();
		// Empties all 5 so that the refill can be checked against the full amount.
		stamina.useStamina(Vector2.zero, 5);
		OverlayChangeLightningsForAd offer = OverlayManager.script.GetOverlay<OverlayChangeLightningsForAd>();
		OverlayManager.script.AddOverlay(offer);
		run("click OverlayChangeLightningsForAd._adButton");
		// The second lets the ad reward land and the offer close itself.
		Host.RunSeconds(1);
		Assert.Equal(5, stamina.Stamina);
		Assert.False(offer.isOpen());
	}

	[Fact]
	public void theStoreAnswersUnpaidWhileTheLoadingDialogWaits() {
		start();
		Host.RunFrames(2);
		// After two frames the store has answered and the button shows the price.
		Assert.Equal("$2.99", UIBasicStats.script.noAds.GetComponentInChildren<Text>().text);
		run("click UIBasicStats.noAds");
		Assert.NotNull(open<OverlayLoading>());
		// Two frames are enough for the store's answer, which comes back unpaid: the loading
		// dialog is gone and the no-ads button is still shown.
		Host.RunFrames(2);
		Assert.Null(open<OverlayLoading>());
		Assert.True(UIBasicStats.script.noAds.gameObject.activeSelf);

		OverlayInfiniteIAP iap = OverlayManager.script.GetOverlay<OverlayInfiniteIAP>();
		OverlayManager.script.AddOverlay(iap);
		run("click OverlayInfiniteIAP._buyButton");
		Assert.NotNull(open<OverlayLoading>());
		Host.RunSeconds(1);
		Assert.Null(open<OverlayLoading>());
		// A failed buy grants nothing, so spending still applies: 5 used leaves none.
		Assert.False(ShopManager.script.system.owns("eternal_energy"));
		stamina.useStamina(Vector2.zero, 5);
		Assert.False(stamina.HasStamina(1));

		iap = OverlayManager.script.GetOverlay<OverlayInfiniteIAP>();
		OverlayManager.script.AddOverlay(iap);
		run("click OverlayInfiniteIAP._restoreButton");
		Host.RunSeconds(1);
		Assert.False(ShopManager.script.system.owns("eternal_energy"));

		OverlayCoinIAP coins = OverlayManager.script.GetOverlay<OverlayCoinIAP>();
		// The needed amount is written into the dialog's texts at once, before the dialog is
		// added.
		coins.setNeededCoins(120);
		Assert.Contains("YOU NEED 120 ORBS", coins.GetComponentsInChildren<Text>().Select(t => t.text));
	}

	[Fact]
	public void anOwnerOfEternalEnergySpendsNone() {
		start();
		// Once the item counts as owned, spending does nothing and any amount counts as available,
		// even 99, which is more than a full count.
		ShopManager.script.system.setOwnedForTest("eternal_energy");
		stamina.useStamina(Vector2.zero, 5);
		Assert.Equal(5, stamina.Stamina);
		Assert.True(stamina.HasStamina(99));
	}

	[Fact]
	public void theHudShowsEachScreensButtonsAndOpensTheirDialogs() {
		// Writes the save before start() so the game loads it; here two quests are cleared.
		progress(2);
		start();
		Host.RunFrames(1);
		UIBasicStats hud = UIBasicStats.script;
		// The map screen shows settings, quest count and energy; the level buttons restart, back
		// and skip are hidden until a level is played.
		Assert.True(hud.settings.gameObject.activeSelf && hud.objectivesCount.gameObject.activeSelf && hud.energy.gameObject.activeSelf);
		Assert.False(hud.restart.gameObject.activeSelf || hud.back.gameObject.activeSelf || hud.skip.gameObject.activeSelf);
		// The wings widen after their delay.
		UIWingExpander wings = hud.topCanvas.GetComponent<UIWingExpander>();
		// Both wings start at zero width. After 1.5 s they reach endWidth, compared to three
		// decimals.
		Assert.Equal(0, wings.leftWing.sizeDelta.x);
		Host.RunSeconds(1.5f);
		Assert.Equal(wings.endWidth, wings.rightWing.sizeDelta.x, 3);

		run("click UIBasicStats.objectivesCount");
		OverlayObjective quests = open<OverlayObjective>();
		Assert.Equal("QUESTS", quests.title.text);
		// The count of 2 comes from progress(2) above.
		Assert.StartsWith("You have cleared 2 quests,", quests.content.text);
		run("click UIBasicStats.settings");
		Assert.NotNull(open<OverlaySettings>());
		Host.RunSeconds(1);
		// A second later, after settings was opened, the quests dialog is no longer open.
		Assert.Null(open<OverlayObjective>());
		run("click UICoinsDisplay.text");
		Assert.NotNull(open<OverlayCoinIAP>());

		playLevel("level2");
		// Inside a level the HUD swaps its buttons: the level's own three appear and settings
		// goes.
		Assert.True(hud.restart.gameObject.activeSelf && hud.back.gameObject.activeSelf && hud.skip.gameObject.activeSelf);
		Assert.False(hud.settings.gameObject.activeSelf);
		run("click UIBasicStats.skip");
		Assert.NotNull(open<OverlaySkip>());
		run("click UIBasicStats.restart");
		Host.RunSeconds(1);
		// Restart reloads the same scene with the hero back at ENTRANCE; back leads to the map.
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.True(Character.script.states.isState(CharacterStates.ENTRANCE));
		run("click UIBasicStats.back");
		Host.RunSeconds(1);
		Assert.Equal("levelselector", Application.loadedLevelName);
	}

	/// <summary>
	/// Saves progress for a returning player: level 0 completed, the map's pending record cleared,
	/// then quests on level 0, the first "minjumps" and all later ones "pickups". progress(2)
	/// clears both; higher counts clear "pickups" again without adding to the total.
	/// </summary>
	static void progress(int quests) {
		new ProgressManager.LevelProgress().completeLevel(0);
		new ProgressManager.LevelProgress().clearLevelSelectorProgress();
		for (int i = 0; i < quests; i++) new ProgressManager.ObjectiveProgress().clearObjective(0, i == 0 ? "minjumps" : "pickups");
	}

	[Fact]
	public void settingsKeepTheVolumeRestoreAndResetOnlyAfterTheWholeHold() {
		progress(1);
		start();
		run("click UIBasicStats.settings");
		run("call OverlaySettings.onRestorePurchase");
		// Restore shows the loading dialog, and it is gone again within a second.
		Assert.NotNull(open<OverlayLoading>());
		Host.RunSeconds(1);
		Assert.Null(open<OverlayLoading>());

		run("call OverlaySettings.onResetProgress");
		OverlayHoldConfirm confirm = open<OverlayHoldConfirm>();
		Assert.Equal("RESET PROGRESS", confirm.title.text);
		run("press OverlayHoldConfirm.button");
		// A 3 s hold followed by a release must not reset: level 0 stays completed three seconds
		// later.
		Host.RunSeconds(3);
		run("release OverlayHoldConfirm.button");
		Host.RunSeconds(3);
		Assert.True(ProgressManager.script.levelProgress.isLevelCompleted(0));
		run("press OverlayHoldConfirm.button");
		// One unbroken press held for 5.1 s finishes the hold. It resets levels and quests, and
		// the HUD count drops to "0".
		Host.RunSeconds(5.1f);
		Assert.False(ProgressManager.script.levelProgress.isLevelCompleted(0));
		Assert.Equal(0, ProgressManager.script.objectiveProgress.numOfClearedObjectives());
		Assert.Equal("0", UIBasicStats.script.objectivesCount.GetComponent<Text>().text);

		// The slider sets AudioListener.volume directly, and the value survives a restart, so it
		// is saved.
		run("slide OverlaySettings._volumeSlider 0.3");
		Assert.Equal(0.3f, AudioListener.volume, 3);
		restart();
		Assert.Equal(0.3f, AudioListener.volume, 3);
	}

	[Fact]
	public void theRatePromptSavesItsAnswer() {
		start();
		// Empties the count; after the rate answer below it is back to 5.
		stamina.useStamina(Vector2.zero, 5);
		OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayRateOurApp>());
		Host.RunFrames(1);
		run("click OverlayRateOurApp._laterButton");
		Host.RunSeconds(1);
		// "Later" saves no answer, so the key stays empty and the prompt may come back.
		Assert.Equal("", PlayerPrefs.GetString("overlay_rate_our_app_status"));

		OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayRateOurApp>());
		Host.RunFrames(1);
		run("click OverlayRateOurApp._rateButton");
		Host.RunSeconds(1);
		// Rating saves "rated", logs an OpenURL call to the store page and closes the prompt.
		Assert.Equal("rated", PlayerPrefs.GetString("overlay_rate_our_app_status"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", log.ToString());
		Assert.Equal(5, stamina.Stamina);
		Assert.Null(open<OverlayRateOurApp>());

		OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayLikeOurApp>());
		Host.RunFrames(1);
		run("click OverlayLikeOurApp._neverButton");
		// The like prompt's "never" writes to the same status key as the rate prompt, so one
		// answer affects both prompts.
		Assert.Equal("never", PlayerPrefs.GetString("overlay_rate_our_app_status"));
	}

	[Fact]
	public void theMapAsksForARatingOrALikeOnlyWhenAllowed() {
		// Unlocks levels 0 to count - 1 in the save; map() reloads the map so it checks the
		// prompts again.
		void unlocked(int count) { for (int i = 0; i < count; i++) new ProgressManager.LevelProgress().unlockLevel(i); }
		void map() { Host.LoadScene("levelselector"); Host.RunFrames(2); }
		unlocked(14);
		start();
		Host.RunFrames(1);
		// With 14 levels open, neither prompt shows.
		Assert.Null(open<OverlayRateOurApp>());
		Assert.Null(open<OverlayLikeOurApp>());

		unlocked(24);
		map();
		Assert.Null(open<OverlayRateOurApp>());
		// At 24 levels open, only the like prompt shows.
		Assert.NotNull(open<OverlayLikeOurApp>());
		// Not again within a day of showing.
		map();
		Assert.Null(open<OverlayLikeOurApp>());

		unlocked(25);
		map();
		// At 25 the rate prompt shows, and it also stays away on the next visit.
		Assert.NotNull(open<OverlayRateOurApp>());
		map();
		Assert.Null(open<OverlayRateOurApp>());

		// A timer stored as "0" puts the last showing long in the past, so only the saved answer
		// decides: "rated" stops the rate prompt and "never" stops the like prompt.
		PlayerPrefs.SetString("timer_overlay_rate_our_app_time", "0");
		Assert.True(OverlayRateOurApp.canRate());
		PlayerPrefs.SetString("overlay_rate_our_app_status", "rated");
		Assert.False(OverlayRateOurApp.canRate());
		PlayerPrefs.SetString("timer_OverlayLikeOurApptime", "0");
		Assert.True(OverlayLikeOurApp.canLike());
		PlayerPrefs.SetString("overlay_rate_our_app_status", "never");
		Assert.False(OverlayLikeOurApp.canLike());
	}

	[Fact]
	public void oneReminderIsLeftScheduled() {
		start();
		Host.RunFrames(1);
		Host.LoadScene("levelselector");
		Host.RunFrames(1);
		// Single() requires exactly one scheduled message after starting and loading the map.
		PushMessageDTO reminder = LocalPushManager.getSystem().GetPushMessages().Values.Single();
		Assert.Equal("illi", reminder.title);
		// A delay of 24 * 60 * 60 = 86400 s, the same figure that the "show" command prints.
		Assert.Equal(24 * 60 * 60, reminder.delayInSeconds);
		Assert.False(string.IsNullOrEmpty(reminder.message));
		Assert.Contains("reminder: illi: " + reminder.message + ", in 86400s", run("show"));
	}

	[Fact]
	public void dialogsOpenAboveEachOtherAndAreGoneAfterTheirHideTime() {
		start();
		OverlayObjective first = OverlayManager.script.GetOverlay<OverlayObjective>();
		OverlayManager.script.AddOverlay(first);
		OverlayEnergy second = OverlayManager.script.GetOverlay<OverlayEnergy>();
		OverlayManager.script.AddOverlay(second);
		Canvas canvas(Overlay o) => o.GetComponentInChildren<Canvas>();
		// The first dialog's order is kept so that it can be compared with the third one at the
		// end.
		int sorting = canvas(first).sortingOrder;
		// A dialog added later sorts above the earlier one. Its front art sits one order above its
		// own canvas and its back art one below.
		Assert.True(canvas(second).sortingOrder > sorting);
		SpriteRenderer art(string name) => second.transform.FindRecursive(name).GetComponent<SpriteRenderer>();
		Assert.Equal(canvas(second).sortingOrder + 1, art("front-art").sortingOrder);
		Assert.Equal(canvas(second).sortingOrder - 1, art("back-art").sortingOrder);

		// A box slides in, the others fade in, each over a covering transition.
		Host.RunSeconds(1.2f);
		RectTransform box = first.contentBox.rectTransform;
		Assert.Equal(Vector2.zero, box.anchoredPosition);
		Graphic text = second.illiText;
		Assert.Equal(1, text.color.a, 2);
		Assert.Equal(0, second.GetComponentInChildren<ScreenTransition>().ratio, 2);

		int closed = 0;
		first.onClosed += o => closed++;
		// Closing through the full-screen dismiss button, with onClick invoked directly, acts like
		// closing by code.
		first.GetComponentInChildren<FullscreenDismissOverlay>().GetComponent<Button>().onClick.Invoke();
		second.close();
		// At 0.3 s both are closing: the box has moved up, the text is fading and the transition
		// is covering again.
		Host.RunSeconds(0.3f);
		Assert.False(first.isOpen());
		Assert.True(box.anchoredPosition.y > 0);
		Assert.True(text.color.a < 1);
		Assert.True(second.GetComponentInChildren<ScreenTransition>().ratio > 0);
		// At 0.8 s in total, onClosed has fired exactly once and both objects are destroyed;
		// Unity's == null is true for destroyed objects.
		Host.RunSeconds(0.5f);
		Assert.Equal(1, closed);
		Assert.True(first == null);

		Assert.True(second == null);

		// One opened after that takes the freed place.
		OverlayObjective third = OverlayManager.script.GetOverlay<OverlayObjective>();
		OverlayManager.script.AddOverlay(third);
		// The new dialog gets the sorting order the first one had, because the closed dialogs no
		// longer hold their places.
		Assert.Equal(sorting, canvas(third).sortingOrder);
	}
}

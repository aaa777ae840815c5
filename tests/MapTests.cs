// The map's rules: level states, lock gates, the unlock order, the scroll position and autoplay.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Map behaviour with progress written to the save before start() or changed during a run, then
/// checked on the level items, the gate and the saved progress.
/// </summary>
public class MapTests : TestBase {
	static LSLevelItem item(int id) => LevelSelector.script.levelSelectorItems[id];
	static LSLockItem gate => LevelSelector.script.levelLockItems[0];
	/// <summary>
	/// Index of the last level, one less than the number of LevelInfo entries; the gate stands
	/// before it.
	/// </summary>
	static int last => ((LevelInfoCollection)PersistentData.getCollection("LevelInfoCollection")).list.Count - 1;
	static ProgressManager progress => ProgressManager.script;

	// Progress saved before the game starts, as a returning player has it.
	static void completed(params int[] ids) {
		ProgressManager.LevelProgress levels = new ProgressManager.LevelProgress();
		foreach (int id in ids) levels.completeLevel(id);
		levels.clearLevelSelectorProgress();
	}

	/// <summary>
	/// Clears quests in pairs per level: i / 2 picks the level and i % 2 picks the quest. For
	/// example, 3 gives (0, minjumps), (0, pickups), (1, minjumps).
	/// </summary>
	static void clearQuests(int count) {
		string[] ids = { "minjumps", "pickups" };
		for (int i = 0; i < count; i++) new ProgressManager.ObjectiveProgress().clearObjective(i / 2, ids[i % 2]);
	}

	[Fact]
	public void aClickOnAnOpenLevelShowsItsInfoAndPlayStartsIt() {
		start();
		Host.RunFrames(1);
		Assert.True(item(0).isUnlocked());
		Assert.False(item(1).isUnlocked());
		run("click LevelSelector.levelSelectorItems[1]");
		// A locked level ignores the click; no info dialog opens.
		Assert.Null(open<OverlayLevelInfo>());

		run("click LevelSelector.levelSelectorItems[0]");
		OverlayLevelInfo info = open<OverlayLevelInfo>();
		Assert.Equal("FIRST STEPS", info.titleText.text);
		Assert.Equal("1", info.levelNumberText.text);
		Assert.Equal("Tip: Tap to start, tap again to jump", info.tip.text);
		Assert.Equal("Jump at least 3 times", info.objectivesUI.texts[0].text);
		run("click OverlayLevelInfo.playButton");
		Host.RunSeconds(0.5f);
		Assert.Equal("level1", Application.loadedLevelName);
		// Level 1 is free, so the count stays 5.
		Assert.Equal(5, StaminaManager.script.Stamina);
	}

	[Fact]
	public void playingALevelThatIsNotFreeSpendsStaminaAndWithNoneWaitsForEnergy() {
		completed(0);
		start();
		Host.RunFrames(1);
		run("click LevelSelector.levelSelectorItems[1]");
		OverlayLevelInfo info = open<OverlayLevelInfo>();
		Assert.Equal("Tip: ", info.tip.text.Substring(0, 5));
		Assert.True(info.tip.text.Length > 5);
		run("click OverlayLevelInfo.playButton");
		// A second click while the first is being handled does not spend again: one play costs 5
		// to 4.
		run("click OverlayLevelInfo.playButton");
		Host.RunSeconds(0.5f);
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal(4, StaminaManager.script.Stamina);

		StaminaManager.script.useStamina(Vector2.zero, 4);
		Host.LoadScene("levelselector");
		Host.RunFrames(1);
		run("click LevelSelector.levelSelectorItems[1]");
		run("click OverlayLevelInfo.playButton");
		Host.RunSeconds(0.5f);
		// With 0 left the map stays loaded and shows the energy dialog.
		Assert.Equal("levelselector", Application.loadedLevelName);
		OverlayEnergy energy = open<OverlayEnergy>();
		Assert.Equal("illi is out of energy", energy.illiText.text);
		StaminaManager.script.refillStamina(Vector2.zero);
		energy.close();
		Host.RunSeconds(1);
		Assert.Equal("level2", Application.loadedLevelName);
		// Closing the dialog after the refill carries on the play, which costs 1 from the refilled
		// 5.
		Assert.Equal(4, StaminaManager.script.Stamina);
	}

	[Fact]
	public void levelsShowLockedOpenOrClearedFromTheirProgress() {
		completed(0);
		start();
		Host.RunFrames(1);
		Assert.True(item(0).isCleared());
		Assert.Equal(LevelSelector.script.clearedColor, item(0).icon.color);
		Assert.True(item(1).isUnlocked() && !item(1).isCleared());
		Assert.False(item(2).isUnlocked());
		Assert.Equal(LevelSelector.script.lockedColor, item(2).icon.color);
		// Level 0 has no cleared quests yet, so its all-cleared mark is hidden.
		Assert.False(item(0).allClearedMark.activeSelf);

		// The gate before the last level needs three cleared quests.
		completed(Enumerable.Range(0, last).ToArray());
		// Two quests, both of level 0: its mark shows, but the gate wants three.
		clearQuests(2);
		Host.LoadScene("levelselector");
		Host.RunFrames(1);
		Assert.True(item(0).allClearedMark.activeSelf);
		Assert.True(item(last - 1).isCleared());
		Assert.False(gate.isCleared());
		Assert.False(item(last).isUnlocked());
		Assert.False(progress.levelProgress.isLevelUnlocked(last));
	}

	[Fact]
	public void aGateOpensWithEnoughQuestsOnceAnimatedAndStartsTheAds() {
		completed(Enumerable.Range(0, last).ToArray());
		clearQuests(3);
		start();
		Host.RunFrames(1);
		// Three cleared quests open the gate during this visit, marked as just unlocked.
		Assert.True(gate.justUnlocked);
		// Shown shut until its animation opens it, then the level behind it.
		Assert.False(item(last).isUnlocked());
		Assert.Equal(LevelSelector.script.lockedColor, gate.icon.color);
		Host.RunSeconds(1.2f);
		// After the 1.2 s animation the gate takes the cleared colour, compared via ToString; one
		// more second opens and saves the level behind it.
		Assert.Equal(LevelSelector.script.clearedColor.ToString(), gate.icon.color.ToString());
		Host.RunSeconds(1);
		Assert.True(item(last).isUnlocked());
		Assert.True(progress.levelProgress.isLevelUnlocked(last));
		Assert.Equal(1, PlayerPrefs.GetInt("interstitial_started"));

		// Next visit: open at once, nothing to animate.
		Host.LoadScene("levelselector");
		Host.RunFrames(1);
		Assert.False(gate.justUnlocked);
		Assert.True(item(last).isUnlocked());

		// Gates take their share of the quests in turn.
		progress.objectiveProgress.clearLocks();
		// Three cleared quests: the first take of 2 leaves 1, so a second take of 2 fails and a
		// take of 1 succeeds.
		Assert.True(progress.objectiveProgress.takeObjectivesForLock(2));
		Assert.False(progress.objectiveProgress.takeObjectivesForLock(2));
		Assert.True(progress.objectiveProgress.takeObjectivesForLock(1));
	}

	[Fact]
	public void aCompletedLevelsUnlocksAnimateOnceAndTheScrollIsRemembered() {
		new ProgressManager.LevelProgress().completeLevel(0);
		start();
		Host.RunFrames(1);
		Assert.True(item(0).isCleared());
		Assert.False(item(1).isUnlocked());
		// completeLevel alone leaves the map's record empty; the unlock of level 1 is then
		// animated, logging "DONE!" after 1.2 s.
		Assert.Empty(progress.levelProgress.getLevelSelectorProgress());
		Host.RunSeconds(1.2f);
		Assert.True(item(1).isUnlocked());
		Assert.Contains("DONE!", log.ToString());

		// The camera starts at the scroll ratio of the newly opened level.
		Assert.Equal(item(1).scrollRatio, LevelSelector.script.camScroller.getCurrentScrollRatio());
		LevelSelector.script.camScroller.goToRatio(0.75f, true);
		Host.LoadScene("level1");
		Host.LoadScene("levelselector");
		Host.RunFrames(1);
		// A scroll of 0.75 survives a trip into a level and back.
		Assert.Equal(0.75f, LevelSelector.script.camScroller.getCurrentScrollRatio());
		Assert.True(item(1).isUnlocked());
	}

	[Fact]
	public void afterNextTheMapOpensTheNextLevelByItself() {
		completed(0);
		start();
		playLevel("level1");
		run("touch bounds");
		Host.RunSeconds(2.2f);
		OverlayDead dead = open<OverlayDead>();
		// With level 0 completed, the death dialog offers the next level, and PlayNext returns to
		// the map, which opens it.
		Assert.Equal("NEXT LEVEL", dead.nextText.text);
		dead.PlayNext();
		Host.RunFrames(1);
		Assert.Equal("levelselector", Application.loadedLevelName);
		Host.RunSeconds(2);
		OverlayLevelInfo info = open<OverlayLevelInfo>();
		Assert.NotNull(info);
		Assert.Equal("THE GAP", info.titleText.text);
		// Autoplay has consumed its value and set it back to -1.
		Assert.Equal(-1, SessionData.script.autoPlayLevel);
	}

	[Fact]
	public void skippingALevelOpensTheNextAndPlaysItsUnlock() {
		start();
		playLevel("level1");
		run("touch spikes");
		Host.RunSeconds(2.2f);
		open<OverlayDead>().PlayNext();
		OverlaySkip skip = open<OverlaySkip>();
		Assert.NotNull(skip);
		skip.SkipLevel();
		Host.RunFrames(2);
		Assert.Equal("levelselector", Application.loadedLevelName);
		Assert.True(progress.levelProgress.isLevelUnlocked(1));
		// Skipping unlocks level 1 but does not mark level 0 as completed.
		Assert.False(progress.levelProgress.isLevelCompleted(0));
		Host.RunSeconds(2);
		Assert.Equal("THE GAP", open<OverlayLevelInfo>().titleText.text);
	}

	[Fact]
	public void autoplayStopsAtAShutGateAndAfterTheLastLevel() {
		start();
		completed(Enumerable.Range(0, last).ToArray());
		// The level before the shut gate: no info dialog opens within 3 s, and the last level
		// stays locked.
		SessionData.script.autoPlayLevel = last - 1;
		Host.LoadScene("levelselector");
		Host.RunSeconds(3);
		Assert.Null(open<OverlayLevelInfo>());
		Assert.False(progress.levelProgress.isLevelUnlocked(last));

		// Also after an unlock has been animated.
		SaveDataManager.getSystem().setInt(ProgressManager.LevelProgress.SAVE_PREFIX + (last - 1), 1);
		progress.levelProgress.completeLevel(last - 2);
		SessionData.script.autoPlayLevel = last - 1;
		Host.LoadScene("levelselector");
		Host.RunSeconds(3);
		Assert.Contains("DONE!", log.ToString());
		Assert.Null(open<OverlayLevelInfo>());

		// After the last level there is nothing to open.
		completed(Enumerable.Range(0, last + 1).ToArray());
		SessionData.script.autoPlayLevel = last;
		Host.LoadScene("levelselector");
		Host.RunSeconds(3);
		Assert.Null(open<OverlayLevelInfo>());
		// Past the last level there is nothing to open, and autoplay is reset to -1.
		Assert.Equal(-1, SessionData.script.autoPlayLevel);
	}

	[Fact]
	public void resetLocksEveryLevelButTheFirst() {
		completed(0);
		clearQuests(2);
		start();
		Host.RunFrames(1);
		progress.resetProgress();
		Assert.True(progress.levelProgress.isLevelUnlocked(0));
		Assert.False(progress.levelProgress.isLevelCompleted(0));
		Assert.True(item(0).isUnlocked() && !item(0).isCleared());
		Assert.False(item(1).isUnlocked());
		Assert.Equal(0, progress.objectiveProgress.numOfClearedObjectives());
		// After a reset only level 0 is open, uncleared, with no quests.
		Assert.Equal(1, progress.levelProgress.numOfUnlockedLevels());
		Assert.Equal(0, LevelSelector.script.getHighestUnlockedId());
	}
}

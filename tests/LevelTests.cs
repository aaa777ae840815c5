// The first start, playing a level, pickups, quests, death, finishing, the power-up and the scene effects.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Level flow checked through the hero singleton, logged sounds and events, saved prefs and the
/// dialogs that appear.
/// </summary>
public class LevelTests : TestBase {
	/// <summary>
	/// Read again on each use, so it still reaches the hero after a scene reload.
	/// </summary>
	static Character hero => Character.script;

	[Fact]
	public void aNewPlayerGoesStraightIntoTheFirstLevelOnce() {
		// On the first launch the game loads level1 by itself; after restart(false) the map opens
		// instead, so this happens only once.
		start(false);
		Host.RunSeconds(1);
		Assert.Equal("level1", Application.loadedLevelName);

		restart(false);
		Host.RunSeconds(1);
		Assert.Equal("levelselector", Application.loadedLevelName);
	}

	[Fact]
	public void theHeroWaitsForATapThenJumpsAndLands() {
		start();
		// Loaded directly rather than through playLevel, so the hero is still in the entrance and
		// a tap there does not leave it.
		Host.LoadScene("level1");
		Host.RunFrames(2);
		run("tap");
		Assert.True(hero.states.isState(CharacterStates.ENTRANCE));
		// The entrance masks the body, which starts inside it, until the hero is out.
		SpriteRenderer body = hero._animation.bodyBase.GetComponent<SpriteRenderer>();
		Material mask = GameObject.Find("mask").GetComponent<SpriteMask>().material;
		// Until the hero leaves the entrance trigger, the body uses the mask's material, so the
		// part inside is hidden.
		Assert.Same(mask, body.sharedMaterial);
		run("untouch entrance");
		Assert.NotSame(mask, body.sharedMaterial);
		Assert.True(hero.states.isState(CharacterStates.AWAITING_START_TAP));
		run("tap");
		Assert.True(hero.states.isPlaying());

		run("tap");
		Assert.Equal(1, hero.jumps);
		Assert.True(hero.isInTheAir());
		// The first jump sets the achievement pref to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("achievements_ground_leave"));
		Host.RunSeconds(0.5f);
		// The horns take the jump's colour; landing brings back the first.
		Color horn = hero._animation.lights.leftHornTip.color;
		// Half a second into the jump the horn tip has turned mostly red; landing brings back a
		// blue above 0.9.
		Assert.True(horn.b < 0.2f && horn.r > 0.9f, horn.ToString());
		run("tap");
		// A tap in the air does not count as a jump; the count stays 1.
		Assert.Equal(1, hero.jumps);

		run("touch platform");
		Assert.True(hero.isGrounded());
		Host.RunSeconds(0.5f);
		Assert.True(hero._animation.lights.leftHornTip.color.b > 0.9f);

		// A flipper turns it round; a speed patch speeds it up until it leaves.
		run("touch flipper");
		Assert.True(hero._animation.spine.isFlipped());
		run("touch speedpatch");
		// The speed patch doubles the run speed from 3 to 6, and leaving it restores 3.
		Assert.Equal(6f, hero.runSpeed);
		run("untouch speedpatch");
		Assert.Equal(3f, hero.runSpeed);
		// The average speed is distance per second.
		Host.RunSeconds(0.7f);
		// After 0.7 s the measured average, distance per second, is 3 to one decimal.
		Assert.Equal(3f, hero.speedInfo.getMagnitude(), 1);

		Animator animator = hero._animation.GetComponent<Animator>();
		run("pause");
		Assert.Equal(0, animator.speed);
		run("resume");
		Assert.Equal(1, animator.speed);
	}

	[Fact]
	public void pickupsCountWithAClimbingSoundAndFoodIsEaten() {
		start();
		playLevel("level1");
		// Touching the same pickup twice counts once, so four touches give 3.
		run("touch pickup-1");
		run("touch pickup-1");
		run("touch pickup-2");
		run("touch pickup-3");
		Assert.Equal(3, hero.pickups);
		// Each log line with "stone-collect" ends in "-N"; splitting on '-' and taking the last
		// part keeps N. "1,2,3" shows the sound rising with each pickup.
		string sounds = string.Join(",", log.ToString().Split('\n').Where(l => l.Contains("stone-collect")).Select(l => l.Trim().Split('-').Last()));
		Assert.Equal("1,2,3", sounds);

		run("touch food");
		Host.RunSeconds(0.5f);
		Assert.Null(GameObject.Find("food"));
	}

	[Fact]
	public void theDistantPickupPowerUpWidensTheReachForAWhile() {
		start();
		playLevel("level1");
		CircleCollider2D reach = GameObject.Find("pickup-1").GetComponent<CircleCollider2D>();
		float radius = reach.radius;
		run("call PowerUpsManager.activatePowerUp distantPickup");
		Host.RunSeconds(1.2f);
		// After 1.2 s the collider radius is ten times the original; after 9 s more it is back to
		// the saved value.
		Assert.Equal(radius * 10, reach.radius, 3);
		Host.RunSeconds(9);
		Assert.Equal(radius, reach.radius, 3);
	}

	[Fact]
	public void aQuestCompletesInPlayAndIsSavedWhenTheLevelIsFinished() {
		start();
		playLevel("level1");
		jump(3);
		Host.RunSeconds(0.5f);
		// The quest shows as done during play but is saved only when the level is finished.
		Assert.Contains("objective-complete-realtime-1", log.ToString());
		Assert.False(ProgressManager.script.objectiveProgress.isObjectiveCleared(0, "minjumps"));

		run("touch exit");
		Host.RunSeconds(1);
		Assert.True(ProgressManager.script.objectiveProgress.isObjectiveCleared(0, "minjumps"));
		Assert.False(ProgressManager.script.objectiveProgress.isObjectiveCleared(0, "pickups"));
		Assert.Equal("1", UIBasicStats.script.objectivesCount.GetComponent<Text>().text);

		// A saved quest is not completed again on the next play.
		playLevel("level1");
		jump(3);
		Host.RunSeconds(0.5f);
		// The earlier "objective-complete-realtime-1" line must stay the only one, so the saved
		// quest does not complete again.
		Assert.Single(log.ToString().Split('\n'), l => l.Contains("objective-complete"));
	}

	[Fact]
	public void aConditionOnRubbleCompletesWhenAllIsBroken() {
		start();
		playLevel("level2");
		Objective rubble = IlliObjectives.script.objectives.Single(o => o.getId() == "rubble");
		Assert.False(rubble.isCompleted());
		run("touch rubble");
		Host.RunFrames(2);
		Assert.True(rubble.isCompleted());
		// Compared as a float; two objectives remain after rubble.
		Assert.Equal(2f, IlliObjectives.script.getRemainingObjectivesCount());
	}

	[Fact]
	public void spikesKillTheHeroAndTheDeathDialogTellsWhy() {
		start();
		playLevel("level1");
		run("touch spikes");
		Assert.True(hero.states.isState(CharacterStates.DYING));
		// Every death increments the level's tries pref and the achievement for that cause.
		Assert.Equal(1, PlayerPrefs.GetInt("tries_level1"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievements_death_by_spikes"));
		// A death's words are written in particles.
		Host.RunFrames(3);
		Assert.Contains(Object.FindObjectsOfType<TextEffectItem>(), t => t.GetComponent<ParticleSystem>().particleCount > 0);
		// 2.2 s covers the death sequence before the dialog opens.
		Host.RunSeconds(2.2f);

		OverlayDead dead = open<OverlayDead>();
		Assert.NotNull(dead);
		Assert.Equal("1", dead.levelNumberText.text);
		Assert.Equal("FIRST STEPS", dead.levelName.text);
		Assert.StartsWith("ILLI", dead.dieText.text);
		// Level 0 is not completed, so the button offers a skip; once completed, the map tests
		// show "NEXT LEVEL".
		Assert.Equal("SKIP LEVEL", dead.nextText.text);

		// The first level is free: retrying costs nothing.
		dead.RetryLevel();
		Host.RunSeconds(0.3f);
		// Level 1 is free: the count stays at the full 5 after retrying.
		Assert.Equal(5, StaminaManager.script.Stamina);
		Assert.True(hero.states.isState(CharacterStates.ENTRANCE));
	}

	[Fact]
	public void eachCauseOfDeathHasItsTexts() {
		string[] bounds = { "MISSED THE PLATFORM", "NOTHINGNESS", "ABYSS", "SLIPPED", "LEFT THE STAGE" };
		string[] laser = { "LASER", "DISSOLVED" };
		start();
		// Plays the level again for each cause; an assert passes when any one of the cause's texts
		// appears in the death text.
		foreach ((string cause, string[] texts) in new[] { ("bounds", bounds), ("laser", laser) }) {
			playLevel("level1");
			run("touch " + cause);
			Host.RunSeconds(2.2f);
			string text = open<OverlayDead>().dieText.text;
			Assert.Contains(texts, t => text.Contains(t));
		}
		Assert.Equal(1, PlayerPrefs.GetInt("achievements_death_by_bounds"));
		// Two deaths, one for each cause, give tries of 2.
		Assert.Equal(2, PlayerPrefs.GetInt("tries_level1"));

		// While immortal, nothing kills.
		playLevel("level1");
		PowerUpsManager.script.activatePowerUp(PowerUpsManager.script.immortal);
		run("touch spikes");
		Assert.True(hero.states.isPlaying());
	}

	[Fact]
	public void retryingALevelThatIsNotFreeCostsStaminaAndWithNoneOpensTheEnergyDialog() {
		start();
		playLevel("level2");
		run("touch laser");
		Host.RunSeconds(2.2f);
		open<OverlayDead>().RetryLevel();
		Host.RunSeconds(0.3f);
		// Level 2 is not free: a retry costs 1, taking 5 to 4.
		Assert.Equal(4, StaminaManager.script.Stamina);
		Assert.True(hero.states.isState(CharacterStates.ENTRANCE));

		StaminaManager.script.useStamina(Vector2.zero, 4);
		playLevel("level2");
		run("touch laser");
		Host.RunSeconds(2.2f);
		open<OverlayDead>().RetryLevel();
		Host.RunSeconds(0.3f);
		OverlayEnergy energy = open<OverlayEnergy>();
		Assert.NotNull(energy);
		// With 0 left the retry opens the energy dialog and the hero stays DYING until energy
		// arrives.
		Assert.True(hero.states.isState(CharacterStates.DYING));

		// Energy back, the dialog closes and the retry goes on.
		energy.GiveEnergy();
		energy.close();
		Host.RunSeconds(1);
		// The gift of 2 from the energy dialog is spent on the retry when the dialog closes: 0 + 2
		// - 1 = 1.
		Assert.Equal(1, StaminaManager.script.Stamina);
		Assert.True(hero.states.isState(CharacterStates.ENTRANCE));
	}

	[Fact]
	public void finishingShowsTheNewQuestsThenCompletesTheLevel() {
		start();
		playLevel("level1");
		jump(3);
		foreach (int i in new[] { 1, 2, 3 }) run("touch pickup-" + i);
		// One death before this run.
		PlayerPrefs.SetInt("tries_level1", 1);
		run("touch exit");
		Host.RunSeconds(1);

		OverlayScore score = open<OverlayScore>();
		// Each new quest gets its own screen; a background click moves from JUMPER to COLLECTOR,
		// and 2.1 s later the completion screen shows.
		Assert.Equal("JUMPER", score.objectivesScreen.title.text);
		Assert.False(score.levelCompleteScreen.gameObject.activeSelf);
		score.BackgroundClick();
		Assert.Equal("COLLECTOR", score.objectivesScreen.title.text);
		Host.RunSeconds(2.1f);
		Assert.True(score.levelCompleteScreen.gameObject.activeSelf);

		Assert.True(ProgressManager.script.levelProgress.isLevelCompleted(0));
		// Finishing resets tries to 0. With tries_level1 at 1, the difficulty event logs 2.
		Assert.Equal(0, PlayerPrefs.GetInt("tries_level1"));
		Assert.Contains("diffculty:level1 2", log.ToString());
		Assert.Contains("objectives:count:level1", log.ToString());

		// Back on the map the level is cleared and the next one opens.
		score.close();
		// Closing the score dialog leads back to the map within 2.5 s, with level 0 cleared and
		// level 1 open.
		Host.RunSeconds(2.5f);
		Assert.Equal("levelselector", Application.loadedLevelName);
		Assert.True(LevelSelector.script.levelSelectorItems[0].isCleared());
		Assert.True(LevelSelector.script.levelSelectorItems[1].isUnlocked());
	}

	[Fact]
	public void afterFiveTriesAnAdBuysImmortality() {
		start();
		PlayerPrefs.SetInt("tries_level2", 4);
		// With 4 tries, loading the level opens no offer; at 5 the offer opens in playLevel.
		Host.LoadScene("level2");
		Host.RunFrames(2);
		Assert.Null(open<OverlayPowerUp>());

		PlayerPrefs.SetInt("tries_level2", 5);
		playLevel("level2");
		OverlayPowerUp offer = open<OverlayPowerUp>();
		Assert.NotNull(offer);
		offer.Use();
		Host.RunSeconds(1);
		Assert.True(PowerUpsManager.script.isPowerUpActive(PowerUpsManager.script.immortal));
		Assert.False(offer.isOpen());
		run("touch spikes");
		Assert.True(hero.states.isPlaying());

		// Declined, nothing is given.
		PowerUpsManager.script.immortal.stop();
		playLevel("level2");
		open<OverlayPowerUp>().DontUse();
		Host.RunSeconds(1);
		Assert.Null(open<OverlayPowerUp>());
		Assert.False(PowerUpsManager.script.isPowerUpActive(PowerUpsManager.script.immortal));
	}

	[Fact]
	public void theSceneEffectsRun() {
		start();
		Host.LoadScene("level1");
		Host.RunSeconds(0.5f);
		int spikes() => Object.FindObjectsOfType<SpriteRenderer>().Count(s => s.name.StartsWith("spike-"));
		// After half a second the wall has built its 10 spikes; removing it takes them all away.
		Assert.Equal(10, spikes());
		SpikeWall wall = Object.FindObjectOfType<SpikeWall>();
		wall.RemoveWall();
		Host.RunSeconds(0.5f);
		Assert.Equal(0, spikes());
		// Removed while it is being built, the build stops too.
		wall.BuildWall();
		Host.RunSeconds(0.1f);
		// A removal 0.1 s into a rebuild stops the build too, so no spikes come back afterwards.
		wall.RemoveWall();
		Host.RunSeconds(0.5f);
		Assert.Equal(0, spikes());

		float[] fills = Object.FindObjectOfType<FillScaler>().scalableFills.Select(f => f.transform.localPosition.x).ToArray();
		// The fills sit at three different x positions after scaling.
		Assert.Equal(3, fills.Distinct().Count());

		Transform soar = GameObject.Find("soar").transform;
		Vector3 before = soar.position;
		Host.RunSeconds(0.3f);
		Assert.NotEqual(before, soar.position);
	}
}

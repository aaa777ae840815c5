// The save system, its conflict rules, the typed table and the shipped level and quest data.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Save system checks run without start() unless stated, using the system that SaveDataManager
/// returns.
/// </summary>
public class SaveTests : TestBase {
	/// <summary>
	/// Read again on each use, so it reaches the system after Host.Reset and after _instance is
	/// replaced below.
	/// </summary>
	AbstractSaveDataSystem system => SaveDataManager.getSystem();

	[Fact]
	public void savedValuesAreThereAfterARestart() {
		system.setInt("gone", 1);
		// A deleted key reads as 0 after the restart.
		system.delete("gone");
		system.setBoolean("b", true);
		system.setInt("i", 4);
		system.setFloat("f", 2.5f);
		system.setIntIfHigher("high", 3);
		system.setDictionaryValue("d", "a", "1");
		system.setDictionaryValue("d", "b", "2");

		Host.Reset();

		Assert.True(system.getBoolean("b"));
		Assert.Equal(4, system.getInt("i"));
		Assert.Equal(2.5f, system.getFloat("f"));
		Assert.Equal(3, system.getInt("high"));
		Assert.Equal(new Dictionary<string, string> { { "a", "1" }, { "b", "2" } }, system.getDictionary("d"));
		Assert.Equal(0, system.getInt("gone"));
	}

	[Fact]
	public void ifHigherAndIfLowerKeepTheBetterValue() {
		// setIntIfHigher keeps the larger value: 5 then 3 keeps 5, and 7 replaces it. The IfLower
		// calls keep the smaller: 5 then 8 keeps 5, and 2 replaces it.
		system.setIntIfHigher("hi", 5);
		system.setIntIfHigher("hi", 3);
		Assert.Equal(5, system.getInt("hi"));
		system.setIntIfHigher("hi", 7);
		Assert.Equal(7, system.getInt("hi"));

		system.setIntIfLower("lo", 5);
		system.setIntIfLower("lo", 8);
		Assert.Equal(5, system.getInt("lo"));
		system.setIntIfLower("lo", 2);
		Assert.Equal(2, system.getInt("lo"));

		system.setFloatIfHigher("fhi", 1.5f);
		system.setFloatIfHigher("fhi", 1.2f);
		Assert.Equal(1.5f, system.getFloat("fhi"));
		system.setFloatIfLower("flo", 1.5f);
		system.setFloatIfLower("flo", 2.5f);
		system.setFloatIfLower("flo", 0.5f);
		Assert.Equal(0.5f, system.getFloat("flo"));

		// A stored 0 counts as unset, so a lower-wins key takes any value.
		system.setInt("zero", 0);
		system.setIntIfLower("zero", 9);
		Assert.Equal(9, system.getInt("zero"));
	}

	[Fact]
	public void dictionaryValuesAreReplacedOnlyWhenAsked() {
		Assert.Empty(system.getDictionary("d"));
		system.setDictionaryValue("d", "a", "1");
		// Passing false leaves an existing entry alone; the default replaces it.
		system.setDictionaryValue("d", "a", "2", false);
		Assert.Equal("1", system.getDictionary("d")["a"]);
		system.setDictionaryValue("d", "a", "3");
		Assert.Equal("3", system.getDictionary("d")["a"]);
		Assert.Single(system.getDictionary("d"));

		// setDictionary with an empty map clears every entry.
		system.setDictionary("d", new Dictionary<string, string>());
		Assert.Empty(system.getDictionary("d"));
	}

	[Fact]
	public void theRulesTheGameRegistersWriteTheWinner() {
		start();
		// The map registers its rule when it starts.
		Host.RunFrames(1);
		// The level rule keeps the higher value: 2 beats 1.
		system.rules.getRuleByKey("level_progress_1").saveResolvedValue(new ConflictData("level_progress_1", 2, 1), system);
		Assert.Equal(2, system.getInt("level_progress_1"));

		// The objective rule keeps true over false, whatever the order.
		system.rules.getRuleByKey("objective_cleared_0_pickups").saveResolvedValue(new ConflictData("objective_cleared_0_pickups", false, true), system);
		Assert.True(system.getBoolean("objective_cleared_0_pickups"));

		// The map's scroll position stays as this device saved it.
		system.setFloat("ls_loc", 0.5f);
		system.rules.getRuleByKey("ls_loc").saveResolvedValue(new ConflictData("ls_loc", 0.5f, 0.9f), system);
		Assert.Equal(0.5f, system.getFloat("ls_loc"));

		Assert.Null(system.rules.getRuleByKey("unknown"));
	}

	[Fact]
	public void aPhoneMergesTheCloudCopyByTheRulesBeforeItSendsItsOwn() {
		// Another phone left its progress in the cloud; this one cleared level 3 before the sync.
		HastableSerializeAble other = new HastableSerializeAble();
		other.set("level_progress_1", 2);
		other.set("level_progress_2", 1);
		other.set("objective_cleared_0_pickups", true);
		other.set("unruled", 7);
		CloudSave.save(other.getSerialized());
		// Swaps the private static instance by reflection so the calls below go to the
		// cloud-syncing system.
		typeof(SaveDataManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new SaveDataSystemAndroid());
		system.setInt("level_progress_2", 2);
		system.setInt("unruled", 3);

		start();
		string cloud = Path.Combine(data, "cloud", "save.txt");
		Assert.Equal(other.getSerialized(), File.ReadAllText(cloud));
		// The system is not ready until a frame has passed, and the cloud file is untouched until
		// then.
		Assert.False(system.isReady());
		Host.RunFrames(1);

		Assert.True(system.isReady());
		Assert.Equal(2, system.getInt("level_progress_1"));
		// level_progress_2 keeps this phone's 2 over the cloud's 1. The key with no rule keeps the
		// local 3, and the cleared quest arrives from the cloud.
		Assert.Equal(2, system.getInt("level_progress_2"));
		Assert.True(system.getBoolean("objective_cleared_0_pickups"));
		Assert.Equal(3, system.getInt("unruled"));
		Assert.Equal("1", UIBasicStats.script.objectivesCount.GetComponent<UnityEngine.UI.Text>().text);
		HastableSerializeAble sent = new HastableSerializeAble();
		sent.setSerialized(File.ReadAllText(cloud));
		// The merged values are what is written back to the cloud file.
		Assert.Equal(new object[] { 2, 2, true, 3 }, new[] { "level_progress_1", "level_progress_2", "objective_cleared_0_pickups", "unruled" }.Select(sent.get));
	}

	[Fact]
	public void eachRuleKeepsItsWinner() {
		ResolveConflictRules rules = new ResolveConflictRules();
		int applied = 0;
		RuleCount count = new RuleCount("count");
		count.onRuleApplied += () => applied++;
		rules.addRule(count);
		// The first rule for a prefix is kept, and the first added that matches is used.
		rules.addRule(new RuleIgnore("count"));
		rules.addRule(new RuleIgnore("count_more"));
		rules.addRule(new RuleHighscore("score"));
		rules.addRule(new RuleIntHighOverLow("level"));
		rules.addRule(new RuleTrueOverFalse("done"));
		Assert.Same(count, rules.getRuleByKey("count_more_1"));

		void resolve(string key, object old, object now) { rules.getRuleByKey(key).saveResolvedValue(new ConflictData(key, old, now), system); }

		// The count rule keeps the higher value: 4, 7 gives 7 and 9, 2 gives 9. With one side null
		// it takes the other, 3. With both null nothing is written, reads give 0, and
		// onRuleApplied fires only 3 times.
		resolve("count_a", 4, 7);
		resolve("count_b", 9, 2);
		resolve("count_c", null, 3);
		resolve("count_d", null, null);
		Assert.Equal(new[] { 7, 9, 3, 0 }, new[] { "count_a", "count_b", "count_c", "count_d" }.Select(system.getInt));
		Assert.Equal(3, applied);

		// The highscore rule also weighs the stored 5, which beats both 2.5 and 4; a 6 with no
		// second value wins.
		system.setFloat("score", 5f);
		resolve("score", 2.5f, 4f);
		Assert.Equal(5f, system.getFloat("score"));
		resolve("score", 6f, null);
		Assert.Equal(6f, system.getFloat("score"));

		// A higher value already stored stays.
		system.setInt("level", 9);
		resolve("level", 3, 5);
		Assert.Equal(9, system.getInt("level"));

		resolve("done_int", 1, 0);
		resolve("done_bool", true, false);
		Assert.False(system.getBoolean("done_int"));
		Assert.False(system.getBoolean("done_bool"));
		resolve("done_int", 0, 1);
		Assert.True(system.getBoolean("done_int"));
	}

	[Fact]
	public void typedTableKeepsTypesThroughItsMarkers() {
		HastableSerializeAble table = new HastableSerializeAble();
		table.set("i", 3);
		table.set("i", 4);
		table.set("f", 1.5f);
		table.set("b", true);
		table.set("s", "text");
		string serialized = table.getSerialized();
		// Each value is written as key:value followed by a type marker (i for int, f for float, t
		// for true), ending with ";". A string is written with an empty value and reads back as
		// null.
		foreach (string pair in new[] { "i:4i;", "f:1.5f;", "b:tb;", "s:;" }) Assert.Contains(pair, serialized);

		HastableSerializeAble back = new HastableSerializeAble();
		// An entry without a colon, or with too many, is skipped when reading. Only the four set
		// keys remain, with i holding its last value, 4.
		back.setSerialized(serialized + "broken;a:b:c;");
		Assert.Equal(4, back.get("i"));
		Assert.Equal(1.5f, back.get("f"));
		Assert.Equal(true, back.get("b"));
		Assert.Null(back.get("s"));
		Assert.Null(back.get("broken"));
		Assert.Null(back.get("missing"));
		Assert.Equal(4, back.data.Count);
	}

	[Fact]
	public void levelAndQuestDataAreFoundBySceneAndId() {
		LevelInfoCollection levels = (LevelInfoCollection)PersistentData.getCollection("LevelInfoCollection");
		LevelInfoDTO gap = levels.getItemById("level2", "LevelInfo");
		Assert.Equal("THE GAP", gap.levelName);
		Assert.False(gap.isFree);
		Assert.Null(levels.getItemById("level99", "LevelInfo"));
		// A scene name maps to exactly one level entry; unknown ids and collections give null.
		Assert.Single(levels.getCollectionBySceneName("level3").list);

		ObjectiveCollection quests = (ObjectiveCollection)PersistentData.getCollection("ObjectiveCollection");
		Assert.Equal(new[] { "minjumps", "pickups", "rubble" }, quests.getCollectionBySceneName("level2").list.Select(q => q.id));
		Assert.Equal("JUMPING WRECKER", quests.getItemById("level3", "minjumps_rubble").objectiveName);
		Assert.Null(PersistentData.getCollection("Missing"));

		// Before saving, an objective takes its id from its conditions and its texts from the descriptions.
		start();
		Host.LoadScene("level3");
		Objective[] objectives = Object.FindObjectsOfType<Objective>();
		foreach (Objective o in objectives) o.onBeforeSave();
		Objective pickups = objectives.Single(o => o.id == "pickups");
		Assert.Equal("Collector", pickups.objectiveName);
		// The pickups condition supplies this objective's id and texts.
		Assert.Equal("Collect 3 stones", pickups.objectiveDescription);
		// No description is written for this pair, so the level's texts stay.
		Assert.Equal("JUMPING WRECKER", objectives.Single(o => o.id == "minjumps_rubble").objectiveName);
	}
}

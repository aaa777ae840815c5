// The scene files that the engine would load, written out: each builder makes a scene's objects with the fields its inspector sets; art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>
	/// Maps each word of a quest id, split on '_', to the condition component it adds: an id
	/// "minjumps_pickups" gets ObjectiveConditionMinJumps and ObjectiveConditionRatingPickups; a
	/// word missing here throws KeyNotFoundException when the level is built.
	/// </summary>
	static readonly Dictionary<string, Type> conditions = new Dictionary<string, Type> {
		{ "minjumps", typeof(ObjectiveConditionMinJumps) }, { "pickups", typeof(ObjectiveConditionRatingPickups) }, { "rubble", typeof(ObjectiveConditionRubble) }
	};

	/// <summary>
	/// Registers the map under "levelselector" and one builder per entry of LevelInfoCollection,
	/// keyed by its sceneName.
	/// </summary>
	public static void RegisterAll() {
		Host.RegisterScene("levelselector", levelSelector);
		foreach (LevelInfoDTO info in levelData().list) {
			// Each lambda captures its own scene name, so every registered builder makes the level
			// it is keyed by.
			string scene = info.sceneName;
			Host.RegisterScene(scene, () => level(scene));
		}
	}

	/// <summary>
	/// Both collections are fetched from PersistentData by name on each call and cast to their
	/// types.
	/// </summary>
	static LevelInfoCollection levelData() { return (LevelInfoCollection)PersistentData.getCollection("LevelInfoCollection"); }
	static ObjectiveCollection questData() { return (ObjectiveCollection)PersistentData.getCollection("ObjectiveCollection"); }

	/// <summary>
	/// A null parent leaves the object at the root; the tag is set only when given.
	/// </summary>
	static GameObject make(string name, Transform parent = null, string tag = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		if (tag != null) go.tag = tag;
		return go;
	}

	static T make<T>(string name, Transform parent = null, string tag = null) where T : Component {
		return make(name, parent, tag).AddComponent<T>();
	}

	// A UI object: it has a RectTransform.
	static T ui<T>(string name, Transform parent) where T : Component {
		GameObject go = make(name, parent);
		go.AddComponent<RectTransform>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Reaches private and inherited fields through Commands.field; the name must exist on the type
	/// or a base, otherwise field returns null and the call throws.
	/// </summary>
	static void set(object target, string field, object value) {
		Commands.field(target.GetType(), field).SetValue(target, value);
	}

	/// <summary>
	/// Reads a field the same way and casts it to T, so T must match the stored value.
	/// </summary>
	static T get<T>(object target, string field) {
		return (T)Commands.field(target.GetType(), field).GetValue(target);
	}

	// Fills each named field of c with a new UI child of the field's type, named after it (a Graphic is an Image, an array holds one).
	static void parts(Component c, Transform parent, params string[] fields) {
		foreach (string name in fields) {
			FieldInfo f = Commands.field(c.GetType(), name);
			// For an array field the element type is made: a field of type Image[] named icons
			// gets one child icons with an Image, and the field holds a one-element array.
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Graphic is abstract, so an Image is added where a field is typed Graphic.
			Component part = ui<RectTransform>(name, parent).gameObject.AddComponent(type == typeof(Graphic) ? typeof(Image) : type);
			Array one = Array.CreateInstance(type, 1);
			one.SetValue(part, 0);
			f.SetValue(c, f.FieldType.IsArray ? one : part);
		}
	}

	/// <summary>
	/// Makes count children named name-1 to name-count, so row("fur", t, 5, ...) gives fur-1 to
	/// fur-5, and returns what add gives for each, in order.
	/// </summary>
	static T[] row<T>(string name, Transform parent, int count, Func<GameObject, T> add) {
		T[] items = new T[count];
		for (int i = 0; i < count; i++) items[i] = add(make(name + "-" + (i + 1), parent));
		return items;
	}

	static Sprite blank(string name = "blank") {
		// A 4 by 4 texture covering its whole rect, pivot at zero, named as asked.
		Sprite s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
		s.name = name;
		return s;
	}

	/// <summary>
	/// Host.MakePrefab runs build; this returns the T on the object it gives back.
	/// </summary>
	static T prefab<T>(Func<GameObject> build) where T : Component {
		return Host.MakePrefab(build).GetComponent<T>();
	}

	/// <summary>
	/// A prefab holding only the given component types, built by the GameObject constructor.
	/// </summary>
	static GameObject prefab(string name, params Type[] components) {
		return Host.MakePrefab(() => new GameObject(name, components));
	}

	// A thing the hero can touch, with its collider.
	static GameObject thing(string name, Transform parent, float x, bool trigger, string tag = null) {
		GameObject go = make(name, parent, tag);
		go.transform.position = new Vector3(x, 0, 0);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Collider2D>().isTrigger = trigger;
		return go;
	}

	static void levelSelector() {
		// ProgressManager is one of the managers kept() adds, so a live ProgressManager.script is
		// taken to mean the kept objects already exist and are not built twice.
		if (ProgressManager.script == null) kept();

		LevelInfoCollection levels = levelData();
		int count = levels.list.Count;
		CamScroller scroller = make<CamScroller>("camera-map");
		scroller.gameObject.AddComponent<Camera>();
		// Items sit at y = 10 × place, so 10 × count is the top of the camera's scroll, 10 above
		// the last level.
		scroller.maxY = 10 * count;

		LevelSelector selector = make<LevelSelector>("levelselector");
		selector.lockedColor = Color.grey;
		selector.unlockedColor = Color.white;
		selector.clearedColor = Color.yellow;
		selector.camScroller = scroller;
		for (int i = 0; i < count; i++) {
			LSLevelItem item = mapItem<LSLevelItem>("level-" + (i + 1), selector.transform, i, count);
			item.allClearedMark = make("all-cleared", item.transform);
			item.allClearedMark.SetActive(false);
			// Each level links to the next: item i is added to the linkedItems of item i - 1,
			// forming one chain from level 1 to the last.
			if (i > 0) selector.levelSelectorItems[i - 1].linkedItems.Add(item);
			selector.levelSelectorItems.Add(item);
		}

		// The lock gate stands on the path before the last level.
		LSLockItem gate = mapItem<LSLockItem>("lock-1", selector.transform, count - 1.5f, count);
		gate.requirement = 3;
		gate.lockLine = make<LockLine>("lock-line", gate.transform);
		gate.lockLine.speed = 1;
		gate.lockLine.rotationAmount = 10;
		gate.gameObject.AddComponent<StartAds>();
		LSitem beforeGate = selector.levelSelectorItems[count - 2];
		// Splices the gate into the chain: the links of the level before the gate move to the
		// gate, and that level then links only to the gate.
		gate.linkedItems.AddRange(beforeGate.linkedItems);
		beforeGate.linkedItems.Clear();
		beforeGate.linkedItems.Add(gate);
		selector.levelLockItems.Add(gate);

		TextEffectItemContinous title = make<TextEffectItemContinous>("title");
		title.gameObject.AddComponent<ParticleSystem>();
		title.text = "illi";
		title.lifeTime = new Vector2(0.5f, 1);
		title.startSize = new Vector2(0.05f, 0.1f);

		make<StartLevelFirstTime>("start-level-first-time");
		make<OverlayChanceManager>("overlay-chance");
		PushAfterTime push = make<PushAfterTime>("push");
		push.pushHourDelay = 24;
		push.title = "illi";
	}

	static T mapItem<T>(string name, Transform parent, float place, int count) where T : LSitem {
		T item = make<T>(name, parent);
		// Place 0 gives y 0 and scrollRatio 0, and the last level (count - 1) gives 1; with count
		// 10 the gate at 8.5 gives 8.5 / 9.
		item.transform.position = new Vector3(0, 10 * place, 0);
		item.scrollRatio = place / (count - 1);
		item.icon = make<SpriteRenderer>("icon", item.transform);
		// Every item but the last level gets a link line, the gate included.
		if (place < count - 1) item.linkLine = make<SpriteRenderer>("link-line", item.transform);
		return item;
	}

	static void level(string scene) {
		make<Camera>("camera");
		make<FixZEverywhere>("fix-z");
		make<LevelManager>("level-manager");

		Entrance entrance = make<Entrance>("entrance", null, "entrance");
		entrance.gameObject.AddComponent<Collider2D>().isTrigger = true;
		make<SpriteMask>("mask", entrance.transform).material = new Material();
		GameObject illi = hero();
		// The hero starts inside the entrance: the physics reports that contact on the first step.
		Action inside = null;
		// The handler first removes itself so it runs on one frame only, and reports the contact
		// only if both objects still exist then.
		inside = () => { Host.frame -= inside; if (illi && entrance) Host.Contact(illi, entrance.gameObject, true); };
		Host.frame += inside;

		Transform platforms = make("Platforms").transform;
		// The platform sits under the Platforms object; its position is set after thing places it,
		// to (0, -1, 1).
		thing("platform", platforms, 0, false).transform.position = new Vector3(0, -1, 1);
		// Along x: spikes 4, food 5, laser 6, flipper 7, speedpatch 8, rubble 9, exit 10, with the
		// bounds at 0.
		thing("spikes", null, 4, true).AddComponent<Danger>().type = Danger.TYPES.SPIKES;
		thing("laser", null, 6, true).AddComponent<Danger>().type = Danger.TYPES.LASER;
		thing("bounds", null, 0, true).AddComponent<Danger>().type = Danger.TYPES.BOUNDS;
		// Pickups sit at x 1 to 3, one unit up.
		for (int i = 1; i <= 3; i++) pickup("pickup-" + i, i);
		thing("food", null, 5, true).AddComponent<Food>().gameObject.AddComponent<Rigidbody2D>();
		thing("flipper", null, 7, true, "flipper");
		thing("speedpatch", null, 8, true, "speedpatch");
		// The rubble is the only thing here with a solid collider; its pieces come from a prefab.
		thing("rubble", null, 9, false, "rubble").AddComponent<BreakapartEffect>().pieces = new[] { prefab("piece", typeof(Rigidbody2D), typeof(SpriteRenderer)) };
		thing("exit", null, 10, true, "exit");

		IlliObjectives objectives = make<IlliObjectives>("objectives");
		// Only this scene's quests get an objective holder, named by the quest id.
		foreach (ObjectiveDTO quest in questData().getCollectionBySceneName(scene).list) {
			GameObject holder = make(quest.id, objectives.transform);
			foreach (string condition in quest.id.Split('_')) holder.AddComponent(conditions[condition]);
			// Objective is added after its condition components on the same object.
			Objective objective = holder.AddComponent<Objective>();
			objective.sceneName = scene;
			objective.id = quest.id;
			objective.objectiveName = quest.objectiveName;
			objective.objectiveDescription = quest.objectiveDescription;
		}

		effects();
	}

	static void pickup(string name, int place) {
		GameObject go = make(name);
		go.transform.position = new Vector3(place, 1, 0);
		go.AddComponent<CircleCollider2D>().isTrigger = true;
		// Artifact holds Outline, which holds outline-1 to outline-3; Particles sit beside
		// Artifact.
		Transform artifact = make<MeshRenderer>("Artifact", go.transform).transform;
		Transform outline = make<MeshRenderer>("Outline", artifact).transform;
		row("outline", outline, 3, g => g.AddComponent<MeshRenderer>());
		make<ParticleSystem>("Particles", go.transform);
		go.AddComponent<PickupAnimation>();
		go.AddComponent<Pickup>();
	}

	// The hero: its body under it is masked by the entrance; the parts its scripts find by field or name.
	static GameObject hero() {
		CharacterBunny illi = make<CharacterBunny>("illi", null, "Player");
		GameObject go = illi.gameObject;
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CircleCollider2D>().radius = 0.4f;
		go.AddComponent<AvarageSpeed>();
		Maskable maskable = go.AddComponent<Maskable>();
		go.AddComponent<BreakapartEffect>().pieces = new[] { prefab("piece", typeof(Rigidbody2D), typeof(SpriteRenderer)) };

		Spine spine = make<Spine>("spine", go.transform);
		BodyBase body = make<BodyBase>("body", go.transform);
		body.gameObject.AddComponent<SpriteRenderer>();
		maskable.addItem(body.transform);
		BodyFur fur = make<BodyFur>("fur", body.transform);
		fur.spine = spine;
		BodyFurPart[] furParts = row("fur", fur.transform, 5, g => g.AddComponent<BodyFurPart>());
		for (int i = 0; i < furParts.Length; i++) {
			// Five fur parts spread evenly: ratioX is 0, 0.25, 0.5, 0.75 and 1 for i from 0 to 4.
			furParts[i].ratioX = i / 4f;
			furParts[i].ratioY = 1;
			furParts[i].gameObject.AddComponent<SpriteRenderer>();
		}
		CharacterDecal decal = make<CharacterDecal>("decal", body.transform);
		decal.gameObject.AddComponent<MeshRenderer>();
		decal.curveYoyo = AnimationCurve.EaseInOut(0, 0, 1, 1);
		decal.color1 = new Color(0.4f, 0.8f, 1, 1);
		decal.color2 = Color.white;

		HornLights lights = make<HornLights>("horns", go.transform);
		lights.lightMaterial = new Material();
		lights.colors = new[] { Color.white, Color.cyan, Color.green, Color.yellow, Color.magenta, Color.red };
		set(lights, "_character", illi);
		parts(lights, lights.transform, "leftHornTip", "rightHornTip", "leftHornSpriteLight", "rightHornSpriteLight", "leftLight", "rightLight");
		// Each side light follows its horn tip through WorldOffsetFromPoint.
		lights.leftLight.gameObject.AddComponent<WorldOffsetFromPoint>().point = lights.leftHornTip.transform;
		lights.rightLight.gameObject.AddComponent<WorldOffsetFromPoint>().point = lights.rightHornTip.transform;

		PlayerAnimation animation = make<PlayerAnimation>("head", go.transform);
		animation.gameObject.AddComponent<Animator>();
		animation.gameObject.AddComponent<ParticleInstantiator>().particlesPrefab = prefab("death-particles", typeof(ParticleSystem));
		make("character-mouth-1", animation.transform);
		set(animation, "_character", illi);
		animation.spine = spine;
		animation.bodyBase = body;
		animation.bodyFur = fur;
		animation.decal = decal;
		animation.lights = lights;
		animation._objectiveParticles = make<ParticleSystem>("objective-particles", animation.transform);
		// The animation and the hero point at each other: _character on one side, _animation on
		// the other.
		illi._animation = animation;
		return go;
	}

	// The scene effects: a spike wall, fills, and the art's small motions.
	static void effects() {
		SpikeWall wall = make<SpikeWall>("spike-wall");
		// The wall stands at x 12, past the exit at 10, with its end 2 above.
		wall.transform.position = new Vector3(12, 0, 0);
		set(wall, "_spikes", new[] { prefab("spike-1", typeof(SpriteRenderer)), prefab("spike-2", typeof(SpriteRenderer)) });
		GameObject end = make("end", wall.transform);
		end.transform.position = new Vector3(12, 2, 0);
		set(wall, "_end", end);

		FillScaler fills = make<FillScaler>("fills");
		fills.scalableFills = new List<ScalableFill>();
		fills.containerSize = new Vector2(10, 1);
		// Three fill sections of 0.3 each; the third also carries a DetailFillScaler with two
		// parts of 0.5.
		ScalableFill[] sections = row("fill", fills.transform, 3, g => g.AddComponent<ScalableFill>());
		foreach (ScalableFill section in sections) {
			section.fillPercentage = 0.3f;
			section.addedToHierarchy = true;
			section.gameObject.AddComponent<SpriteRenderer>();
		}
		DetailFillScaler detail = sections[2].gameObject.AddComponent<DetailFillScaler>();
		detail.scalableFills = new List<ScalableFill>();
		detail.containerSize = new Vector2(3, 1);
		foreach (ScalableFill part in row("detail", detail.transform, 2, g => g.AddComponent<ScalableFill>())) part.fillPercentage = 0.5f;

		SoarEffect soar = make<SpriteRenderer>("soar").gameObject.AddComponent<SoarEffect>();
		soar.amount = new Vector3(0, 0.2f, 0);
		make<PunchMove>("punch");
		make<MeshRenderer>("tint").gameObject.AddComponent<MeshMaterialColor>().tintColor = Color.cyan;
		AudioSource music = make<AudioSource>("music", make("sounds").transform);
		set(music.gameObject.AddComponent<RemoveSoundSmoothlyOnSceneChange>(), "_curve", AnimationCurve.EaseInOut(0, 0, 1, 1));
		make<Mon>("mon");

		Transform masked = make("mask-example").transform;
		// Two transforms, turning-1 and turning-2: the first turns clockwise and is scaled, the
		// second turns counterclockwise and moves between x -1 and 1.
		Transform[] turning = row("turning", masked, 2, g => g.transform);
		SpriteMaskExample06Rotator rotator = masked.gameObject.AddComponent<SpriteMaskExample06Rotator>();
		rotator.clockwise = new[] { turning[0] };
		rotator.counterclockwise = new[] { turning[1] };
		masked.gameObject.AddComponent<SpriteMaskExample06Scaller>().target = turning[0];
		SpriteMaskExample06Translator translator = masked.gameObject.AddComponent<SpriteMaskExample06Translator>();
		translator.target = turning[1];
		translator.min = new Vector2(-1, 0);
		translator.max = new Vector2(1, 0);
	}
}

// The objects that the first scene holds and keeps across loads: the managers, the HUD, the UI camera and every dialog prefab.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>
	/// Builds the objects kept across loads; levelSelector calls it only while
	/// ProgressManager.script is null. The managers object is marked DontDestroyOnLoad, and the
	/// transition layer and UI camera are its children, so they stay with it.
	/// </summary>
	static void kept() {
		GameObject managers = make("managers");
		UnityEngine.Object.DontDestroyOnLoad(managers);
		managers.AddComponent<AudioSource>();
		foreach (Type manager in new[] { typeof(Levels), typeof(ProgressManager), typeof(ShopManager), typeof(StaminaManager), typeof(SessionData), typeof(Pause),
			typeof(PerformanceDetect), typeof(AnalyticsManager), typeof(AchievementsManager), typeof(Retention), typeof(PowerUpsManager), typeof(InterstitialTimer) }) {
			managers.AddComponent(manager);
		}

		// Each clip carries only its name and no sound data.
		SoundEffects sounds = managers.AddComponent<SoundEffects>();
		foreach (string sound in new[] { "die-1", "objective-complete-realtime-1", "pop-1", "pop-2", "stone-collect-1", "stone-collect-2", "stone-collect-3" }) {
			sounds.clips.Add(new AudioClip { name = sound });
		}

		TextEffect text = managers.AddComponent<TextEffect>();
		text.item = textItem("text-item");
		text.item2 = textItem("text-item-2");
		// One blank sprite per character, named by it: 26 letters, 10 digits and two marks give
		// 38, added in that order.
		foreach (char letter in "abcdefghijklmnopqrstuvwxyz0123456789!?") text.letters.Add(blank(letter.ToString()));

		ScreenManager screens = managers.AddComponent<ScreenManager>();
		screens.transitionLayer = make<SpriteRenderer>("transition", managers.transform).gameObject.AddComponent<TransitionLayer>();

		Camera camera = make<Camera>("camera-ui", managers.transform);
		camera.gameObject.AddComponent<AudioListener>();
		camera.gameObject.AddComponent<MainAudioListener>();

		// dialogs fills this OverlayManager's prefab list, one entry per dialog type.
		dialogs(managers.AddComponent<OverlayManager>());
		hud();
	}

	static TextEffectItem textItem(string name) {
		// The lambda builds the object; prefab hands it to Host.MakePrefab and returns its
		// TextEffectItem.
		return prefab<TextEffectItem>(() => {
			TextEffectItem item = new GameObject(name, typeof(ParticleSystem)).AddComponent<TextEffectItem>();
			item.lifeTime = new Vector2(0.5f, 1);
			item.startSize = new Vector2(0.05f, 0.1f);
			item.velX = new Vector2(-0.2f, 0.2f);
			return item.gameObject;
		});
	}

	// The HUD: a top and a bottom bar holding the buttons that UIBasicStats shows by screen.
	static void hud() {
		UIBasicStats hud = ui<UIBasicStats>("hud", null);
		// parts makes topCanvas and bottomCanvas as children of the HUD; each then gets a Canvas
		// of its own.
		parts(hud, hud.transform, "topCanvas", "bottomCanvas");
		foreach (PrimaryHUDSection bar in new[] { hud.topCanvas, hud.bottomCanvas }) bar.gameObject.AddComponent<Canvas>();
		Transform top = hud.topCanvas.transform, bottom = hud.bottomCanvas.transform;
		parts(hud, top, "settings", "objectivesCount", "energy", "energyTime");
		parts(hud, bottom, "restart", "back", "skip", "noAds");
		button(hud.settings, hud.onSettingsClick);
		button(hud.objectivesCount, hud.onObjectivesClick);
		button(hud.restart, hud.onRestartClick);
		button(hud.back, hud.useBackButton);
		button(hud.skip, hud.onSkipClick);
		button(hud.noAds, hud.onNoAdsClick);
		set(hud, "_buttonStamina", button(hud.energy, hud.onStaminaClick));
		UITextToIAPPrice price = ui<Text>("price", hud.noAds).gameObject.AddComponent<UITextToIAPPrice>();
		price.shopId = "eternal_energy";

		// The Text and the UIObjectivesDisplay both go on the objectivesCount object, which
		// already has the Button added above.
		hud.objectivesCount.gameObject.AddComponent<Text>().gameObject.AddComponent<UIObjectivesDisplay>();
		UIStaminaDisplay stamina = hud.energy.gameObject.AddComponent<UIStaminaDisplay>();
		stamina.text = ui<Text>("stamina", hud.energy);
		parts(stamina, hud.energy, "_eternalEnergy", "_retentionTimer", "_energyIcon");
		// The eternal energy mark starts hidden.
		get<Image>(stamina, "_eternalEnergy").gameObject.SetActive(false);
		ui<Text>("Text", hud.energyTime);
		hud.energyTime.gameObject.AddComponent<UITimeDisplay>();

		UICoinsDisplay coins = ui<UICoinsDisplay>("coins", top);
		coins.text = coins.gameObject.AddComponent<Text>();
		button(coins.transform, hud.onCoinsClick);

		UIWingExpander wings = top.gameObject.AddComponent<UIWingExpander>();
		parts(wings, top, "leftWing", "rightWing");
		// The wings start collapsed and widen to endWidth.
		wings.leftWing.sizeDelta = wings.rightWing.sizeDelta = new Vector2(0, wings.leftWing.sizeDelta.y);
	}

	/// <summary>
	/// Adds a Button to the component's own object with click as a listener, and returns the
	/// Button.
	/// </summary>
	static Button button(Component on, UnityEngine.Events.UnityAction click) {
		Button b = on.gameObject.AddComponent<Button>();
		b.onClick.AddListener(click);
		return b;
	}

	// A dialog prefab: the Overlay on the root, a canvas with its parts, a transition layer, a box for an OverlayBox, a title and content for an alert.
	static void dialog<T>(OverlayManager manager, bool dismiss, Action<T, Transform> fill = null) where T : Overlay {
		// The lambda builds the dialog; its T component goes into the manager's prefab list.
		manager.prefabs.Add(prefab<T>(() => {
			GameObject root = make(typeof(T).Name);
			Transform canvas = ui<Canvas>("canvas", root.transform).transform;
			make<SpriteRenderer>("transition", root.transform).gameObject.AddComponent<ScreenTransition>();
			// The dismiss layer is created before the art, so it is the canvas's first child.
			if (dismiss) ui<FullscreenDismissOverlay>("dismiss", canvas);
			// Art drawn just in front of and just behind the dialog's canvas.
			make<SpriteRenderer>("front-art", canvas).gameObject.AddComponent<PutInFrontOfCanvas>();
			make<SpriteRenderer>("back-art", canvas).gameObject.AddComponent<PutBehindCanvas>();
			// The Overlay is added after its canvas and children exist, so the lines below can
			// fill it.
			T overlay = root.AddComponent<T>();
			if (overlay is OverlayBox box) box.contentBox = ui<Image>("box", canvas);
			// Uses the contentBox set by the line above when the alert is an OverlayBox, so its
			// title and content sit inside the box.
			if (overlay is OverlayAlert alert) parts(alert, alert.contentBox.transform, "title", "content");
			// fill gets the box of an OverlayBox and the canvas otherwise, so a box dialog's own
			// parts land inside its box.
			if (fill != null) fill(overlay, overlay is OverlayBox b ? b.contentBox.transform : canvas);
			return root;
		}));
	}

	/// <summary>
	/// One prefab per dialog type, added in this order; a dialog without fill has only the shared
	/// frame that dialog builds.
	/// </summary>
	static void dialogs(OverlayManager manager) {
		dialog<OverlayDead>(manager, false, (o, c) => {
			levelParts(o, c);
			set(o, "_collection", levelData());
			parts(o, c, "levelName", "dieText", "nextText", "objectivesText");
			o.nextText.text = "NEXT LEVEL";
			o.objectivesText.text = "QUESTS";
		});
		dialog<OverlayScore>(manager, false, (o, c) => {
			levelParts(o, c);
			parts(o, c, "levelCompleteScreen", "objectivesScreen");
			parts(o.objectivesScreen, o.objectivesScreen.transform, "title", "description");
			ui<Text>("complete", o.levelCompleteScreen.transform).text = "LEVEL COMPLETE";
			ui<DrawLineAnimated>("line", o.levelCompleteScreen.transform);
		});
		dialog<OverlaySkip>(manager, true);
		dialog<OverlayLevelInfo>(manager, true, (o, c) => {
			parts(o, c, "titleText", "levelNumberText", "objectivesUI", "playButton", "staminaTarget", "tip", "topLines", "bottomLines");
			panel(o.objectivesUI);
			o.playButton.gameObject.AddComponent<Image>();
			// The play button gets an Image and calls PayAndPlayLevel when clicked.
			o.playButton.onClick.AddListener(o.PayAndPlayLevel);
			set(o, "_freeSprite", blank());
		});
		dialog<OverlayEnergy>(manager, true, (o, c) => {
			parts(o, c, "_infiniteButton", "_adButton", "illiText");
			get<Button>(o, "_adButton").onClick.AddListener(o.GiveEnergy);
			StaminaRespondentImage image = ui<StaminaRespondentImage>("illi", c);
			parts(image, image.transform, "_image", "_imageText");
			set(image, "_images", new[] { blank(), blank(), blank(), blank() });
		});
		dialog<OverlayIncreaseEnergy>(manager, true);
		dialog<OverlayInfiniteIAP>(manager, true, (o, c) => {
			parts(o, c, "_buyButton", "_restoreButton");
			ui<Text>("price", c).gameObject.AddComponent<UITextToIAPPrice>().shopId = "eternal_energy";
		});
		dialog<OverlayCoinIAP>(manager, true, (o, c) => {
			parts(o, c, "defaultHeader", "youNeedOrbsHeader", "title");
			// The title's text is set here, [COINS] included, as written.
			get<Text>(o, "title").text = "YOU NEED [COINS] ORBS";
		});
		dialog<OverlayLoading>(manager, false);
		dialog<OverlaySettings>(manager, true, (o, c) => {
			parts(o, c, "settingsIcon", "_volumeSlider");
			// The volume slider calls onVolumeSlider on change; the slide command in Commands sets
			// a slider's value.
			get<Slider>(o, "_volumeSlider").onValueChanged.AddListener(o.onVolumeSlider);
		});
		dialog<OverlayHoldConfirm>(manager, true, (o, c) => {
			parts(o, c, "button");
			ui<Text>("Text", o.button.transform);
		});
		dialog<OverlayObjective>(manager, true);
		// The two app dialogs share the same three button fields.
		dialog<OverlayLikeOurApp>(manager, true, (o, c) => parts(o, c, "_rateButton", "_laterButton", "_neverButton"));
		dialog<OverlayRateOurApp>(manager, true, (o, c) => parts(o, c, "_rateButton", "_laterButton", "_neverButton"));
		dialog<OverlayChangeLightningsForAd>(manager, true, (o, c) => parts(o, c, "_adButton"));
		dialog<OverlayPowerUp>(manager, true);
	}

	// The parts of the death and score dialogs: level number, stamina mark, retry button and quest list.
	static void levelParts(OverlayLevel o, Transform canvas) {
		parts(o, canvas, "levelNumberText", "_staminaTarget", "_retryButtonBackground", "objectivesUI");
		panel(o.objectivesUI);
		set(o, "_levelInfo", levelData());
		set(o, "_objectivesCollection", questData());
		set(o, "_freeCircle", blank());
	}

	// Three quest lines, each with its check.
	static void panel(ObjectivesUIPanel panel) {
		// quest-1 to quest-3 and check-1 to check-3 are children of the panel, built in the same
		// order so texts[i] and checks[i] share an index.
		panel.texts = row("quest", panel.transform, 3, g => g.AddComponent<Text>());
		panel.checks = row("check", panel.transform, 3, g => g.AddComponent<Image>());
	}
}

// Turns one typed command into the engine's input (frames, taps, contacts, button clicks) and answers with what it did or saw.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Run takes one line of space-separated words: the first picks the command, the second (ARG) is
/// usually a spec such as TYPE.FIELD, and the answer is one string, empty for a blank line.
/// </summary>
public class Commands {
	/// <summary>
	/// With DeclaredOnly, GetField sees nothing inherited, so field() climbs BaseType itself, which
	/// also reaches private fields of base classes.
	/// </summary>
	const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

	public string Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return string.Empty;

		// Any exception below, from a bad number, a missing word or an unknown type or field,
		// becomes an "error: ..." answer, so the reading loop in Program goes on.
		try {
			string arg = words.Length > 1 ? words[1] : null;
			switch (words[0]) {
			case "wait":
				Host.RunSeconds(number(arg));
				return "waited " + arg + "s";
			case "tap":
				// The press and the release are one engine frame apart, so they land in different
				// frames.
				Host.MouseDown(Vector3.zero);
				Host.RunFrames(1);
				Host.MouseUp();
				return "tapped";
			case "touch":
			case "untouch":
				GameObject target = GameObject.Find(arg);
				if (target == null || Character.script == null) throw new Exception("no object " + arg + " or no hero here");
				// The last argument is true for touch and false for untouch; the answer adds "ed",
				// giving "touched" or "untouched".
				Host.Contact(Character.script.gameObject, target, words[0] == "touch");
				return words[0] + "ed " + arg;
			case "click":
				// A Button calls its listeners; another part takes the click itself (a level on the map).
				Button button = shown<Component>(arg).GetComponent<Button>();
				// The part is first taken as any Component; with no Button on its object, shown is
				// asked again for an IPointerClickHandler and throws if there is none either.
				if (button != null) button.onClick.Invoke();
				else shown<IPointerClickHandler>(arg).OnPointerClick(new PointerEventData(null));
				return "clicked " + arg;
			case "call":
				return call(arg, words.Length > 2 ? words[2] : null);
			case "press":
				// ButtonHold counts only between OnPointerDown and OnPointerUp, so press and
				// release are two commands and others, such as wait, can run in between.
				shown<ButtonHold>(arg).OnPointerDown(new PointerEventData(null));
				return "pressed " + arg;
			case "release":
				shown<ButtonHold>(arg).OnPointerUp(new PointerEventData(null));
				return "released " + arg;
			case "slide":
				// Needs a third word, as in slide TYPE.FIELD VALUE; without it words[2] throws and
				// the answer is an error.
				shown<Slider>(arg).value = number(words[2]);
				return arg + " = " + words[2];
			case "pause":
			case "resume":
				Host.SetPaused(words[0] == "pause");
				return words[0] + "d";
			case "show":
				return show();
			case "prefs":
				return PlayerPrefs.dump();
			}
			return "error: unknown command " + words[0];
		} catch (Exception e) {
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			// Reflection calls wrap what the called code throws in TargetInvocationException; the
			// loop above unwraps them so the answer shows the inner message.
			return "error: " + e.Message;
		}
	}

	static float number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// The live component of a type named as in src/ (first found, as Object.FindObjectOfType gives it).
	static Component live(string typeName) {
		Type type = typeof(Character).Assembly.GetType(typeName);
		if (type == null || !typeof(Component).IsAssignableFrom(type)) throw new Exception("unknown type " + typeName);
		Component found = UnityEngine.Object.FindObjectOfType(type) as Component;
		if (found == null) throw new Exception("no live " + typeName);
		return found;
	}

	/// <summary>
	/// The most derived match wins. Returns null when no class in the chain declares the name;
	/// shown turns that into an error, while Scenes.set and get need the field to exist.
	/// </summary>
	public static FieldInfo field(Type type, string name) {
		for (Type t = type; t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(name, ANY);
			if (f != null) return f;
		}
		return null;
	}

	// The part of type T held in TYPE.FIELD (or TYPE.FIELD[INDEX] of a list), which a player can reach only while it is shown.
	static T shown<T>(string spec) where T : class {
		// LevelSelector.levelSelectorItems[2] splits into LevelSelector, levelSelectorItems, 2 and
		// an empty last word, so names[2] is the index and the trailing word is ignored.
		string[] names = spec.Split('.', '[', ']');
		Component owner = live(names[0]);
		FieldInfo f = names.Length > 1 ? field(owner.GetType(), names[1]) : null;
		if (f == null) throw new Exception("unknown field " + spec);
		object value = f.GetValue(owner);
		if (names.Length > 2) value = ((IList)value)[int.Parse(names[2])];
		// Either the value is itself a T that is a Component, or it is a Component whose object
		// carries a T; anything else, null included, leaves part null.
		Component part = value as T as Component ?? (value as Component)?.GetComponent(typeof(T));
		if (part == null) throw new Exception(spec + " holds no " + typeof(T).Name);
		if (!part.gameObject.activeInHierarchy) throw new Exception(spec + " is not shown");
		return part as T;
	}

	static string call(string spec, string arg) {
		string[] names = spec.Split('.');
		Component owner = live(names[0]);
		int count = arg == null ? 0 : 1;
		// Takes the first public instance method, inherited ones included, named METHOD whose
		// required parameters are no more than the words given and whose total is at least that:
		// with ARG, (int a, bool b = false) fits and () does not. A spec without exactly one dot
		// finds nothing.
		MethodInfo m = names.Length != 2 ? null : owner.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(x => x.Name == names[1] && x.GetParameters().Count(p => !p.IsOptional) <= count && x.GetParameters().Length >= count);
		if (m == null) throw new Exception("unknown method " + spec);
		ParameterInfo[] ps = m.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++) {
			Type t = ps[i].ParameterType;
			// An ARG that names a field of the component passes that field's value.
			FieldInfo named = arg == null ? null : field(owner.GetType(), arg);
			// Parameters past the given words take their defaults. The given one is, in order of
			// preference: the value of an owner field named ARG, an enum member parsed ignoring
			// case, or ARG converted with invariant culture, such as "2" to int 2.
			args[i] = i >= count ? ps[i].DefaultValue : named != null ? named.GetValue(owner) : t.IsEnum ? Enum.Parse(t, arg, true) : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
		}
		object result = m.Invoke(owner, args);
		return m.ReturnType == typeof(void) ? "called " + spec : spec + " = " + result;
	}

	static string show() {
		StringBuilder report = new StringBuilder("scene: " + Application.loadedLevelName);
		if (Character.script != null) {
			// The first state in this list that isState accepts is shown; if none does,
			// FirstOrDefault gives null and the line reads "hero: , jumps".
			string[] states = { CharacterStates.ENTRANCE, CharacterStates.AWAITING_START_TAP, CharacterStates.PLAYING, CharacterStates.DYING, CharacterStates.EXITING };
			report.Append("\nhero: " + states.FirstOrDefault(Character.script.states.isState) + ", jumps " + Character.script.jumps + ", pickups " + Character.script.pickups);
		}
		report.Append("\nstamina: " + StaminaManager.script.Stamina);
		if (LevelSelector.script != null) {
			// Levels are numbered from 1; cleared is checked before unlocked, so a cleared level
			// reads only "cleared".
			report.Append("\nmap: " + string.Join(", ", LevelSelector.script.levelSelectorItems.Select((item, i) => "level " + (i + 1) + (item.isCleared() ? " cleared" : item.isUnlocked() ? " unlocked" : " locked"))));
			report.Append(string.Concat(LevelSelector.script.levelLockItems.Select(gate => ", " + gate.name + (gate.isCleared() ? " open" : " closed"))));
		}
		foreach (PushMessageDTO push in LocalPushManager.getSystem().GetPushMessages().Values) {
			report.Append("\nreminder: " + push.title + ": " + push.message + ", in " + push.delayInSeconds + "s");
		}
		report.Append("\ndialogs:");
		foreach (Overlay o in UnityEngine.Object.FindObjectsOfType<Overlay>()) {
			if (o.isOpen()) report.Append(" " + o.GetType().Name);
		}
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) {
			// Line breaks become spaces so each text stays on one report line.
			if (t.enabled && !string.IsNullOrEmpty(t.text)) report.Append("\ntext " + t.name + ": " + t.text.Replace("\n", " "));
		}
		return report.ToString();
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Writes short texts as particle letters (TextEffectItem) from one sprite per letter.
/// </summary>
public class TextEffect : Manager<TextEffect> {
	public TextEffectItem item;
	public TextEffectItem item2;
	// Each sprite is named after the letter it draws.
	public List<Sprite> letters = new List<Sprite>();
	public string[] deathSentences = { "ouch", "oops", "not again", "bye" };

	/// <summary>
	/// A null prefab writes with the default item.
	/// </summary>
	public TextEffectItem write (string text, TextEffectItem prefab) {
		var ret = Instantiate(prefab != null ? prefab : item);
		ret.text = text;
		ret.textEffect = this;
		return ret;
	}

	public string getRndSentenceDeath () {
		return deathSentences[Random.Range(0, deathSentences.Length)];
	}

	/// <summary>
	/// Characters without a letter sprite are left out.
	/// </summary>
	public Sprite[] getSentenceSprites (string text) {
		var ret = new List<Sprite>();
		foreach (var c in text) {
			var letter = letters.Find(sprite => sprite.name == c.ToString());
			if (letter != null) {
				ret.Add(letter);
			}
		}

		return ret.ToArray();
	}
}

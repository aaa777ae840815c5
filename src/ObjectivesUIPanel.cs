using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists a level's quests, one text a quest, with a check on those already cleared.
/// </summary>
public class ObjectivesUIPanel : MonoBehaviour {
	public Text[] texts;
	public Image[] checks;

	[HideInInspector]
	public int remainingObjectives;

	/// <summary>
	/// Slots beyond the level's quests are hidden.
	/// </summary>
	public void UpdateObjectives(ObjectiveCollection collection, int levelId) {
		remainingObjectives = 0;
		for (int i = 0; i < texts.Length; i++) {
			bool used = i < collection.list.Count;
			texts[i].gameObject.SetActive(used);
			checks[i].gameObject.SetActive(false);
			if (!used) continue;

			ObjectiveDTO quest = collection.list[i];
			texts[i].text = quest.objectiveDescription;
			bool cleared = ProgressManager.script.objectiveProgress.isObjectiveCleared(levelId, quest.id);
			checks[i].gameObject.SetActive(cleared);
			if (!cleared) remainingObjectives++;
		}
	}

	public void show(float time, float delay) {
		foreach (Graphic graphic in GetComponentsInChildren<Graphic>()) {
			Color c = graphic.color;
			c.a = 0;
			graphic.color = c;
			graphic.DOFade(1, time).SetDelay(delay);
		}
	}
}

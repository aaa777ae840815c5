/*
 * Keeps a Text showing the number of cleared objectives. It redraws on every objective update and
 * unsubscribes on destroy, so the manager does not call into a destroyed object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIObjectivesDisplay : MonoBehaviour
{
	private Text _txtRef;
	
	public void Awake()
	{
		_txtRef = GetComponent<Text>();
	    
		ProgressManager.script.objectiveProgress.onObjectiveUpdated += updateObjectivesCleared;
		
		refreshText();
	}

	public void OnDestroy()
	{
		ProgressManager.script.objectiveProgress.onObjectiveUpdated -= updateObjectivesCleared;
	}
	
	/// <summary>
	/// The dto is ignored; the count is always read fresh from the manager.
	/// </summary>
	private void updateObjectivesCleared(ProgressDto dto)
	{
		refreshText();
	}
	
	private void refreshText()
	{
		_txtRef.text = ProgressManager.script.objectiveProgress.numOfClearedObjectives().ToString();
	}
}

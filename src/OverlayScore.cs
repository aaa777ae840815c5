/*
 * Runs the end-of-level overlay in two phases: first it plays the completed objectives, then it
 * swaps to the level complete screen. open subscribes to the objectives screen's finished event
 * and starts playback. When that event fires, ShowScoreScreen unsubscribes, hides the objectives
 * and shows the score screen. Until then, background clicks skip ahead.
 */
using UnityEngine;

public class OverlayScore : OverlayLevel
{
    public LevelCompleteScreen levelCompleteScreen;
    public ObjectivesScreen objectivesScreen;
    /// <summary>
    /// Set once the objectives phase ends; after that, BackgroundClick has no effect.
    /// </summary>
    private bool _objectivesShown;


    public override void open()
    {
        base.open();
        levelCompleteScreen.gameObject.SetActive(false);
        objectivesScreen.onObjectivesShown += ShowScoreScreen;
        objectivesScreen.ShowCompletedObjectives();
    }

    void ShowScoreScreen()
    {
        _objectivesShown = true;
        objectivesScreen.onObjectivesShown -= ShowScoreScreen;
        objectivesScreen.gameObject.SetActive(false);
        levelCompleteScreen.gameObject.SetActive(true);
        levelCompleteScreen.show();
    }

    public void BackgroundClick()
    {
        if (!_objectivesShown)
        {
            objectivesScreen.SkipToNextObjective();
        }
    }

    /// <summary>
    /// base.close is not called here; closing always sends the player back to the level selector.
    /// </summary>
    public override void close()
    {
        Debug.Log("Going back to levelselector");
        ScreenManager.script.gotoSelector(true);
    }
	
}

/*
 * An overlay box that notifies its listeners that the level was skipped and then closes.
 */
using UnityEngine.UI;

public class OverlaySkip : OverlayBox
{
	public delegate void LevelSkipped();
	public OverlaySkip.LevelSkipped onLevelSkipped;

	public void SkipLevel()
	{
        if (onLevelSkipped != null)
        {
            onLevelSkipped();
        }

        // close runs whether or not anyone subscribed to onLevelSkipped.
        close();
	}
}

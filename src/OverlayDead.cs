/*
 * Level-failure overlay that shows a random death line for the hazard type, the level name and the
 * objective status, and turns "next" into a skip offer while the level is not completed. Its
 * PlayNext sends uncompleted levels through an OverlaySkip dialog, and continues through
 * OverlayLevel.PlayNext only once that dialog reports a skip. Its close returns to the level
 * selector.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OverlayDead : OverlayLevel
{
    [SerializeField] private LevelInfoCollection _collection;
    
    public Text levelName;
    public Text dieText;
    public Text nextText;
    public Text objectivesText;

    private string[] boundsDieText = new string[]
    {
        "ILLI MISSED THE PLATFORM",
        "ILLI FELL INTO NOTHINGNESS",
        "ILLI SLEEPS IN THE ABYSS",
        "ILLI SLIPPED AND HIS FATE WAS CRUEL",
        "ILLI HAS LEFT THE STAGE", 
    };
    
    private string[] lasersDieText = new string[]
    {
        "ILLI IS SENSITIVE TO LASER",
        "ILLI FEELS A BIT DISSOLVED",
        "ILLI GOT TRIMMED BY THE LASER", 
    };
    
    private string[] spikesDieText = new string[]
    {
        "ILLI DOES NOT LIKE POINTY THINGS",
        "ILLI FOUND A SHARP POINT",
        "ILLI GOT PIERCED",
        "ILLI HAD A PUNCTURE", 
    };

    public void SetDieText(Danger.TYPES type)
    {
        switch (type)
        {
            case Danger.TYPES.BOUNDS:
                // Random.Range with ints excludes the upper bound, so any index from 0 to Length-1
                // can be picked; hazard types other than these three leave the text unchanged.
                this.dieText.text = boundsDieText[UnityEngine.Random.Range(0, boundsDieText.Length)];
                break;
            case Danger.TYPES.LASER:
                this.dieText.text = lasersDieText[UnityEngine.Random.Range(0, lasersDieText.Length)];
                break;
            case Danger.TYPES.SPIKES:
                this.dieText.text = spikesDieText[UnityEngine.Random.Range(0, spikesDieText.Length)];
                break;
        }
    }

    public override void open()
    {
        // Base open refreshes the objectives and sets remainingObjectives, which the check below
        // reads.
        base.open();
        if (remainingObjectives == 0)
        {
            objectivesText.text = "ALL QUESTS COMPLETED";
        }

        int levelId = Manager<Levels>.script.getIdForLevel(Application.loadedLevelName);
        bool levelComplete = ProgressManager.script.levelProgress.isLevelCompleted(levelId);
        if (!levelComplete)
        {
            nextText.text = "SKIP LEVEL";
        }
        
        LevelInfoDTO levelInfoDto = _collection.getItemById(Application.loadedLevelName, "LevelInfo");
        levelName.text = levelInfoDto.levelName;
        
        // Free levels cost no stamina, so the stamina target is hidden.
        if (levelInfoDto.isFree)
        {
            _staminaTarget.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces the base close: it sends the player to the level selector instead of fading out and
    /// destroying, and detaches from any pending skip dialog.
    /// </summary>
    public override void close()
    {
        ScreenManager.script.gotoSelector();
        
        if (_skipOverlay != null)
        {
            _skipOverlay.onLevelSkipped -= LevelSkipped;    
        }
    }
    
    public override void animateOpen()
    {
        // The OverlayLevel animation only shows the objectives panel, so the show-hide children
        // and the lines are started here.
        base.animateOpen();

        IShowHidable[] showObjs = GetComponentsInChildren<IShowHidable>();
        
        foreach (var showable in showObjs)
        {
           showable.Show();
        }
        
        animateLinesIn();
    }
    
    private OverlaySkip _skipOverlay = null;
    public override void PlayNext()
    {
        int levelId = Manager<Levels>.script.getIdForLevel(Application.loadedLevelName);
        bool levelComplete = ProgressManager.script.levelProgress.isLevelCompleted(levelId);
        if (!levelComplete)
        {
            // Opens at most one skip dialog at a time, and none after a retry or continue has
            // started.
            if (!_hasClickRetry && _skipOverlay == null)
            {
                AnalyticsManager.script.trackEvent("overlay:dead:skip");
                _skipOverlay = OverlayManager.script.GetOverlay<OverlaySkip>();
                _skipOverlay.onLevelSkipped += LevelSkipped;
                OverlayManager.script.AddOverlay(_skipOverlay);
            }
        }
        else
        {
            base.PlayNext();
            AnalyticsManager.script.trackEvent("overlay:dead:continue");
        }
    }

    private void LevelSkipped()
    {
        _skipOverlay.onLevelSkipped -= LevelSkipped;
        // Calls the OverlayLevel version directly, bypassing the completion check above that would
        // reopen the dialog; the field is cleared so a later PlayNext can ask again.
        base.PlayNext();
        _skipOverlay = null;
    }
}

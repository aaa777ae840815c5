/*
 * Shared end-of-level overlay that shows the level number and objectives and handles retry and
 * play-next. Retrying may first wait for an interstitial ad, then spends one stamina on a paid
 * level before reloading. Play-next checks the next level's cost and either returns to the
 * selector, or opens the energy dialog and repeats the action when that dialog closes with
 * stamina. _hasClickRetry latches once either action commits, so later clicks are ignored.
 */
using ElsaRex.Utilities;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public abstract class OverlayLevel : Overlay
{
    public Text levelNumberText;
    /// <summary>
    /// Set when a reload or selector transition is committed; from then on both RetryLevel and
    /// PlayNext return at once.
    /// </summary>
    protected bool _hasClickRetry;
    
    [SerializeField] private LevelInfoCollection _levelInfo;
    private OverlayEnergy _overlayEnergy;
    [FormerlySerializedAs("staminaTarget")] [SerializeField] protected Transform _staminaTarget;
    [SerializeField] private Image _retryButtonBackground;
    [SerializeField] private Sprite _freeCircle;
    
    public ObjectivesUIPanel objectivesUI;


    [SerializeField] private ObjectiveCollection _objectivesCollection;

    protected int remainingObjectives;
    
    public override void Awake()
    {
        base.Awake();
        // Level ids are shown one higher, so id 4 displays as "5".
        int levelId = Manager<Levels>.script.getIdForLevel(Application.loadedLevelName) + 1;
        levelNumberText.text = levelId.ToString();
        
        LevelInfoDTO levelInfoDto = _levelInfo.getItemById(Application.loadedLevelName, "LevelInfo");
        if (levelInfoDto.isFree)
        {
            _retryButtonBackground.sprite = _freeCircle;
        }
    }

    public void SetObjectives()
    {
        int levelId = Manager<Levels>.script.getIdForLevel(Application.loadedLevelName);
        objectivesUI.UpdateObjectives(_objectivesCollection.getCollectionBySceneName(Application.loadedLevelName),
            levelId);
    }

    public override void open()
    {
        SetObjectives();
        // Read after SetObjectives so that subclasses see this level's count during open.
        remainingObjectives = objectivesUI.remainingObjectives;
        base.open();
    }
    
    public override void animateOpen()
    {
        // Replaces the base fade: only the objectives panel is shown, with showTime and 0.5 passed
        // to it.
        objectivesUI.show(showTime, .5f);
    }

    public void RetryLevel()
    {
        if (_hasClickRetry) return;
        
        if(Manager<InterstitialTimer>.script.ShouldShowAd())
        {
            // ReloadScene runs when the ad reports done, and detaches itself so the next ad does
            // not trigger another reload.
            Manager<InterstitialTimer>.script.OnAdDone += ReloadScene;
            Manager<InterstitialTimer>.script.ShowAdIfTimerIsDone();
        }
        else
        {
            ReloadScene();
        }
    }

    private void ReloadScene()
    {
        // Removing a handler that is not attached does nothing, as on the no-ad path.
        Manager<InterstitialTimer>.script.OnAdDone -= ReloadScene;
        
        LevelInfoDTO info = _levelInfo.getItemById(Application.loadedLevelName, "LevelInfo");
        // A level that is not free costs one stamina; with none the energy dialog opens instead.
        if (info != null && (info.isFree || StaminaManager.script.HasStamina(1)))
        {
            if (!info.isFree)
                StaminaManager.script.useStamina(MathUtils.getForceFromAngle(Random.value*360f, Random.value*3f), 1);
            _hasClickRetry = true;
            // The reload follows after 0.2 s; the flag set just before stops repeated clicks from
            // scheduling another.
            Invoke("delayedReload", 0.2f);
            return;
        }
        _overlayEnergy = OverlayManager.script.GetOverlay<OverlayEnergy>();
        _overlayEnergy.onClosed += onEnergyOverlayCloseRetry;
        OverlayManager.script.AddOverlay(_overlayEnergy);
    }
    
    public override void OnDestroy()
    {
        base.OnDestroy();
        
        if (_overlayEnergy != null)
        {
            // Either handler may be attached, depending on which action opened the energy dialog.
            _overlayEnergy.onClosed -= onEnergyOverlayCloseNext;
            _overlayEnergy.onClosed -= onEnergyOverlayCloseRetry;
        }
    }

    public virtual void PlayNext()
    {
        if(_hasClickRetry)
            return;

        // The next level's info dialog spends its stamina; with none the energy dialog opens first.
        LevelInfoDTO next = _levelInfo.getItemById(Manager<Levels>.script.getSceneNameByLevelId(Manager<Levels>.script.getIdForLevel(Application.loadedLevelName) + 1), "LevelInfo");
        // A null next-level record skips the stamina check.
        if (next != null && !next.isFree && !StaminaManager.script.HasStamina(1))
        {
            _overlayEnergy = OverlayManager.script.GetOverlay<OverlayEnergy>();
            _overlayEnergy.onClosed += onEnergyOverlayCloseNext;
            OverlayManager.script.AddOverlay(_overlayEnergy);
            return;
        }

        // Records the current level's id before the selector loads.
        SessionData.script.autoPlayLevel = Manager<Levels>.script.getIdForLevel(Application.loadedLevelName);
        
        _hasClickRetry = true;
        ScreenManager.script.gotoSelector();
    }

    private void onEnergyOverlayCloseRetry(UIComponent overlay)
    {
        _overlayEnergy.onClosed -= onEnergyOverlayCloseRetry;
        
        // Closing the dialog without energy drops the retry instead of reopening it.
        if (StaminaManager.script.HasStamina(1))
        {
            RetryLevel();
        }
    }
    
    private void onEnergyOverlayCloseNext(UIComponent overlay)
    {
        _overlayEnergy.onClosed -= onEnergyOverlayCloseNext;
        
        if (StaminaManager.script.HasStamina(1))
        {
            // PlayNext is virtual, so a subclass's version runs again here.
            PlayNext();
        }
    }

    private void DelayedBackToLevelSelector()
    {
        ScreenManager.script.gotoSelector();
    }

    protected virtual void delayedReload()
    {
        ScreenManager.script.reloadScene();
    }
}

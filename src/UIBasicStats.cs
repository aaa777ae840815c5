/*
 * Persistent HUD singleton that shows one set of buttons on the level selector and another inside
 * levels. setState is called once in Start and then again on every screen change. It passes an
 * ELEMENTS bit mask to setElements, which toggles each button. The HUD also watches the shop:
 * owning "eternal_energy" hides the no-ads button, and purchases started here show a loading
 * overlay until they succeed or fail.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBasicStats : UIComponent
{
	public static UIBasicStats script;

	public RectTransform settings;

	public RectTransform objectivesCount;
    
	public RectTransform energy;

	public RectTransform back;

    public RectTransform energyTime;

	public RectTransform restart;

	public RectTransform skip;

    public RectTransform noAds;

    public PrimaryHUDSection topCanvas;

    public PrimaryHUDSection bottomCanvas;

	private string _backDestination;
	
	private OverlaySkip _skipOverlay;

	private OverlayLoading _overlayLoading;

	[SerializeField] private Button _buttonStamina;

	public void Awake()
	{
		// The latest Awake to run sets script; DontDestroyOnLoad keeps this HUD alive across scene
		// loads.
		script = this;

		DontDestroyOnLoad(gameObject);
	}
	
	public void Start()
	{
		// Only the first state is chosen here. After this, onScreenChange passes in the screen
		// name, and any name other than "levelselector" gets the level layout.
		if(ScreenManager.script.isLoadedSceneLevel())
		{
            setState("level");
        }
        else
        {
			setState("levelselector");
		}

        ScreenManager.script.onScreenChange += setState;

	    // In record mode the whole HUD is hidden, but the shop subscriptions below are still made.
	    if (ScreenRecordMode.IsOne())
	    {
            gameObject.SetActive(false);
	    }

	    ShopManager.script.system.onPurchaseDone += OnPurchaseDone;

	    // If the inventory is already loaded, OnShopReady runs at once. Otherwise it waits for the
	    // event and then removes itself, so it runs only once.
	    if (!ShopManager.script.system.wasInventoryLoaded())
	    {
	        ShopManager.script.system.onInventoryLoaded += OnShopReady;
	    }
	    else
	    {
	        OnShopReady();
	    }
	}

    void OnShopReady()
    {
        Debug.Log("OnShopReady();");
        ShopManager.script.system.onInventoryLoaded -= OnShopReady;
        if (ShopManager.script.system.owns("eternal_energy"))
        {
            HasBoughtTheGame();
        }
    }

    void OnPurchaseDone()
    {
        if (ShopManager.script.system.owns("eternal_energy"))
        {
            HasBoughtTheGame();
        }

        CloseLoading();
    }

    /// <summary>
    /// Once ownership is confirmed, OnPurchaseDone is unsubscribed, so later purchase completions
    /// no longer reach this HUD.
    /// </summary>
    void HasBoughtTheGame()
    {
        Debug.Log("HasBoughtTheGame();");
        ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
        noAds.gameObject.SetActive(false);
    }

	/// <summary>
	/// Each element has its own bit, so sets are built with | and tested with &amp;. setElements
	/// tests the bits one at a time, and a bit with no branch there, such as COINS, changes
	/// nothing.
	/// </summary>
	[Flags()]
	public enum ELEMENTS
	{
		SETTINGS = 1 << 0,
		OBJECTIVES_COUNT = 1 << 1,
		COINS = 1 << 2,
		ENERGY = 1 << 3,
		RESTART = 1 << 4,
		BACK = 1 << 5,
		SKIP = 1 << 6,
		NO_ADS = 1 << 7
	}
	
	public override void open(){}
	
	public override void close()
	{
		dispatchOnClosed();
	}

	//NO ADS
	public void onNoAdsClick()
    {
	    // The loading overlay goes away either in OnPurchaseDone, which was subscribed in Start,
	    // or in OnPurchaseFail, which is subscribed just for this attempt.
	    OpenLoading();
        ShopManager.script.system.onPurchaseFail += OnPurchaseFail;
	    ShopManager.script.system.purchase("eternal_energy");
    }

    void OnPurchaseFail()
    {
        ShopManager.script.system.onPurchaseFail -= OnPurchaseFail;
        CloseLoading();
    }

	void OpenLoading()
	{
		if(_overlayLoading != null)
			return;

		_overlayLoading = OverlayManager.script.GetOverlay<OverlayLoading>(); 
		OverlayManager.script.AddOverlay(_overlayLoading, false);
	}
	
	void CloseLoading()
	{
		if(_overlayLoading == null)
			return;
		
		_overlayLoading.close();
		_overlayLoading = null;
	}

	public void onCoinsClick()
	{
        OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayCoinIAP>(), true);
	}
	
	public void onSettingsClick()
	{
        OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlaySettings>(), true);
	}

    public void onStaminaClick()
    {
        OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayEnergy>(), false);
    }

	public void onRestartClick()
	{
		ReloadScene();
	}

	private void ReloadScene()
	{
		ScreenManager.script.reloadScene(true);
	}

	public void onObjectivesClick()
	{
		OverlayAlert alert = OverlayManager.script.GetOverlay<OverlayObjective>(); 
		alert.title.text = "QUESTS";
		int cleared = ProgressManager.script.objectiveProgress.numOfClearedObjectives();
		// For example, 1 cleared gives "1 quest" and 3 gives "3 quests".
		alert.content.text = "You have cleared "+cleared+" quest"+(cleared == 1 ? string.Empty : "s")+",\nuse them to open lock gates.";
        OverlayManager.script.AddOverlay(alert, false);
	}
	
	public void onSkipClick()
	{
        Debug.Log("Skip");
        _skipOverlay = OverlayManager.script.GetOverlay<OverlaySkip>();
        _skipOverlay.onLevelSkipped += LevelSkipped;
        OverlayManager.script.AddOverlay(_skipOverlay, false);
	}

    void LevelSkipped()
    {
        _skipOverlay.onLevelSkipped -= LevelSkipped;
        
        // The current scene's level id is stored for the selector before the jump there.
        SessionData.script.autoPlayLevel = Levels.script.getIdForLevel(Application.loadedLevelName);

        ScreenManager.script.gotoSelector(true);
    }

	public void onRestart()
	{
		// Costs one stamina; the force vector has a random angle from 0 to 360 and a strength from
		// 0 to 3. onRestartClick, by contrast, reloads without using any stamina.
		StaminaManager.script.useStamina(MathUtils.getForceFromAngle(UnityEngine.Random.value*360f, UnityEngine.Random.value*3f), 1);
        
		ScreenManager.script.reloadScene(true);
	}
	
	public void setBackDestination(string scene)
	{
		_backDestination = scene;
	}

	public void setState(string state)
	{
		if(state == "levelselector")
		{
		    // Selector layout: settings, objectives count, energy and no-ads are shown; restart,
		    // back and skip are hidden.
		    setElements(ELEMENTS.SETTINGS |
		                ELEMENTS.OBJECTIVES_COUNT |
		                ELEMENTS.COINS |
		                ELEMENTS.ENERGY |
                        ELEMENTS.NO_ADS);
        }
		else
        {	
            // Level layout: energy, restart, back and skip are shown, with skip still depending on
            // completion; settings, objectives count and no-ads are hidden.
            setElements(ELEMENTS.COINS |
                        ELEMENTS.ENERGY |
                        ELEMENTS.RESTART |
                        ELEMENTS.BACK |
                        ELEMENTS.SKIP);
		}
	}


	public void useBackButton()
	{
		// A null or empty destination falls back to "levelselector", so the back button always has
		// a scene to go to.
		string destination = _backDestination == null || _backDestination == string.Empty ? "levelselector" : _backDestination;
		 
		ScreenManager.script.gotoScene(destination, true);
	}

	private void setElements(ELEMENTS elements)
	{
		// Settings
		if((elements & ELEMENTS.SETTINGS) == ELEMENTS.SETTINGS)
		{
			settings.gameObject.SetActive(true);
		}
		else
        {
			settings.gameObject.SetActive(false);
		}
		
		// ObjectivesCount
		if((elements & ELEMENTS.OBJECTIVES_COUNT) == ELEMENTS.OBJECTIVES_COUNT)
		{
			objectivesCount.gameObject.SetActive(true);
		}
		else
		{
			objectivesCount.gameObject.SetActive(false);
		}
		
		// Restart
		if((elements & ELEMENTS.RESTART) == ELEMENTS.RESTART)
		{
			restart.gameObject.SetActive(true);
		}
		else
		{
			restart.gameObject.SetActive(false);
		}
		
		// Energy
		if((elements & ELEMENTS.ENERGY) == ELEMENTS.ENERGY)
		{
			energy.gameObject.SetActive(true);
		}
		else
		{
			energy.gameObject.SetActive(false);
		}
		
		// Back
		if((elements & ELEMENTS.BACK) == ELEMENTS.BACK)
		{
			back.gameObject.SetActive(true);
		}
		else
		{
			back.gameObject.SetActive(false);
		}

        // Skip
        if ((elements & ELEMENTS.SKIP) == ELEMENTS.SKIP)
        {
            // Skip is offered only for a level the player has not completed yet.
            int id = Levels.script.getIdForLevel(Application.loadedLevelName);
            if (ProgressManager.script.levelProgress.isLevelCompleted(id))
            {
                skip.gameObject.SetActive(false);
            }
            else
            {
                skip.gameObject.SetActive(true);
            }
        }
        else
        {
            skip.gameObject.SetActive(false);
        }



        // No ads
        if ((elements & ELEMENTS.NO_ADS) == ELEMENTS.NO_ADS)
        {
            // If the item is owned, noAds is left as it is rather than set inactive, so hiding it
            // depends on HasBoughtTheGame having already run.
            if (!ShopManager.script.system.owns("eternal_energy"))
            {
                noAds.gameObject.SetActive(true);
            }
        }
        else
        {
            noAds.gameObject.SetActive(false);
        }


        
	}

}

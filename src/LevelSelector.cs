/*
 * Builds the level-selector map from the saved progress. Start colours each level item as locked,
 * unlocked or cleared and scrolls the camera to a starting point. It then plays the unlock
 * animations for newly earned items one after another, blocking clicks and scrolling until they
 * finish. When SessionData holds an auto-play level, it moves on to the next level once its lock
 * items are cleared. The scroll position is saved on destroy and restored on the next visit. Level
 * ids double as indices into levelSelectorItems throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class LevelSelector : MonoBehaviour
{
	/// <summary>
	/// Save key for the camera scroll ratio, written in OnDestroy and read back when no other start
	/// point applies.
	/// </summary>
	private const string LAST_LS_LOCATION_SAVE_ID = "ls_loc";
	public static LevelSelector script;

	public Color lockedColor;
	public Color unlockedColor;
	public Color clearedColor;

	public GameObject prefabLSItem;

	[HideInInspector]
	public List<LSLevelItem> levelSelectorItems = new List<LSLevelItem>();
	public List<LSLockItem> levelLockItems = new List<LSLockItem>();

	public CamScroller camScroller;

	/// <summary>
	/// Queue of items still to animate, where the head is the item currently animating.
	/// </summary>
	private List<LSitem> _newUnlocks;
	/// <summary>
	/// False while the unlock animations run, so level clicks are ignored.
	/// </summary>
	private bool _allowClicks = true;

	public void Awake(){
		script = this;
	}

	/// <summary>
	/// Unlocks the level after the auto-play level, unless any lock item linked to the auto-play
	/// level is not cleared. It runs before setLevelsState so the newly unlocked level is drawn as
	/// unlocked.
	/// </summary>
	private void CheckForAutoPlay(){
		if(SessionData.script.autoPlayLevel == -1){
			return;
		}

		List<LSitem> linkedItems = levelSelectorItems[SessionData.script.autoPlayLevel].linkedItems;
		for (int i = 0; i < linkedItems.Count; i++)
		{
			if(linkedItems[i] is LSLockItem && !linkedItems[i].isCleared()){
				return;
			}
		}

		ProgressManager.script.levelProgress.unlockLevel(SessionData.script.autoPlayLevel + 1);
	}
	public void Start () {
		
		ProgressManager.script.objectiveProgress.clearLocks();

		CheckForAutoPlay();

		SaveDataManager.getSystem().rules.addRule(new RuleIgnore(LAST_LS_LOCATION_SAVE_ID));
		addListeners();
		// Before setLevelsState, which clears the saved progress that the scroll reads.
		MoveCamIntoPosition();
		setLevelsState();

		// Asks for a rating first, else for a like, when either may be asked.
		if(OverlayRateOurApp.canRate()){
			OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayRateOurApp>());
		}else if(OverlayLikeOurApp.canLike()){
			OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayLikeOurApp>());
		}
	}

	/// <summary>
	/// Chooses the start point in priority order: the item of the last key in the saved progress,
	/// then the auto-play level, then the saved ratio. A key that fails to parse falls back to
	/// index 0.
	/// </summary>
	private void MoveCamIntoPosition(){
		Dictionary<string, string> savedLevelProgress = ProgressManager.script.levelProgress.getLevelSelectorProgress();
		if(savedLevelProgress.Count > 0){

			//there are new items
			string levelSelectorStrId = savedLevelProgress.Keys.Last();
			int levelSelectorId = 0;
			int.TryParse(levelSelectorStrId, out levelSelectorId);

			camScroller.goToRatio(levelSelectorItems[levelSelectorId].scrollRatio, true);
		}else if(SessionData.script.autoPlayLevel != -1){
			camScroller.goToRatio(levelSelectorItems[SessionData.script.autoPlayLevel].scrollRatio, true);
		}else{
			camScroller.goToRatio(SaveDataManager.getSystem().getFloat(LAST_LS_LOCATION_SAVE_ID), true);
		}
	}

	/// <summary>
	/// Resets autoPlayLevel to -1 before loading, so the chain stops unless it is set again. For
	/// example, with autoPlayLevel 3, the item with level id 4 is opened.
	/// </summary>
	private void autoPlayNextLevel(){
		Debug.Log("Autoplaying next");
		if(SessionData.script.autoPlayLevel == -1){
			return;
		}

		int levelIdToPlay = SessionData.script.autoPlayLevel + 1;
		SessionData.script.autoPlayLevel = -1;
		
		string nextLevelSceneName = Levels.script.getSceneNameByLevelId(levelIdToPlay);
		if(!string.IsNullOrEmpty(nextLevelSceneName)){
			foreach (LSLevelItem levelItem in levelSelectorItems){
				if(levelItem.getLevelId() == levelIdToPlay){
					levelItem.gotoLevel();
				}
			}
		}
	}
	
	/// <summary>
	/// Removing the handlers keeps the progress events from calling into this object after it is
	/// gone.
	/// </summary>
	public void OnDestroy(){
		SaveDataManager.getSystem().setFloat(LAST_LS_LOCATION_SAVE_ID, camScroller.getCurrentScrollRatio());
		removeListeners();
	}

	/**
	  * Returns number of levels in level selector.
	  * @return int number of levels.
	  */
	public int getNumOfLevels() {
		return levelSelectorItems.Count; 
	}

	/**
	  * Save progress and redirect to level. 
	  */
	public void goToLevel(int lvlNum){
		ScreenManager.script.goToLevel(lvlNum, true);
	}
	
	
	/**
	 * Returns the highest(still) unlocked level ID.
	 * @return int Id of the highest unlocked level, -1 if no levels were unlocked.
	 */
	public int getHighestUnlockedId(){
		int numOfLevels = levelSelectorItems.Count;
		// Scanning from the end means the first unlocked item found has the highest index.
		for(int i = numOfLevels-1; i >= 0; --i){
			if(levelSelectorItems[i].isUnlocked()){
				return levelSelectorItems[i].getLevelId();
			}
		}
		//No unlocked levels found, return -1
		return -1;
	}
	
	/// <summary>
	/// The removal in removeListeners works because C# delegates built from the same target and
	/// method compare equal.
	/// </summary>
	private void addListeners(){
		//Add scope listener to level items to detect clicks
		int numOfLevels = getNumOfLevels();
		for(int i=0; i<numOfLevels; i++)
		{
			levelSelectorItems[i].onClick += new LSLevelItem.ClickEvent (onLevelClick);
		}

		//Listen progress manager changes to know when levels get locked or unlocked
		ProgressManager.script.levelProgress.onLocked += new ProgressManager.ProgressEvent(onLevelLocked);
		ProgressManager.script.levelProgress.onUnlock += new ProgressManager.ProgressEvent(onLevelUnlocked);

	}
	
	private void removeListeners(){
		//Remove clickable listener to level items
		int numOfLevels = getNumOfLevels();
		for(int i=0; i<numOfLevels; i++)
		{
			levelSelectorItems[i].onClick -= new LSLevelItem.ClickEvent (onLevelClick);
		}
		//Remove level events listeners
		ProgressManager.script.levelProgress.onLocked -= new ProgressManager.ProgressEvent(onLevelLocked);
		ProgressManager.script.levelProgress.onUnlock -= new ProgressManager.ProgressEvent(onLevelUnlocked);
	}

	/// <summary>
	/// Reading the progress also clears it, so each completion is reported once. The result is the
	/// unlocked items linked to each saved level, plus every lock item that was just unlocked
	/// together with its own linked items.
	/// </summary>
	private List<LSitem> GetNewCompletes(){
		Dictionary<string, string> savedLevelProgress = ProgressManager.script.levelProgress.getLevelSelectorProgress();
		ProgressManager.script.levelProgress.clearLevelSelectorProgress();

		List<LSitem> onUnlockEvents = new List<LSitem>();
		foreach (var level in savedLevelProgress)
		{
			int lvlId = 0;
			int.TryParse(level.Key, out lvlId);
			LSitem completedItem = levelSelectorItems[lvlId];
			onUnlockEvents.AddRange(completedItem.getUnlockedLinkedItems()); 
		}

		for(int i=0; i<levelLockItems.Count; i++){
			if(levelLockItems[i].justUnlocked)
			{
				if(!onUnlockEvents.Contains(levelLockItems[i]))
				{
					onUnlockEvents.Add(levelLockItems[i]);
				}
				onUnlockEvents.AddRange(levelLockItems[i].getUnlockedLinkedItems());
			}

		}

		return onUnlockEvents;
	}

	/// <summary>
	/// Steps: assign scene names, set each item's state from progress, init the lock items, relock
	/// the new unlocks so they can be animated open, and init the level items. Finally it either
	/// continues auto-play or starts the unlock animations after 0.5 s.
	/// </summary>
	private void setLevelsState(){
		int numOfLevels = getNumOfLevels();
		for(int i=0; i<numOfLevels; i++){
			levelSelectorItems[i].setSceneName(Levels.script.getSceneNameByLevelId(i));
		}
		for(int i=0; i<numOfLevels; i++)
		{
			if(ProgressManager.script.levelProgress.isLevelCompleted(i)){
				LSLevelItem newItem = levelSelectorItems[i];
				newItem.clearItem();

				if(newItem.isAllObjectivesCleared())
				{
					newItem.allObjectivesCleared();
				}
			}
			else if(ProgressManager.script.levelProgress.isLevelUnlocked(i)){
				levelSelectorItems[i].unlockItem();
			}
			else{
				levelSelectorItems[i].lockItem();
			}
		}

		foreach (LSLockItem lockItem in levelLockItems){
			lockItem.init();
		}

		_newUnlocks = GetNewCompletes();
		foreach (LSitem onUnlockEvent in _newUnlocks)
		{
			// These items show as locked until showNextUnlock or showNewUnlocks animates them
			// open.
			onUnlockEvent.lockItem();
		}

		for(int i=0; i<numOfLevels; i++)
		{
			levelSelectorItems[i].init();
		}

		if(_newUnlocks.Count == 0){
			if(SessionData.script.autoPlayLevel == -1){
				return;
			}
			Invoke("delayedNextLevel", 0.5f);
			return;
		}
		Invoke("showNewUnlocks", 0.5f);
		UpdateLines();
	}

	/// <summary>
	/// Repeats the lock check from CheckForAutoPlay. It then scrolls toward the next level over 0.5
	/// s and opens it 1 s later through autoPlayNextLevel.
	/// </summary>
	private void delayedNextLevel(){
		List<LSitem> linkedItems = levelSelectorItems[SessionData.script.autoPlayLevel].linkedItems;
		for (int i = 0; i < linkedItems.Count; i++)
		{
			if(linkedItems[i] is LSLockItem && !linkedItems[i].isCleared()){
				Debug.Log("Lock item was da poopz");
				return;
			}
		}
		// After the last level there is no item to scroll to; autoPlayNextLevel only ends the chain.
		if(SessionData.script.autoPlayLevel+1 < levelSelectorItems.Count)
			camScroller.scrollToRatio(levelSelectorItems[SessionData.script.autoPlayLevel+1].scrollRatio, 0.5f);
		Invoke("autoPlayNextLevel", 1);
	}

	private void UpdateLines(){
		foreach (LSLevelItem item in levelSelectorItems)
		{
			item.setLinkLineColor(false);
		}

		foreach (LSLockItem item in levelLockItems)
		{
			item.setLinkLineColor(false);
		}
	}

	/// <summary>
	/// Called when the head item's animation completes. It unsubscribes and drops that item, then
	/// unlocks and animates the next one. Once the queue is empty, clicks and mouse scrolling are
	/// restored.
	/// </summary>
	private void showNextUnlock()
	{
		_newUnlocks[0].onUnlockAnimationComplete -= showNextUnlock;
		_newUnlocks.RemoveAt(0);
		if(_newUnlocks.Count == 0)
		{
			Debug.Log("DONE!");
			_allowClicks = true;
			camScroller.EnableMouseScrolling();
			// As with no unlocks, a lock of the played level that is not cleared stops auto-play.
			if(SessionData.script.autoPlayLevel != -1)
				Invoke("delayedNextLevel", 0.5f);
			return;
		}

		_newUnlocks[0].unlockItem();
		animateUnlock(_newUnlocks[0]);
	}

	/// <summary>
	/// Subscribing before the animation starts means the completion event is not missed.
	/// </summary>
	private void animateUnlock(LSitem item)
	{
		camScroller.scrollToRatio(item.scrollRatio, 0.5f);
		item.onUnlockAnimationComplete += showNextUnlock;
		item.AnimateUnlock(0.5f);
	}
	
	/// <summary>
	/// Only invoked when _newUnlocks has at least one item. Clicks and mouse scrolling stay
	/// disabled until showNextUnlock empties the queue.
	/// </summary>
	private void showNewUnlocks()
	{
		_allowClicks = false;
		camScroller.DisableMouseScrolling();
		Debug.Log("SHOWING NEW UNLOCK");
		UpdateLines();
		animateUnlock(_newUnlocks[0]);
	}

	/// <summary>
	/// Acts only when progress is 0, using result.id as the item index.
	/// </summary>
	private void onLevelLocked(ProgressDto result){
		if(result.progress == 0)
		{
			levelSelectorItems[result.id].lockItem();
		}
	}
	/// <summary>
	/// Acts only when progress is 1, using result.id as the item index.
	/// </summary>
	private void onLevelUnlocked(ProgressDto result){
		Debug.Log("UNLOCK LEVEL = "+result.id+"  numOfItems = "+levelSelectorItems.Count);
		if(result.progress == 1)
		{
			levelSelectorItems[result.id].unlockItem();
		}
	}
	
	
	/// <summary>
	/// Clicks are also ignored on locked items and while unlock animations run.
	/// </summary>
	private void onLevelClick(LSLevelItem clickItem){
		//Filter first click in case it's just end of swipe gesture
		if(!camScroller.hasJustScrolled() && clickItem.isUnlocked() && _allowClicks)
		{
			clickItem.doPunchScaleAnimation();
			clickItem.gotoLevel();
		}
	}

}

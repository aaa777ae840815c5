/*
 * Shows a prompt asking the player to rate the game and stores the answer in PlayerPrefs, which
 * canRate checks before the prompt is offered again. Start wires the three buttons and restarts a
 * persistent timer. Rating opens a fixed store link, refills stamina and closes half a second
 * later; "later" only closes the overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayRateOurApp : OverlayAlert
{
	[SerializeField] private Button _rateButton;
	[SerializeField] private Button _laterButton;
	[SerializeField] private Button _neverButton;

	public static string SAVE_PREFIX = "overlay_rate_our_app_";
	
	public override void Awake()
	{
		base.Awake();
	}

	public virtual void Start()
	{
		_rateButton.onClick.AddListener(onRateClick);
		_laterButton.onClick.AddListener(onLaterClick);
		_neverButton.onClick.AddListener(onNeverClick);

		PersitantTimers.resetCounter(SAVE_PREFIX + "time");
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		_rateButton.onClick.RemoveAllListeners();
		_laterButton.onClick.RemoveAllListeners();
		_neverButton.onClick.RemoveAllListeners();
	}

	private void onLaterClick()
	{
        close();
	}
	
	private void onRateClick()
	{
		Debug.Log("RATE NOW");
		
		PlayerPrefs.SetString(OverlayRateOurApp.SAVE_PREFIX+"status", "rated");
		
		Application.OpenURL(getRateLink());

		StaminaManager.script.refillStamina(Vector2.zero);
		
		// The close is delayed through Invoke, which looks close up by its name, so renaming close
		// silently breaks this call.
		Invoke("close", 0.5f);
	}

	private string getRateLink()
	{
		return "https://play.google.com/store/apps/details?id=com.elsarex.illi";
	}
	
	private void onNeverClick()
	{
		PlayerPrefs.SetString(OverlayRateOurApp.SAVE_PREFIX+"status", "never");
		
		close();
	}

	/// <summary>
	/// The status key is shared with OverlayLikeOurApp, but only "rated" and "never" block here, so
	/// a stored "liked" still allows rating. The other conditions are a full day (86400 s) on the
	/// timer and at least 25 unlocked levels.
	/// </summary>
	public static bool canRate()
	{
		string status = PlayerPrefs.GetString(OverlayRateOurApp.SAVE_PREFIX+"status");
		
		Debug.Log("STATUS " + status);
		
		if(status == "rated")
			return false;
		
		if(status == "never")
			return false;
		
		float time = 60f*60f*24f; //1day
		if(PersitantTimers.getPassedSeconds(SAVE_PREFIX + "time") < time)
			return false;

        if(ProgressManager.script.levelProgress.numOfUnlockedLevels() < 25)
			return false;
			
		return true;
	}
}

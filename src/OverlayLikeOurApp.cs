/*
 * Shows a prompt asking the player to like the game and stores the answer in PlayerPrefs, which
 * canLike reads to decide whether to offer it again. Start wires the three buttons and restarts a
 * persistent timer. Liking opens a fixed link, refills stamina and closes half a second later;
 * "never" only records the answer.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayLikeOurApp : OverlayAlert
{
	[SerializeField] private Button _rateButton;
	[SerializeField] private Button _laterButton;
	[SerializeField] private Button _neverButton;

	public static string SAVE_PREFIX = "OverlayLikeOurApp";
	
	public override void Awake()
	{
		base.Awake();
	}

	public virtual void Start()
	{
		_rateButton.onClick.AddListener(onLikeClick);
		_laterButton.onClick.AddListener(onLaterClick);
		_neverButton.onClick.AddListener(onNeverClick);

		PersitantTimers.resetCounter(SAVE_PREFIX + "time");
	}
	
	public override void OnDestroy()
	{
		_rateButton.onClick.RemoveAllListeners();
		_laterButton.onClick.RemoveAllListeners();
		_neverButton.onClick.RemoveAllListeners();
		base.OnDestroy();
	}

	private void onLaterClick()
	{
		Debug.Log("LATER");
        close();
	}
	
	private void onLikeClick()
	{
		Debug.Log("LIKE");
		
		// The status goes under OverlayRateOurApp's prefix, so this overlay and the rate overlay
		// share one key, and "never" from either makes both canLike and canRate return false.
		PlayerPrefs.SetString(OverlayRateOurApp.SAVE_PREFIX+"status", "liked");
		
		Application.OpenURL(getLikeLink());
		
		StaminaManager.script.refillStamina(Vector2.zero);
		
		// Invoke finds close by its name, so renaming close stops this delayed call without any
		// compile error.
		Invoke("close", .5f);
	}

	private string getLikeLink()
	{
		return "https://www.facebook.com/ElsaRex";
	}
	
	private void onNeverClick()
	{
		Debug.Log("NEVER");
		
		PlayerPrefs.SetString(OverlayRateOurApp.SAVE_PREFIX+"status", "never");
		
		close();
	}

	/// <summary>
	/// Returns true only when the status is neither "liked" nor "never", at least 86400 seconds
	/// have passed on the counter that Start resets, and 15 or more levels are unlocked.
	/// </summary>
	public static bool canLike()
	{
		string status = PlayerPrefs.GetString(OverlayRateOurApp.SAVE_PREFIX+"status");
		
		if(status == "liked")
			return false;
		
		if(status == "never")
			return false;
		
		float time = 60f*60f*24f; //1day
		if(PersitantTimers.getPassedSeconds(SAVE_PREFIX + "time") < time)
			return false;

		if(ProgressManager.script.levelProgress.numOfUnlockedLevels() < 15)
			return false;

		return true;
	}
}

/*
 * Stamina counter that also fills a timer image showing progress toward the next stamina refill.
 * That image is polled every 5 seconds while stamina is not full. Owning "eternal_energy" switches
 * the display for good: the count text is hidden, an eternal-energy image is shown, and polling
 * stops. Events from the stamina manager and the shop drive all of this, and OnDestroy removes
 * them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIStaminaDisplay : UIResourceCounter
{
	[SerializeField]
	private Image _eternalEnergy;

	[SerializeField]
	private Image _retentionTimer;

	[SerializeField]
	private Image _energyIcon;

	private bool _paidUser;
	
	public void Start()
	{
		StaminaManager.script.onStaminaChange += onChange;
		
		// The count is seeded from the manager before any change event arrives.
		_currentAmount = StaminaManager.script.Stamina;

		UpdateCount();

	    ShopManager.script.system.onPurchaseDone += OnPurchaseDone;

        if (!ShopManager.script.system.wasInventoryLoaded())
        {
            ShopManager.script.system.onInventoryLoaded += OnShopReady;
        }
        else
        {
            OnShopReady();
        }
		
		CheckTimer();
	}

    void OnShopReady()
    {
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
    }

    void HasBoughtTheGame()
    {
        Debug.Log("UIStaminaDisplay :: HAS BOUGHT THE GAME");
        ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
        base.CancelInvoke("updateTimerIcon");
        // Setting _paidUser keeps later CheckTimer calls from restarting the poll.
        _paidUser = true;
        _eternalEnergy.gameObject.SetActive(true);
        text.gameObject.SetActive(false);
        _retentionTimer.fillAmount = 1f;
    }

	void CheckTimer()
	{
		// Any running repeat is cancelled first, so repeated calls never stack pollers. Invoke
		// looks up the method by name, so renaming updateTimerIcon breaks this silently.
		CancelInvoke("updateTimerIcon");
		
		if(!StaminaManager.script.IsFull() && !_paidUser)
		{
			InvokeRepeating("updateTimerIcon" ,0, 5f);
		}
		else
		{
		    _retentionTimer.fillAmount = 1f;
		}
	}

	private void onChange(int currStamina)
	{
		AnimateChange(currStamina);
		
		CheckTimer();
	}
	
	public void OnDestroy()
	{
		StaminaManager.script.onStaminaChange -= onChange;
	    ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
	    ShopManager.script.system.onInventoryLoaded -= OnShopReady;
	}

	public void updateTimerIcon()
	{
		// The float cast avoids integer division. For example, 60 seconds left of a 240-second
		// interval gives 1 - 0.25 = 0.75.
		_retentionTimer.fillAmount = 1f - ((float)Retention.script.GetSecondsLeft() / Retention.script.GetRetentionLightningsInterval());
    }
}

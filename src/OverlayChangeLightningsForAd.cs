/*
 * Alert that offers a rewarded ad in exchange for energy. The ad is cached on Awake and again on
 * click. A completed view refills stamina, and a completed, skipped or failed ad each close the
 * overlay.
 */
using DG.Tweening;
using ElsaRex.Ads;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class OverlayChangeLightningsForAd : OverlayAlert
{
    [SerializeField] private Button _adButton;
    
    /// <summary>
    /// Limits the overlay to one ad request.
    /// </summary>
    private bool _adClicked = false;
    
    public override void Awake()
    {
        base.Awake();
        _adButton.onClick.AddListener(onAdClick);

        Ads.native.rewarded.Cache();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Ads.native.rewarded.OnCompleted -= onAdComplete;
        Ads.native.rewarded.OnSkipped -= onAdSkipped;
        Ads.native.rewarded.OnFailed -= onAdFailed;
        
        _adButton.onClick.RemoveAllListeners();
    }

    private void onAdClick()
    {
        if (_adClicked) return;

        Ads.native.rewarded.Cache();
        
        _adClicked = true;
        // Ad callbacks are attached only once the player clicks, and OnDestroy detaches them.
        Ads.native.rewarded.OnCompleted += onAdComplete;
        Ads.native.rewarded.OnSkipped += onAdSkipped;
        Ads.native.rewarded.OnFailed += onAdFailed;
        
        Ads.native.rewarded.Show();
    }

    private void onAdComplete()
    {
        // Refills stamina with the effect starting at the origin, then closes.
        StaminaManager.script.refillStamina(Vector2.zero);
        close();
    }
    
    private void onAdFailed(AdData.Errors error)
    {
        Debug.Log("OverlayEnergy:: Add failed. Not available or network problems. Result = " + error);
        
        close();
    }
    
    private void onAdSkipped()
    {
        Debug.Log("Add Skipped");
        close();
    }
}

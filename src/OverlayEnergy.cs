/*
 * Energy dialog that describes illi's stamina level, offers an eternal-energy purchase and an
 * energy-upgrade overlay, and grants energy through GiveEnergy. It closes itself when a retention
 * reward arrives or a purchase leaves eternal_energy owned. OnDestroy removes its event and button
 * subscriptions.
 */
using ElsaRex.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class OverlayEnergy : Overlay
{
    /// <summary>
    /// When true, GiveEnergy closes the dialog after granting energy.
    /// </summary>
    public bool autoCloseOnEnergyRefill;
    [SerializeField] private Button _infiniteButton;
    /// <summary>
    /// Used only as the world position that the granted energy appears from.
    /// </summary>
    [SerializeField] private Button _adButton;

    public Text illiText;
    
    public int energyReward = 2;
    
    public override void Awake()
    {
        base.Awake();
        addButtonListeners();

        Retention.script.onRetentionLightnings += onLightningGained;
        ShopManager.script.system.onPurchaseDone += OnPurchaseDone;
                
        string txt;
        float ratio = StaminaManager.script.GetStamninaRatio();
                
        // A ratio of 0 or less reads as out of energy, anything up to but not including 0.8 as
        // low, and 0.8 or more as full; 0.5 gives "illi is low on energy".
        if (ratio <= 0)
        {
            txt = "illi is out of energy";
        }
        else if(ratio > 0 && ratio < 0.8f)
        {
            txt = "illi is low on energy";
        }
        else
        {
            txt = "illi is full of energy!";
        }

        illiText.text = txt;
    }

    private void OnPurchaseDone()
    {
        // Detaches after the first purchase event of any product, so a later eternal_energy
        // purchase no longer closes this dialog.
        ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
        if (ShopManager.script.system.owns("eternal_energy"))
        {
            close();
        }
    }

    private void onLightningGained()
    {
        close();
    }

    public override void OnDestroy()
    {
        Debug.Log("OnDestroy();");
        base.OnDestroy();
        
        ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
        Retention.script.onRetentionLightnings -= onLightningGained;
        removeButtonListeners();
    }

    private void addButtonListeners()
    {
        _infiniteButton.onClick.AddListener(onInfiniteClick);
    }
    
    private void removeButtonListeners()
    {
        _infiniteButton.onClick.RemoveListener(onInfiniteClick);
    }

    private void onInfiniteClick()
    {
        OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayInfiniteIAP>());
    }
    
    public void GiveEnergy()
    {
        // TransformPoint(Vector3.zero) is the ad button's pivot in world space; energyReward
        // defaults to 2.
        StaminaManager.script.giveStamina(_adButton.GetComponent<RectTransform>().TransformPoint(Vector3.zero), energyReward,
            false);

        if (autoCloseOnEnergyRefill)
            close();
    }

    public void openEnergyUpgradeOverlay()
    {
        OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayIncreaseEnergy>());
    }
}

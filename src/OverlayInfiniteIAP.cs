/*
 * Purchase box for the eternal_energy product, with buy and restore buttons. Either button shows a
 * loading overlay and waits on the shop's purchase events. Whichever of done or fail fires first
 * detaches both handlers and closes the box. The loading overlay closes when this object is
 * destroyed at the end of the hide time.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayInfiniteIAP : OverlayBox
{
    [SerializeField] private Button _buyButton;
    [SerializeField] private Button _restoreButton;

    public OverlayInfiniteIAP()
    {
    }
        
    public override void Awake()
    {
        base.Awake();
        addButtonListeners();
    }
        
    public override void OnDestroy()
    {
        removeButtonListeners();
        CloseLoading();
    }

    private void addButtonListeners()
    {
        _buyButton.onClick.AddListener(OnBuyClick);
        _restoreButton.onClick.AddListener(OnRestoreClick);
    }
        
    private void removeButtonListeners()
    {
        _buyButton.onClick.RemoveListener(OnBuyClick);
        _restoreButton.onClick.RemoveListener(OnRestoreClick);
    }

    private void OnBuyClick()
    {
        OpenLoading();
        
        ShopManager.script.system.onPurchaseDone += OnPurchaseDone;
        ShopManager.script.system.onPurchaseFail += OnPurchaseFail;
        // The buy and restore paths share the same done and fail handlers.
        ShopManager.script.system.purchase("eternal_energy");
    }

    private OverlayLoading _overlayLoading;
    /// <summary>
    /// A second click while loading is up reuses the existing loading overlay.
    /// </summary>
    private void OpenLoading()
    {
        if (_overlayLoading != null)
            return;
        
        _overlayLoading = OverlayManager.script.GetOverlay<OverlayLoading>();
        OverlayManager.script.AddOverlay(_overlayLoading);
    }

    private void CloseLoading()
    {
        if (_overlayLoading == null)
            return;
        
        _overlayLoading.close();
        // Clearing the reference lets a later OpenLoading create a new loading overlay.
        _overlayLoading = null;
    }

    private void OnRestoreClick()
    {
        OpenLoading();
        
        ShopManager.script.system.onPurchaseDone += OnPurchaseDone;
        ShopManager.script.system.onPurchaseFail += OnPurchaseFail;
        ShopManager.script.system.RestoreProducts();
    }

    private void OnPurchaseDone()
    {
        ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
        ShopManager.script.system.onPurchaseFail -= OnPurchaseFail;
        // OverlayBox does not override close, so this runs the slide-out and the delayed destroy.
        base.close();
    }
    
    private void OnPurchaseFail()
    {
        ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
        ShopManager.script.system.onPurchaseFail -= OnPurchaseFail;
        // A failure closes the box just as a success does.
        base.close();
    }
}

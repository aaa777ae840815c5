/*
 * Writes a shop product's price into a Text. It does this at once if the inventory is already
 * loaded, or otherwise waits for the loaded event. It can also uppercase the price.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextToIAPPrice : MonoBehaviour
{
    public string shopId = string.Empty;
    public bool toUpper = true;
    
    private Text _textRef;

    void Awake()
    {
        _textRef = GetComponent<Text>();
    }
    
    void Start()
    {
        // Without a Text there is nothing to write into, so no shop subscription is made.
        if (_textRef == null)
        {
            Debug.LogError("Text component is missing");
            return;
        }
        
        if (ShopManager.script.system.wasInventoryLoaded())
        {
            updateTextToPrice();
        }
        else
        {
            ShopManager.script.system.onInventoryLoaded += updateTextToPrice;
        }
    }

    void OnDestroy()
    {
        // This covers the case where the inventory never loaded before destroy; removing a handler
        // that is not there does nothing.
        ShopManager.script.system.onInventoryLoaded -= updateTextToPrice;
    }

    void updateTextToPrice()
    {
        // The handler removes itself, so the price is written at most once.
        ShopManager.script.system.onInventoryLoaded -= updateTextToPrice;
        Product product = ShopManager.script.system.getProduct(shopId);

        // An unknown shopId leaves the existing text unchanged.
        if (product == null)
        {
            Debug.LogWarning("Product was not found, maybe shopId is wrong");
            return;
        }

        _textRef.text = toUpper ? product.getPrice().ToUpper() : product.getPrice();
    }


}

/*
 * Coin purchase box whose header can switch to a "need orbs" version that names the missing
 * amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayCoinIAP : OverlayBox
{
    [SerializeField] private Graphic defaultHeader;
    [SerializeField] private Graphic youNeedOrbsHeader;
    [SerializeField] private Text title;

    public void setNeededCoins(int numOfCoins)
    {
        defaultHeader.gameObject.SetActive(false);
        youNeedOrbsHeader.gameObject.SetActive(true);
        // The "[COINS]" token is gone after the first call, so later calls leave the title
        // unchanged.
        title.text = title.text.Replace("[COINS]", numOfCoins.ToString());
    }
}

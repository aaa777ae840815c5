/*
 * Starts interstitial ads the first time the lock item on this object reports that it has been
 * unlocked.
 */
using UnityEngine;

public class StartAds : MonoBehaviour
{
    LSLockItem _lockItem;

    private void Start()
    {
        _lockItem = GetComponent<LSLockItem>();
        _lockItem.OnUnlock += StartShowingAds;
    }

    public void StartShowingAds()
    {
        Manager<InterstitialTimer>.script.StartShowingAds();
        // Unsubscribing here makes the handler run only once.
        _lockItem.OnUnlock -= StartShowingAds;
    }
}

/*
 * Settings overlay that spins the settings icon as it opens and closes, mirrors the audio volume
 * on a slider, and starts purchase restore and progress reset flows. Restore shows a loading
 * overlay until the shop system reports that it is done. Reset hands the real reset to a
 * hold-to-confirm overlay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OverlaySettings : Overlay
{
	public Graphic settingsIcon;

	private OverlayLoading _overlayLoading;

	[SerializeField]
	private Slider _volumeSlider;

	public override void Awake()
	{
		base.Awake();
		// The slider is read from the current volume before any user input, so it opens at the
		// stored level.
		_volumeSlider.value = MainAudioListener.script.GetVolume();
	}

	public override void animateOpen()
	{
		// LocalAxisAdd spins the icon by a full turn relative to its current angle, taking twice
		// the overlay's show time; closing spins it back by +360 over hideTime.
		settingsIcon.transform.DOLocalRotate(new Vector3(0, 0, -360), showTime * 2, RotateMode.LocalAxisAdd);
        base.animateOpen();
	}
	
	public override void animateClose()
	{
		settingsIcon.transform.DOLocalRotate(new Vector3(0, 0, 360), hideTime, RotateMode.LocalAxisAdd);
		base.animateClose();
	}
	
	void OpenLoading()
	{
		// This guard stops a second loading overlay from being added while one is already tracked.
		if(_overlayLoading != null)
			return;

		_overlayLoading = OverlayManager.script.GetOverlay<OverlayLoading>(); 
		OverlayManager.script.AddOverlay(_overlayLoading, false);
	}
	
	void CloseLoading()
	{
		if(_overlayLoading == null)
			return;
		
		_overlayLoading.close();
		_overlayLoading = null;
	}
	
	public void onRestorePurchase()
	{
		OpenLoading();
		
		// The handler is subscribed before RestoreProducts is called, so a completion raised
		// during that call is still caught; OnRestoreDone removes it again.
		ShopManager.script.system.onRestoreDone += OnRestoreDone;
		
		ShopManager.script.system.RestoreProducts();
	}

	void OnRestoreDone()
	{
		ShopManager.script.system.onRestoreDone -= OnRestoreDone;

		CloseLoading();
	}
	
	public void onResetProgress()
	{
		OverlayHoldConfirm holdConfirm = OverlayManager.script.GetOverlay<OverlayHoldConfirm>(); 
		// The five-second figure exists only in this text; the hold length is decided by the
		// confirm overlay's button.
		holdConfirm.SetContent("RESET PROGRESS", "Warning, you will lose ALL progress!\nHold reset for 5 seconds.");
		holdConfirm.SetConfirmText("RESET");

		// resetProgress runs only when the hold completes; if the player closes the confirm
		// overlay instead, nothing is reset.
		holdConfirm.button.holdClick.AddListener(ProgressManager.script.resetProgress);
		OverlayManager.script.AddOverlay(holdConfirm, false);
	}

	public void onVolumeSlider()
	{
		Debug.Log("VOLUME SLIDER " + _volumeSlider.value);
		MainAudioListener.script.SetVolume(_volumeSlider.value);
	}
}

/*
 * Marks a pickup as collected and plays a collect sound whose variant rises with quick successive
 * pickups. While the distantPickup power-up is active, the pickup is highlighted and its circle
 * collider radius is multiplied by ten after one second. When the power-up stops, the radius is
 * divided by ten.
 */
using UnityEngine;
using Metrics;

public class Pickup : MonoBehaviour
{

	[HideInInspector]
	public bool wasCollected;


	private PickupAnimation _pickupAnimation;

	private static float _lastSoundPlay;
	private static int _pickupSoundId;
	
	#region PRIVATE METHODS
	public void Start()
	{
		_pickupAnimation = GetComponent<PickupAnimation>();
		// The sound state is static and shared, so each pickup's Start resets it for all pickups.
		_pickupSoundId = 0;
		_lastSoundPlay = 0.0f;
		PowerUpsManager.script.distantPickup.onPowerUpActivated += new PowerUp.PowerUpEvent(onPowerUpActivated);
		PowerUpsManager.script.distantPickup.onPowerUpStopped += new PowerUp.PowerUpEvent(onPowerUpStopped);
		
		// Applies the effect at once if the power-up was already running when this pickup started.
		if(PowerUpsManager.script.isPowerUpActive(PowerUpsManager.script.distantPickup))
			onPowerUpActivated();
	}
	
	public void OnDestroy()
	{
		PowerUpsManager.script.distantPickup.onPowerUpActivated -= new PowerUp.PowerUpEvent(onPowerUpActivated);
		PowerUpsManager.script.distantPickup.onPowerUpStopped -= new PowerUp.PowerUpEvent(onPowerUpStopped);
	}
	
	private void onPowerUpActivated()
	{
		_pickupAnimation.HighlightPickup();
		Invoke("IncreaseColliderRadius", 1.0f);
	}

	private void IncreaseColliderRadius()
	{
		gameObject.GetComponent<CircleCollider2D>().radius *= 10;
	}

	private void onPowerUpStopped()
	{
		gameObject.GetComponent<CircleCollider2D>().radius /= 10;
	}
	#endregion
	
	#region PUBLIC METHODS
	public void collect(){
		wasCollected = true;
		
		playCollectSound();
	}
	
	/// <summary>
	/// Within 5 s of the previous play the variant steps up to a cap of 3; a longer gap restarts it
	/// at 1. For example, plays at 2, 3, 4 and 6 s give 1, 2, 3, 3, and a play at 12 s gives 1.
	/// </summary>
	public static void playCollectSound(){
		float currentTime = Time.timeSinceLevelLoad;
		float timeSinceLastPlay = currentTime - _lastSoundPlay;
		_lastSoundPlay = currentTime;
		
		if(timeSinceLastPlay < 5.0f)
		{
			_pickupSoundId++;
			if(_pickupSoundId > 3)
				_pickupSoundId = 3;
		}
		else
		{
			_pickupSoundId = 1;
		}
		
		SoundEffects.script.play("stone-collect-"+_pickupSoundId, -1.0f, true, 1.0f);
	}
	
	/// <summary>
	/// The position argument is not used.
	/// </summary>
	public void removeAtPosition(Vector3 pos){
		_pickupAnimation.Pickup();
	}
	
	private void removeAtPositionDone(){
		
		Destroy(gameObject);
	}

	#endregion
}

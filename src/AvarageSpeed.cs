using UnityEngine;

public class AvarageSpeed : MonoBehaviour
{
	private Vector3 _velocity;
	private Vector3 _velocityRealtime;
	private Transform _cachedTransform;
	private Rigidbody2D _cachedRigidbody;
	private Vector3 _oldPos;
	private float _magnitude;
	private float _magnitudeRealtime;

	private Vector3 _oldPosRealtime;

	//We set it to max so speed calulates when level loads
	private float _timeSinceLastSpeedCalculation = float.MaxValue; 
	
	public void Awake()
    {
		_cachedTransform = transform;
		_cachedRigidbody = GetComponent<Rigidbody2D>();
    }

	//Note this uses FIXED UPDATE!!
	public void FixedUpdate()
	{
		// Skips frames with no time step.
		if(Time.deltaTime <= 0f)
			return;
			
		//Update realtime
		calcRealtime();

		//Update interval based
		calcAvarage();
	}

	private void calcAvarage()
	{
		_timeSinceLastSpeedCalculation += Time.deltaTime;
		
		// Average velocity is refreshed only after more than 0.3 s have built up, so it changes in
		// steps.
		if(_timeSinceLastSpeedCalculation > 0.3f)
		{
			//Time in seconds since last speed calulation
			float lastFrameSeconds = _timeSinceLastSpeedCalculation;

			//Reset timer
			_timeSinceLastSpeedCalculation = 0f;
			
			Vector3 newPos = _cachedRigidbody.position;
			
			// Distance per second: a 0.6 move over 0.3 s gives 2.
			_velocity = (newPos - _oldPos)/lastFrameSeconds;


			//Set position as after this frame
			_oldPos = newPos;
			
			_magnitude = _velocity.magnitude;
		}
	}

	private void calcRealtime()
	{
		Vector3 newPos = _cachedRigidbody.position;

		// Displacement since the last fixed step, in units per step rather than per second.
		_velocityRealtime = newPos - _oldPosRealtime;
		
		_oldPosRealtime = newPos;
		
		_magnitudeRealtime = _velocityRealtime.magnitude;
	}
	
	public Vector3 getVelocityRealtime()
	{
		return _velocityRealtime;
	}
	
	public float getMagnitudeRealtime()
	{
		return _magnitudeRealtime;
	}
	
	public float getMagnitude()
	{
		return _magnitude;
	}
	
	public Vector3 getVelocity()
	{
		return _velocity;
	}
	
	public float getPlayerDirection()
	{
		return _cachedTransform.eulerAngles.z;
	}
	
	/// <summary>
	/// The larger absolute component of the average velocity, e.g. (0.3, -0.5) gives 0.5.
	/// </summary>
	public float getMaxDeltaDirection()
	{
		return Mathf.Max(Mathf.Abs(_velocity.x),Mathf.Abs(_velocity.y));
	}
}

using UnityEngine;

public class CarController : MonoBehaviour {

	public int playerNumber;
	public WheelCollider[] WheelColliders;
	public Rigidbody carRigidBody;
	public Audio carSounds;
	public Health carHealth;
	public int maxspeed;
	public PhotonView gameModeView;
	public PhotonView boostView;
	public RocketData boostData;

	float wheelSpeed;
	bool boostPressed;
	[HideInInspector]
	public int roof;
	int currentSpeed;

	public void Start()
	{
		// Expects at least four wheel colliders. Clearing torque keeps the car still until driving
		// starts.
		for(int i = 0; i < 4; i++)
		{
			WheelColliders[i].motorTorque = 0;
		}
	}

	// A press is caught once per frame here and spent by the next physics step.
	void Update () {
		if (XCI.GetButtonDown(XboxButton.X)) boostPressed = true;
	}

	//provides the physical force of the car
	void FixedUpdate () {

		if(GetComponent<PhotonView>().isMine)
		{
			//work out the objects speed
			wheelSpeed = WheelColliders[0].rpm * WheelColliders[0].radius * 2 * Mathf.PI / 10;

			//work out the speed in kilometeres per hour
			currentSpeed = (int)((carRigidBody.velocity.magnitude / 1000.0f) * 60 * 60);

			// At or above maxspeed all torque is cleared. Below it, 90 is applied only after
			// gameHasStarted, and until then torque stays at 0.
			if(wheelSpeed < maxspeed)
			{
				//foreach wheel apply 90 motor torque once the game has started
				for(int i = 0; i < 4; i++)
				{
					if(gameModeView.GetComponent<ModeType3>().gameHasStarted == true)
					{
						WheelColliders[i].motorTorque = 90;
					}
				}
			} 
			else 
			{
				//foreach wheel remove the motor torque
				for(int i = 0; i < 4; i++)
				{
					WheelColliders[i].motorTorque = 0;
				}		
			}

			// The boost fires once per press of X, and only while wheelSpeed is not negative.
			if (boostPressed) {
				boostPressed = false;
				if (wheelSpeed >= 0) {
					//find the stunt mode script
					ModeType3 tempModeType = boostView ? boostView.transform.GetComponent<ModeType3>() : null;
					//check that this is the local car and the game has started
					if (GetComponent<PhotonView> ().isMine && boostView != null && tempModeType.gameHasStarted == true) {
						// Acceleration mode ignores mass, so every vehicle gets the same boost
						// from boostData.force.
						carRigidBody.AddForce (transform.forward * boostData.force, ForceMode.Acceleration);
					}
				}
			}
		}
	}
	/// <summary>
	/// When the nose points steeply down (forward.y below -0.5), this returns -up instead of
	/// forward.
	/// </summary>
	public Vector3 GetRelativeFacing()
	{
		Vector3 _facing = transform.forward;
		
		//check if the front is being flipped
		if(_facing.y < -0.5f)
		{
			return -transform.up;
		} else 
		{
			return transform.forward;
		}
	}

	/// <summary>
	/// Each call adds to the current value, so repeated upgrades stack. Speed does nothing.
	/// Acceleration adds to world x and z, not along the facing, and Handeling changes only the
	/// first two wheels.
	/// </summary>
	public void Upgrade(UpgradeType _updatetype, float _boost)
	{
		switch(_updatetype)
		{
			case UpgradeType.Speed:
			break;

			case UpgradeType.Acceleration:
				//grab the rigidbodies current velocity
				Vector3 _velocity = carRigidBody.velocity;
				
				//add the boost to both x and z velocities
				_velocity.x += _boost;
				_velocity.z += _boost;
				
				//apply the velocities to the bodies velocity
				carRigidBody.velocity = _velocity;
			break;

			case UpgradeType.Handeling:
				//change the cars steering angle
				for(int i = 0; i < 2; i++)
				{
					WheelColliders[i].steerAngle += _boost;
				}
			break;

			case UpgradeType.Breakes:
				//foreach wheel apply the braking torque
				for(int i = 0; i < 4; i++)
				{
					WheelColliders[i].brakeTorque += _boost;
				}
			break;
		}
	}
};

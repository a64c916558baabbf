using UnityEngine;

/// <summary>
/// Movement settings and state of PlatformerController. The tunables are serialized; the state
/// below them is rebuilt at run time and not saved.
/// </summary>
[System.Serializable]
public class PlatformerControllerMovement
{
	// Ground speeds: walkSpeed with one touch, runSpeed with two or more.
	public float walkSpeed = 3.0f;
	public float runSpeed = 10.0f;
	
	// Sideways acceleration while airborne, per second.
	public float inAirControlAcceleration = 1.0f;
	
	// Downward acceleration, and the cap on falling speed.
	public float gravity = 60.0f;
	public float maxFallSpeed = 20.0f;
	
	// How fast speed eases toward its target and the facing turns; higher is faster.
	public float speedSmoothing = 5.0f;
	public float rotationSmoothing = 10.0f;
	
	[System.NonSerialized]
	public Vector3 direction = Vector3.zero;
	
	[System.NonSerialized]
	public float verticalSpeed = 0.0f;
	
	[System.NonSerialized]
	public float speed = 0.0f;
	
	[System.NonSerialized]
	public bool isMoving = false;
	
	// Flags from the last CharacterController.Move.
	[System.NonSerialized]
	public CollisionFlags collisionFlags;
	
	// Measured movement per second of the last frame.
	[System.NonSerialized]
	public Vector3 velocity;
	
	[System.NonSerialized]
	public Vector3 inAirVelocity = Vector3.zero;
	
	// Seconds spent airborne since leaving the ground.
	[System.NonSerialized]
	public float hangTime = 0.0f;
}

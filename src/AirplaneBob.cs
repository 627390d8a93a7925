/*
 * Moves the object back and forth along MoveVector around the position it had at Start. Also
 * defines an event-argument type carrying a velocity, a roll-angle offset and a deactivated flag.
 */
using UnityEngine;

public class PathOverEventArgs : System.EventArgs
{
	public PathOverEventArgs(Vector3 velocity, float offsetRollAngle, bool deactivated)
	{
		Deactivated = deactivated;
		Velocity = velocity;
		OffsetRollAngle = offsetRollAngle;
	}
	public Vector3 Velocity { get; set; }
	public float OffsetRollAngle { get; set; }
	public bool Deactivated { get; set; }
}

public class AirplaneBob : MonoBehaviour 
{
	AirplaneBob bounceObject;
	private Vector3 startPosition;
	public bool Move = true;
	public Vector3 MoveVector = Vector3.up;
	public float MoveRange = 0.5f;
	public float MoveSpeed = 2f;
	
	void Start ()
	{
		bounceObject = this;
		// Captured once, so each frame's offset is measured from the starting spot rather than
		// accumulating.
		startPosition = bounceObject.transform.position;
	}
	
	void Update ()
	{
		if (Move)
		{
			// Offset swings between -MoveRange and +MoveRange. With the defaults (0.5, speed 2)
			// the object moves 0.5 units each way, one full cycle every π seconds.
			bounceObject.transform.position = startPosition + MoveVector * (MoveRange * Mathf.Sin(Time.timeSinceLevelLoad *MoveSpeed));
		}
	}
}

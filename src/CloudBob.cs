/*
 * Bobs the object sinusoidally along MoveVector around its Start position.
 */
using UnityEngine;

public class CloudBob : MonoBehaviour 
{
	CloudBob bounceObject;
	private Vector3 startPosition;
	public bool Move = true;
	public Vector3 MoveVector = Vector3.up;
	public float MoveRange = 0.5f;
	public float MoveSpeed = 2f;
	
	void Start ()
	{
		bounceObject = this;
		startPosition = bounceObject.transform.position;
	}
	
	void Update ()
	{
		if (Move)
		{
			// When Move turns false, the object stays at its last offset rather than returning to
			// the start.
			bounceObject.transform.position = startPosition + MoveVector * (MoveRange * Mathf.Sin(Time.timeSinceLevelLoad * MoveSpeed));
		}
	}
}

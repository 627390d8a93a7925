/*
 * Spins the object about the z axis every frame.
 */
using UnityEngine;

public class PauseDotSpin : MonoBehaviour 
{

	private Vector3 startPosition;
	public float RotationSpeed = 1f;

	void Update()
	{
		// Degrees per second, so the speed does not depend on frame rate.
		this.transform.Rotate(Vector3.back, Time.deltaTime * RotationSpeed);
	}

}

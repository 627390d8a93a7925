/*
 * Spins the object about the z axis every frame.
 */
using UnityEngine;

public class PauseSwirlySpin : MonoBehaviour 
{

	private Vector3 startPosition;
	/// <summary>
	/// Negative by default, so it turns opposite to a default dot spinner.
	/// </summary>
	public float RotationSpeed = -1f;

	void Update()
	{
		this.transform.Rotate(Vector3.back, Time.deltaTime * RotationSpeed);
	}

}

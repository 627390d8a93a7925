/*
 * Jolts its object vertically with an iTween position punch on request, using the transform cached
 * in Awake.
 */
using UnityEngine;

public class cameraShake : MonoBehaviour 
{
	private Transform _myTransform;
	private float _hardness;
	
	void Awake()
	{		
		_myTransform = transform;
	}
	
	public void ShakeScreen(float hardness)
	{
		iTween.PunchPosition(_myTransform.gameObject,iTween.Hash("y",hardness,"time",0.15f));	
	}
	
}

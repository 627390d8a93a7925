/*
 * Destroys its object once lifetime, counted down in game time, reaches zero.
 */
using UnityEngine;

public class PickupCoinEffect : MonoBehaviour {
	public float lifetime;
	
	void Update()
	{
		lifetime -= TimeManager.Instance.DeltaGameTime();
		if ( lifetime <= 0.0f ) {
			Destroy( this.gameObject );
		}
	}
}

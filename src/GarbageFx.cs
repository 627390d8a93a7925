/*
 * Plays the assigned particle system when a Player-tagged collider enters the trigger.
 */
using UnityEngine;

public class GarbageFx : MonoBehaviour
{
	public ParticleSystem garbageFx;

	void OnTriggerEnter( Collider collider )
	{
		if ( collider.tag == "Player" && garbageFx ) {
			garbageFx.Play();
		}
	}

}

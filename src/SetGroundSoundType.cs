/*
 * When an object tagged Player enters this trigger, it switches the SoundManager's ground sound
 * type.
 */
using UnityEngine;

public class SetGroundSoundType : MonoBehaviour 
{
	public GroundSoundType NewGroundSoundType;
	
	private void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag.Equals("Player"))
			SoundManager.Instance.SetGroundSoundType(NewGroundSoundType);
	}
}

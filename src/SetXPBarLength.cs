/*
 * Sets this bar's x scale once at Start to the profile's progress toward the next level times
 * ScaleXForFullBar.
 */
using UnityEngine;

public class SetXPBarLength : MonoBehaviour {

	public float ScaleXForFullBar;
	
	void Start () 
	{
        this.transform.localScale = new Vector3((Profile.Instance.GetPercentageProgressToNextLevel() * ScaleXForFullBar), transform.localScale.y, transform.localScale.z);
	}
}
